/*
 * Stands in for the service as an edge client in a separate process that a test drives over stdin
 * and stdout. Main initializes the edge client with the first two arguments, writes one sample to
 * each of eight settings streams and starts counting later writes to them. It then starts a
 * publisher thread and handles one stdin command per line on the main thread until "quit" or end
 * of input. The two threads share temperature, status, running and the writes counter. Replies and
 * the READY/FAILED lines start with "= "; the config-folder line does not.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using CS_PulseEC_Interface;
using static CS_PulseEC_Interface.EdgeClientTypeCollection;

/// <summary>
/// The service end of the desktop program's tests, in its own process: puts the service's shipped
/// machine defaults in its config folder as the service's start does, then is a Pulse_Service edge
/// client that writes its settings once, publishes the hub's system status and a temperature
/// every 100 ms, answers the event-log request with its four events inside the window asked and a
/// temperature history request with three samples, prints "= READY id", then handles one command
/// per stdin line: "temp value status", "settings" (reads the temperature settings), "thresholds hi"
/// (writes them), "request" (the last history request's start|end|density), "writes" (how many
/// settings samples came from elsewhere).
/// </summary>
static class Program
{
    /// <summary>
    /// The last temperature and status given by a "temp" command, starting at 20 and 0; the
    /// publisher thread writes them on each pass.
    /// </summary>
    static double temperature = 20;
    static int status = 0;

    static int Main(string[] args)
    {
        Console.WriteLine("config folder " + PulseWindowsService.Tools.ConfigAppService.ConfigDirectory);
        var ec = ECSingletons.m_ec_interface;
        // args[0] and args[1] go straight to Initialize; any result other than NO_ERROR prints "=
        // FAILED" and exits with 1, before any thread is started.
        if (ec.Initialize(EcTypes.ECRole.Pulse_Service, args[0], args[1]) != EcTypes.ErrorStatus.NO_ERROR)
        {
            Console.WriteLine("= FAILED");
            return 1;
        }
        string id = EdgeClientTools.GetThisClientId();
        bool running = true;
        // Each flag holds the request flag seen on the previous pass, so a request is answered
        // once when its flag turns true, and again only after the flag has been false in between.
        bool historyAnswered = false, eventLogAnswered = false;
        // Four event timestamps at 4, 3, 2 and 1 hours before start (hour - 5 for hours 1 to 4),
        // in the same fixed-width format as every other timestamp here.
        string[] events = Enumerable.Range(1, 4).Select(hour => DateTime.Now.AddHours(hour - 5).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)).ToArray();
        HubStreams.SettingsSystem(id).Write(new SystemSettings
        {
            clear_timeout_accel_1_seconds = 60, range_finder_range_cm = 100, range_finder_timeout_seconds = 30, serial_port_number = 3,
            database_mgmt_compress_days = 30, database_mgmt_delete_days = 90, machine_serial = "m1", machine_location = "Lab", machine_type = "",
            air_pressure_sensor_installed = true, luminance_sensor_installed = true, crash_sensor_installed = true
        });
        HubStreams.SettingsAdvanced(id).Write(new AdvancedSettings { language = "en", application_log_zones = "16353", firmware_version = "1.0", notification_smtp_server = "localhost", notification_smtp_server_port = 25, notification_email_address = "pulse@example.com", notification_email_password = "", log_file_directory = "", password = "" });
        HubStreams.SettingsTempSensor1(id).Write(new TempSensorSettings { low_critical = 10, low_warning = 15, hi_warning = 25, hi_critical = 30, one_hr_swing = 2, twenty_four_hr_swing = 5, update_rate = 5 });
        HubStreams.SettingsHumiditySensor1(id).Write(new HumiditySensorSettings { low_critical = 10, low_warning = 20, hi_warning = 60, hi_critical = 80, update_rate = 2 });
        HubStreams.SettingsPressureSensor1(id).Write(new PressureSensorSettings { low_critical = 13, low_warning = 14, hi_warning = 15, hi_critical = 16, update_rate = 2 });
        HubStreams.SettingsLightSensor1(id).Write(new LightSensorSettings { low_critical = 50, low_warning = 100, hi_warning = 1000, hi_critical = 2000, update_rate = 1 });
        HubStreams.SettingsAccelSensor1(id).Write(new AccelSensorSettings { warning = 1, critical = 2, update_rate = 1 });
        HubStreams.SettingsAccelSensor2(id).Write(new AccelSensorSettings { warning = 1, critical = 2, update_rate = 1 });
        // Incremented from the stream callbacks with Interlocked and read by the "writes" command.
        int writes = 0;
        foreach (string name in new[] { "system_settings", "advanced_settings", "sensor_settings_temp_sensor_1", "sensor_settings_humidity_sensor_1", "sensor_settings_pressure_sensor_1", "sensor_settings_light_sensor_1", "sensor_settings_accel_sensor_1", "sensor_settings_accel_sensor_2" })
        {
            // The subscriptions are made only after the eight writes above. Each callback whose
            // change type is Write adds one to writes, and each stream is named id +
            // ".PULSE_SETTINGS." + the settings name.
            ECSingletons.ECWrapper.GetStreamRepo().GetStream(id + ".PULSE_SETTINGS." + name).Subscribe(
                new Core.TypeSystem.StreamSubscription(Core.TypeSystem.SubscriptionRules.HasStreamChangeType(Core.TypeSystem.StreamChangeType.Write), a => Interlocked.Increment(ref writes)));
        }
        var publisher = new Thread(() =>
        {
            var repo = ECSingletons.ECWrapper.GetStreamRepo();
            // Each pass publishes status and temperature, checks the two request flags and sleeps
            // 100 ms, until the main thread clears running.
            while (running)
            {
                string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                repo.GetStream(id + ".PULSE_DATA.system_status").PushNew(s =>
                {
                    s.Set(s.EntryId("system_status_value"), 0, 0);
                    s.Set(s.EntryId("Timestamp"), now);
                });
                // Reads the shared temperature and status at this moment, so a "temp" command
                // shows up within one pass.
                HubStreams.TemperatureSensor1(id).Write(new TData { temp_value_celsius = temperature, status = status, Timestamp = now });
                bool start = false;
                repo.GetStream(id + ".PULSE_HISTORY.start_get_history_event_log_data_request").GetLatest(s => start = s.GetBool(s.EntryId("flag_value")));
                if (start && !eventLogAnswered)
                {
                    GetHistoryDataRequestParams request;
                    ec.read_history_data_request_params(id, out request);
                    var log = repo.GetStream(id + ".PULSE_HISTORY.pulse_events_history");
                    // The event log is cleared before each answer, so it holds only this request's
                    // events.
                    log.Clear(Core.TypeSystem.Stream.CLEAR_FLAG.WRITERS);
                    foreach (string timestamp in events)
                    {
                        // Ordinal comparison is chronological because the format is fixed-width
                        // with the largest unit first, and both ends are inclusive. For example,
                        // with a window that starts 2.5 hours ago, the events 4 and 3 hours back
                        // are skipped and two are pushed.
                        if (string.CompareOrdinal(timestamp, request.start_time) < 0 || string.CompareOrdinal(timestamp, request.end_time) > 0) continue;
                        log.PushNew(s =>
                        {
                            s.Set(s.EntryId("EventID"), 0, (int)EcTypes.Event_ID.SensorTempHighWarning);
                            s.Set(s.EntryId("Timestamp"), timestamp);
                            s.Set(s.EntryId("EventDescription"), "Temperature warning " + timestamp);
                            foreach (string param in new[] { "Param0", "Param1", "Param2", "Param3" }) s.Set(s.EntryId(param), "");
                        });
                    }
                    ec.write_history_event_log_request_completed(id, true);
                }
                // Recorded whether or not a request was handled, so the flag must drop back to
                // false before another request is served.
                eventLogAnswered = start;
                bool history = false;
                repo.GetStream(id + ".PULSE_HISTORY.start_get_history_data_request").GetLatest(s => history = s.GetBool(s.EntryId("flag_value")));
                if (history && !historyAnswered)
                {
                    GetHistoryDataRequestParams request;
                    ec.read_history_data_request_params(id, out request);
                    DateTime first = DateTime.Parse(request.start_time, CultureInfo.InvariantCulture);
                    // Three samples at the request's start time plus 1, 2 and 3 minutes, with
                    // values 31, 32 and 33; they are not placed relative to the current time.
                    for (int i = 1; i <= 3; i++)
                    {
                        repo.GetStream(id + ".PULSE_HISTORY.temp_sensor_1_history").PushNew(s =>
                        {
                            s.Set(s.EntryId("value"), 0, 30f + i);
                            s.Set(s.EntryId("status"), 0, 0);
                            s.Set(s.EntryId("Timestamp"), first.AddMinutes(i).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
                        });
                    }
                    // Completion is signalled only after all three samples are pushed. Unlike the
                    // event log, the history stream is not cleared first.
                    ec.write_history_request_completed(id, true);
                }
                historyAnswered = history;
                Thread.Sleep(100);
            }
        });
        publisher.Start();
        Console.WriteLine("= READY " + id);
        string line;
        // The first space-separated word picks the command. Unknown words get no reply, and "quit"
        // or end of input stops the loop.
        while ((line = Console.ReadLine()) != null && line != "quit")
        {
            string[] words = line.Split(' ');
            if (words[0] == "temp")
            {
                // For example, "temp 31.5 2" sets 31.5 with status 2; the temperature is parsed
                // with the invariant culture.
                temperature = double.Parse(words[1], CultureInfo.InvariantCulture);
                status = int.Parse(words[2]);
                Console.WriteLine("= ok");
            }
            else if (words[0] == "settings")
            {
                TempSensorSettings settings;
                HubStreams.SettingsTempSensor1(id).Read(out settings);
                // Only hi_critical of the read settings is printed, in invariant format.
                Console.WriteLine("= " + settings.hi_critical.ToString(CultureInfo.InvariantCulture));
            }
            else if (words[0] == "request")
            {
                GetHistoryDataRequestParams request;
                ec.read_history_data_request_params(id, out request);
                // Prints start|end|density as read now, whichever request type last set them.
                Console.WriteLine("= " + request.start_time + "|" + request.end_time + "|" + request.density);
            }
            else if (words[0] == "writes")
            {
                Console.WriteLine("= " + writes);
            }
            else if (words[0] == "thresholds")
            {
                // Writes a whole new settings sample: only hi_critical and update_rate 30 are set,
                // so every other threshold goes out as 0.
                HubStreams.SettingsTempSensor1(id).Write(new TempSensorSettings { hi_critical = float.Parse(words[1], CultureInfo.InvariantCulture), update_rate = 30 });
                Console.WriteLine("= ok");
            }
        }
        // Stops the publisher and waits for its current pass to end before shutting the edge
        // client down.
        running = false;
        publisher.Join();
        ec.Shutdown();
        return 0;
    }
}
