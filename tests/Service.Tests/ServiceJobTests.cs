/*
 * Runs jobs of the service, whose classes are in this process, against the ServiceFixture that the
 * "Service" collection shares. The jobs covered are the hub connection, storing and publishing
 * readings, threshold events and alerts, subscribers and settings written from the desktop, hub
 * reboot, history requests, database cleanup and relaying bridge events. Tests drive the service
 * through the fixture's SetReading, through the wrapper library's EC write calls or through
 * reflection on private statics. They check results in the database through Query, in published
 * topics through TopicSeen, or in files. ServiceFixture.WaitFor polls each result, since the
 * service's threads act on their own timing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PulseWindowsService;
using Xunit;
using DCW = DataCollectionWrapper;
using Event_ID = PulseWindowsService.DataCollectionWrapperInterface.Event_ID;

namespace Service.Tests
{
    /// <summary>
    /// One test a job of the running service (see ServiceFixture).
    /// </summary>
    [Collection("Service")]
    public class ServiceJobTests
    {
        readonly ServiceFixture _f;

        public ServiceJobTests(ServiceFixture fixture)
        {
            _f = fixture;
        }

        /// <summary>
        /// Any saved row with that event id counts; the id is passed as a query parameter.
        /// </summary>
        bool EventSaved(Event_ID id)
        {
            return _f.Query("SELECT id FROM events WHERE event_id = @p0", (int)id).Count > 0;
        }

        [Fact]
        public void StartConnectsToTheHubAndAsksItsVersion()
        {
            Assert.True(DataCollectionWrapperInterface.ConnectedToHub);
            // The firmware version the service stored must equal what the library returns now, and
            // must not be empty.
            Assert.Equal(ServiceFixture.Library.GetFirmwareVersionWrapper(), Tools.FirmwareVersion);
            Assert.NotEqual("", Tools.FirmwareVersion);
        }

        [Fact]
        public void ReadingsAreKeptInHubDbAndPublished()
        {
            // The count for sensor type 5 is taken first, so rows already present cannot make the
            // wait pass.
            string count = "SELECT COUNT(*) FROM sensor_data WHERE sensor_type = @p0";
            long before = (long)_f.Query(count, 5)[0][0];
            Assert.True(ServiceFixture.WaitFor(() => (long)_f.Query(count, 5)[0][0] > before));
            // A humidity reading must also appear on the sensor's data topic.
            Assert.True(ServiceFixture.WaitFor(() => _f.TopicSeen("PULSE_DATA.humidity_sensor_1", "humidity")));
        }

        [Fact]
        public void ReadingPastItsThresholdRaisesASavedAndPublishedEvent()
        {
            // 65.0 must be past the humidity warning threshold in the fixture's settings; it is
            // set back to 45.0 in finally.
            _f.SetReading("humidity", "65.0");
            try
            {
                Assert.True(ServiceFixture.WaitFor(() => EventSaved(Event_ID.SensorHumidityWarning)));
                Assert.True(ServiceFixture.WaitFor(() => _f.TopicSeen("PULSE_DATA.pulse_events", "Humidity warning")));
            }
            finally
            {
                _f.SetReading("humidity", "45.0");
            }
        }

        [Fact]
        public void AlertIsMailedAndTextedToTheSubscriber()
        {
            _f.SetReading("luminance", "1500.0");
            try
            {
                // Mail delivery is given a longer wait of 60.
                Assert.True(ServiceFixture.WaitFor(() => _f.Smtp.Received("Luminance high warning"), 60));
                // Texts are checked in the sms_outbox.txt file in the config directory.
                Assert.True(ServiceFixture.WaitFor(() => File.ReadAllText(Path.Combine(_f.ConfigDir, "sms_outbox.txt")).Contains("Luminance high warning")));
            }
            finally
            {
                _f.SetReading("luminance", "300.0");
            }
        }

        [Fact]
        public void SubscribersFromTheDesktopAreSavedToAlertsXml()
        {
            // A subscriber to all three alert types with a text number, sent as the desktop would
            // send it.
            var entry = new DCW.AlertsEntryData { firstName = "Grace", lastName = "Operator", email = "grace@example.com", phoneNumber = "5551234567", carrier = "", tempAlerts = true, humidityAlerts = true, luminanceAlerts = true, SMSProvider = "Twilio", SMSPhoneNumberTwilio = "5550001111" };
            ServiceFixture.Library.ECWriteAlertsSubscribers(_f.ClientId, entry);
            // The flag is raised after the entry is written; the test expects the service then to
            // take the entry and save it to alerts.xml.
            ServiceFixture.Library.ECWriteFlag(_f.ClientId, DCW.Enum_DataManager_Wrapper_EC_Flag_Type.AlertsSentFromGui, true);

            Assert.True(ServiceFixture.WaitFor(() => File.ReadAllText(Path.Combine(_f.AlertsDir, "alerts.xml")).Contains("grace@example.com")));
            // The service's in-memory subscriber list must hold the entry as well.
            Assert.Contains(DataCollectionWrapperInterface.alertsSubscriberList, s => s.email == "grace@example.com");
        }

        [Fact]
        public void SettingsFromTheDesktopGoToTheJsonFileAndBack()
        {
            // From the read-back order: critical high 85, warning high 75, critical low 20,
            // warning low 30, rate 5, for humidity sensor 1.
            ServiceFixture.Library.ECWriteSensorSettingsWrapper(_f.ClientId, 1, DCW.Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS, 85, 75, 20, 30, 5);

            // The JSON file keeps the threshold as the string "75".
            Assert.True(ServiceFixture.WaitFor(() => File.ReadAllText(Tools.SettingsFilePath).Contains("\"_warningHigh\": \"75\"")));
            Assert.Equal("75", Tools.GetSensorValue("WarningHigh", "HUMIDITY"));
            // Settings the call did not touch must keep their values after the file is rewritten.
            Assert.Equal(1, Tools.SerialPortId);
            Assert.Equal("pulse@localhost", Tools.NotificationEmailAccount);
            float cH = 0, wH = 0, cL = 0, wL = 0;
            int rate = 0;
            // The value must also come back through the library's read, as a float.
            ServiceFixture.Library.ECReadSensorSettingsWrapper(_f.ClientId, 1, DCW.Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS, ref cH, ref wH, ref cL, ref wL, ref rate);
            Assert.Equal(75f, wH);
        }

        [Fact]
        public void HubRebootFromTheDesktopReconnectsTheHub()
        {
            string count = "SELECT COUNT(*) FROM events WHERE event_id = @p0";
            // The HubConnected count is taken before the reboot, so only a reconnect after it
            // makes the count grow.
            long connected = (long)_f.Query(count, (int)Event_ID.HubConnected)[0][0];
            // The service drops change notices that come while it still saves an earlier change,
            // as the desktop's own writes are never that close.
            Thread.Sleep(3000);
            ServiceFixture.Library.ECWriteRebootHubSettings(_f.ClientId, true);

            Assert.True(ServiceFixture.WaitFor(() => EventSaved(Event_ID.HubDisconnected)));
            // A disconnect event, then a new connect event, must both be saved.
            Assert.True(ServiceFixture.WaitFor(() => (long)_f.Query(count, (int)Event_ID.HubConnected)[0][0] > connected));
            Assert.True(DataCollectionWrapperInterface.ConnectedToHub);
        }

        [Fact]
        public void HistoryAndEventLogRequestsAreAnswered()
        {
            var gui = CS_PulseEC_Interface.ECSingletons.m_ec_interface;
            // The event-log request flag is set, its completion topic awaited, then cleared, so
            // the next request starts from false.
            gui.write_history_event_log_start_request(_f.ClientId, true);
            Assert.True(ServiceFixture.WaitFor(() => _f.TopicSeen("PULSE_HISTORY.get_history_event_log_request_completed", "")));
            gui.write_history_event_log_start_request(_f.ClientId, false);

            // Humidity sensor 0 at density 0, from one hour before now to one hour after.
            gui.write_history_request_params(_f.ClientId, new CS_PulseEC_Interface.EdgeClientTypeCollection.GetHistoryDataRequestParams
            {
                sensor_id = 0, sensor_type = (int)DCW.Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS, density = 0, machine_id = Tools.SerialNumberStr,
                start_time = DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss"), end_time = DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss")
            });
            gui.write_history_start_request(_f.ClientId, true);
            Assert.True(ServiceFixture.WaitFor(() => _f.TopicSeen("PULSE_HISTORY.humidity_sensor_1_history", "")));
            Assert.True(ServiceFixture.WaitFor(() => _f.TopicSeen("PULSE_HISTORY.get_history_data_request_completed", "")));
            // Cleared, like the event-log flag above.
            gui.write_history_start_request(_f.ClientId, false);
        }

        [Fact]
        public void DatabaseCleanupEmptiesRowsPastTheLimitedPeriod()
        {
            // Five days past the limit: with a limit of 30, the row is stamped 35 days ago, in the
            // database's timestamp format.
            string old = DateTime.Now.AddDays(-(Tools.DataBaseLimitedDataPeriod + 5)).ToString("yyyy-MM-dd HH:mm:ss.fff");
            _f.Query("INSERT INTO sensor_data (machine_id, sensor_type, sensor_id, timestamp, value) VALUES (@p0, @p1, @p2, @p3, @p4)", Tools.SerialNumberStr, 6, 0, old, 20);
            // The private static flag makes the service run a cleanup on its next pass instead of
            // waiting for the usual schedule.
            typeof(DataCollectionWrapperInterface).GetField("m_force_database_cleanup", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);

            Assert.True(ServiceFixture.WaitFor(() => _f.Query("SELECT id FROM sensor_data WHERE timestamp = @p0", old).Count == 0));
        }

        [Fact]
        public void DatabaseCleanupKeepsEveryRowWhenTheDeletePeriodIsZero()
        {
            int limited = Tools.DataBaseLimitedDataPeriod;
            string old = DateTime.Now.AddDays(-(limited + 5)).ToString("yyyy-MM-dd HH:mm:ss.fff");
            _f.Query("INSERT INTO sensor_data (machine_id, sensor_type, sensor_id, timestamp, value) VALUES (@p0, @p1, @p2, @p3, @p4)", Tools.SerialNumberStr, 6, 0, old, 20);
            Tools.DataBaseLimitedDataPeriod = 0;    // keep forever, while the compress period stays set
            try
            {
                typeof(DataCollectionWrapperInterface).GetField("m_force_database_cleanup", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);
                // The service clears the flag when it takes it, so the flag going false shows that
                // cleanup started; the 2 s sleep lets it finish before the row is checked.
                Assert.True(ServiceFixture.WaitFor(() => !ServiceFixture.Field<bool>("m_force_database_cleanup")));
                Thread.Sleep(2000);
                // Single fails on zero rows, so the old row must still be there.
                Assert.Single(_f.Query("SELECT id FROM sensor_data WHERE timestamp = @p0", old));
            }
            finally
            {
                // Restored in finally, since the period is a static that other tests read.
                Tools.DataBaseLimitedDataPeriod = limited;
            }
        }

        [Fact]
        public void BridgeEventsAreRelayedIntoTheEventLog()
        {
            // A new part name each run, so an event saved by an earlier run cannot match.
            string part = "PART-" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string dir = Path.Combine(_f.ConfigDir, "peer");
            string exe = Path.Combine(Path.GetDirectoryName(typeof(ServiceJobTests).Assembly.Location), "PcdmisPeer.exe");
            // The peer runs under mono with the peer directory given twice and the part name;
            // stdin is redirected so it can be closed at the end.
            using (Process peer = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" \"" + dir + "\" \"" + dir + "\" " + part) { UseShellExecute = false, RedirectStandardInput = true }))
            {
                try
                {
                    // The peer's part-program-opened event must be saved with the part name as its
                    // first parameter.
                    Assert.True(ServiceFixture.WaitFor(() => _f.Query("SELECT id FROM events WHERE event_id = @p0 AND param0 = @p1", (int)Event_ID.PartProgramOpened, part).Count > 0, 60));
                }
                finally
                {
                    peer.StandardInput.Close();
                    // After stdin closes, the peer has 5 s to exit before it is killed.
                    if (!peer.WaitForExit(5000)) peer.Kill();
                }
            }
        }
    }
}
