/*
 * Starts the process either as a Windows service or, when launched from a console, as a foreground
 * program that drives the same service object by hand. Main first sets the UI culture from the
 * tools setting. It then builds a single PulseService and hands it either to the service control
 * manager or to RunInteractive.
 */
using System;
using System.ServiceProcess;
using System.Threading;
using System.Reflection;
using CS_Tools;

namespace PulseWindowsService
{
    static class Program
    {
        static void Main(string[] args)
        {
            // Application resources
            string cultureStr;
            // An empty culture setting falls back to "en". Any exception from reading the setting
            // or from an unknown culture name is only logged, and the thread keeps its default UI
            // culture.
            try
            {
                cultureStr = Tools.CurrentCulture;

                if (cultureStr.Equals(""))
                {
                    cultureStr = "en";
                }

                Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(cultureStr);
            }
            catch
            {
                Log.Global.DevErr("Resource file failed to load");
            }

            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
            { 
                new PulseService(args)
            };
            // UserInteractive is true when the process runs from a console or debugger, where no
            // service control manager is present to start the service.
            if (Environment.UserInteractive)
            {
                RunInteractive(ServicesToRun);
            }
            else
            {
                ServiceBase.Run(ServicesToRun);
            }
        }


        static void RunInteractive(ServiceBase[] servicesToRun)
        {
            Console.WriteLine("Services running in interactive mode.");
            Console.WriteLine();

            // OnStart and OnStop are protected on ServiceBase, so reflection is how they are
            // called from here. Each service gets an empty argument array, and the process blocks
            // on a key press between the start pass and the stop pass.
            MethodInfo onStartMethod = typeof(ServiceBase).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic);

            foreach (ServiceBase service in servicesToRun)
            {
                Console.Write("Starting {0}...", service.ServiceName);
                onStartMethod.Invoke(service, new object[] { new string[] { } });
                Console.Write("Started");
            }

            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine("Press any key to stop the services and end the process...");
            Console.ReadKey();
            Console.WriteLine();

            MethodInfo onStopMethod = typeof(ServiceBase).GetMethod("OnStop", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (ServiceBase service in servicesToRun)
            {
                Console.Write("Stopping {0}...", service.ServiceName);
                onStopMethod.Invoke(service, null);
                Console.WriteLine("Stopped");
            }

            Console.WriteLine("All services stopped.");
            // Keep the console alive for a second to allow the user to see the message.
            Thread.Sleep(1000);
        }
    }
}
