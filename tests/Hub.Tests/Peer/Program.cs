using System;
using System.Globalization;
using System.Threading;
using CS_PulseEC_Interface;
using static CS_PulseEC_Interface.EdgeClientTypeCollection;

/// <summary>
/// The service end of the desktop program's tests, in its own process: a Pulse_Service edge
/// client that publishes the hub's system status and a temperature every 100 ms, answers the
/// event-log request and a temperature history request with three samples, prints "= READY id", then handles one command per stdin line:
/// "temp value status", "settings" (reads the temperature settings), "thresholds hi" (writes them),
/// "request" (the last history request's start|end|density).
/// </summary>
static class Program
{
    static double temperature = 20;
    static int status = 0;

    static int Main(string[] args)
    {
        var ec = ECSingletons.m_ec_interface;
        if (ec.Initialize(EcTypes.ECRole.Pulse_Service, args[0], args[1]) != EcTypes.ErrorStatus.NO_ERROR)
        {
            Console.WriteLine("= FAILED");
            return 1;
        }
        string id = EdgeClientTools.GetThisClientId();
        bool running = true;
        bool historyAnswered = false;
        var publisher = new Thread(() =>
        {
            var repo = ECSingletons.ECWrapper.GetStreamRepo();
            while (running)
            {
                string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                repo.GetStream(id + ".PULSE_DATA.system_status").PushNew(s =>
                {
                    s.Set(s.EntryId("system_status_value"), 0, 0);
                    s.Set(s.EntryId("Timestamp"), now);
                });
                HubStreams.TemperatureSensor1(id).Write(new TData { temp_value_celsius = temperature, status = status, Timestamp = now });
                HubStreams.SettingsAdvanced(id).Write(new AdvancedSettings { language = "en" });
                bool start = false;
                repo.GetStream(id + ".PULSE_HISTORY.start_get_history_event_log_data_request").GetLatest(s => start = s.GetBool(s.EntryId("flag_value")));
                if (start) ec.write_history_event_log_request_completed(id, true);
                bool history = false;
                repo.GetStream(id + ".PULSE_HISTORY.start_get_history_data_request").GetLatest(s => history = s.GetBool(s.EntryId("flag_value")));
                if (history && !historyAnswered)
                {
                    GetHistoryDataRequestParams request;
                    ec.read_history_data_request_params(id, out request);
                    DateTime first = DateTime.Parse(request.start_time, CultureInfo.InvariantCulture);
                    for (int i = 1; i <= 3; i++)
                    {
                        repo.GetStream(id + ".PULSE_HISTORY.temp_sensor_1_history").PushNew(s =>
                        {
                            s.Set(s.EntryId("value"), 0, 30f + i);
                            s.Set(s.EntryId("status"), 0, 0);
                            s.Set(s.EntryId("Timestamp"), first.AddMinutes(i).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
                        });
                    }
                    ec.write_history_request_completed(id, true);
                }
                historyAnswered = history;
                Thread.Sleep(100);
            }
        });
        publisher.Start();
        Console.WriteLine("= READY " + id);
        string line;
        while ((line = Console.ReadLine()) != null && line != "quit")
        {
            string[] words = line.Split(' ');
            if (words[0] == "temp")
            {
                temperature = double.Parse(words[1], CultureInfo.InvariantCulture);
                status = int.Parse(words[2]);
                Console.WriteLine("= ok");
            }
            else if (words[0] == "settings")
            {
                TempSensorSettings settings;
                HubStreams.SettingsTempSensor1(id).Read(out settings);
                Console.WriteLine("= " + settings.hi_critical.ToString(CultureInfo.InvariantCulture));
            }
            else if (words[0] == "request")
            {
                GetHistoryDataRequestParams request;
                ec.read_history_data_request_params(id, out request);
                Console.WriteLine("= " + request.start_time + "|" + request.end_time + "|" + request.density);
            }
            else if (words[0] == "thresholds")
            {
                HubStreams.SettingsTempSensor1(id).Write(new TempSensorSettings { hi_critical = float.Parse(words[1], CultureInfo.InvariantCulture), update_rate = 30 });
                Console.WriteLine("= ok");
            }
        }
        running = false;
        publisher.Join();
        ec.Shutdown();
        return 0;
    }
}
