using System;
using System.Collections.Generic;
using System.Threading;
using CS_PulseEC_Interface;
using PulseECInterface;

/// <summary>
/// The service end of the edge-client tests, in its own process: starts a Pulse_Service edge client
/// through 003, prints "= READY id", then answers one line per command read from stdin.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        ECInterface ec = ECSingletons.m_ec_interface;
        var status = ec.Initialize(EcTypes.ECRole.Pulse_Service, args[0], args[1]);
        if (status != EcTypes.ErrorStatus.NO_ERROR)
        {
            Console.WriteLine("= FAILED " + status);
            return 1;
        }
        string id = EdgeClientTools.GetThisClientId();
        Console.WriteLine("= READY " + id);
        string line;
        while ((line = Console.ReadLine()) != null && line != "quit")
        {
            if (line == "settings")
            {
                EdgeClientTypeCollection.TempSensorSettings settings;
                var read = HubStreams.SettingsTempSensor1(id).Read(out settings);
                Console.WriteLine("= " + read + " " + settings.hi_critical + " " + settings.update_rate);
            }
            else if (line == "alerts")
            {
                List<EdgeClientTypeCollection.AlertsSubscribers> subscribers;
                ec.read_alerts_subscribers(id, out subscribers);
                Console.WriteLine("= " + string.Join(",", subscribers.ConvertAll(s => s.firstName)));
            }
            else if (line == "history")
            {
                // Answers a history request once the GUI's flag and params have arrived: three
                // samples of temperature history, then the completed flag.
                var repo = ECSingletons.ECWrapper.GetStreamRepo();
                bool start = false;
                repo.GetStream(id + ".PULSE_HISTORY.start_get_history_data_request").GetLatest(s => start = s.GetBool(s.EntryId("flag_value")));
                EdgeClientTypeCollection.GetHistoryDataRequestParams request;
                ec.read_history_data_request_params(id, out request);
                var history = repo.GetStream(id + ".PULSE_HISTORY.temp_sensor_1_history");
                for (int i = 1; i <= 3 && start && request.machine_id == "m1"; i++)
                {
                    history.PushNew(s =>
                    {
                        s.Set(s.EntryId("value"), 0, 20f + i);
                        s.Set(s.EntryId("status"), 0, 0);
                        s.Set(s.EntryId("Timestamp"), request.start_time);
                    });
                }
                ec.write_history_request_completed(id, start);
                Console.WriteLine("= " + start + " " + request.sensor_type + " " + request.machine_id);
            }
        }
        ec.Shutdown();
        return 0;
    }
}
