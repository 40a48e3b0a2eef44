using System;
using System.Threading;
using CS_PulseEC_Interface;

/// <summary>
/// The bridge's end of the service's relay test, in its own process: a PCDMIS_Interface edge
/// client (args: config dir, log dir, part name) that writes a "part program opened" event every
/// second until its input closes.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        var status = ECSingletons.m_ec_interface.Initialize(EcTypes.ECRole.PCDMIS_Interface, args[0], args[1]);
        if (status != EcTypes.ErrorStatus.NO_ERROR)
        {
            Console.WriteLine("= FAILED " + status);
            return 1;
        }
        string id = EdgeClientTools.GetThisClientId();
        new Thread(() => { Console.In.ReadToEnd(); Environment.Exit(0); }) { IsBackground = true }.Start();
        while (true)
        {
            PcdmisStreams.PulseEvent(id).Write(new EdgeClientTypeCollection.PulseEvent
            {
                EventID = (int)EcTypes.Event_ID.PartProgramOpened,
                Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                EventDescription = "",
                Param0 = args[2]
            });
            Thread.Sleep(1000);
        }
    }
}
