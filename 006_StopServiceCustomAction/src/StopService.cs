/*
 * Stops the Windows services "PulseService" and then "mosquitto", each only if not already
 * stopped, and swallows any exception.
 */
using System;
using System.ServiceProcess;

namespace StopServiceCustomAction
{
   class StopService
   {
       static void Main(string[] args)
       {
		try 
		{       
			ServiceController pulse = new ServiceController();
			pulse.ServiceName = "PulseService";

			if(pulse.Status != ServiceControllerStatus.Stopped)
			{
				TimeSpan pulse_time = new TimeSpan(0, 0, 40);
				pulse.Stop(); 
				// If the 40-second wait times out, the thrown exception skips the mosquitto step.
				pulse.WaitForStatus(ServiceControllerStatus.Stopped, pulse_time);
			}
		
			ServiceController mosquitto = new ServiceController();
            mosquitto.ServiceName = "mosquitto";

			if(mosquitto.Status != ServiceControllerStatus.Stopped)
			{
				mosquitto.Stop();                                                                                                                                                      
				// With no timeout given, this waits until mosquitto reports Stopped.
				mosquitto.WaitForStatus(ServiceControllerStatus.Stopped);
			}
		}
		catch(InvalidOperationException){}
		catch(ArgumentNullException){}
		catch(ArgumentException){}
		catch (System.Exception){}
	}
   }
}
