/*
 * Integration tests that drive DataCollectionWrapper against a HubFixture built from the Readings
 * text. They check the results in the fixture's Hub.db, read directly with Mono.Data.Sqlite, in
 * ECSingletons.m_ec_interface under the fixture's client id, and through mosquitto_sub on the
 * local broker. They cover readings, events, history densities, thinning, settings and change
 * flags that report once, and each test disposes its fixture through using.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using DataCollectionWrapper;
using CS_PulseEC_Interface;
using Mono.Data.Sqlite;
using Xunit;

namespace DataManager.Tests
{
    public class DataManagerTests
    {
        /// <summary>
        /// Key = value readings for every fixture; accel_base 3,4,0 has length 5, the value the
        /// tests expect from acceleration sensor 1.
        /// </summary>
        const string Readings = "temperature = 21.5\nhumidity = 45\npressure = 1013\nluminance = 300\naccel_ram = 0,0,0\naccel_base = 3,4,0\nsystem = 0\n";

        /// <summary>Rows in Hub.db of a sensor type, all of them or those before a time.</summary>
        static long Count(HubFixture hub, int type, string before = "9999")
        {
            using (SqliteConnection c = new SqliteConnection("Data Source=" + hub.DbPath))
            {
                c.Open();
                using (SqliteCommand command = new SqliteCommand("SELECT COUNT(*) FROM sensor_data WHERE sensor_type = @type AND timestamp < @before", c))
                {
                    command.Parameters.AddWithValue("@type", type);
                    // The default "9999" sorts, as text, above any yyyy-MM-dd timestamp, so with
                    // no third argument every row of the type is counted.
                    command.Parameters.AddWithValue("@before", before);
                    return (long)command.ExecuteScalar();
                }
            }
        }

        [Fact]
        public void ConnectsToTheHubAndReadsCurrentValues()
        {
            using (HubFixture hub = new HubFixture(Readings))
            {
                DateTime start = DateTime.Now;
                double value;
                // The test expects 0 from WaitForReading, with value then equal to the 21.5 in
                // Readings.
                Assert.Equal(0, hub.WaitForReading(Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS, 0, start, out value));
                Assert.Equal(21.5, value);
                Assert.Equal(0, hub.WaitForReading(Enum_DataManager_Wrapper_Collection_Type.HEX_SYSTEM_STATUS_CS, 0, start, out value));
                // 5 is the length of accel_base 3,4,0, compared to 6 decimal places.
                hub.WaitForReading(Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS, 1, start, out value);
                Assert.Equal(5, value, 6);

                // The 200 ms pause gives the V command's reply time to arrive before the version
                // is read; type 6 is the type that the thinning test ties to HEX_TEMP_CS.
                hub.Wrapper.SendFirmwareCommandWrapper("V\n");
                Thread.Sleep(200);
                Assert.NotEqual("", hub.Wrapper.GetFirmwareVersionWrapper());
                Assert.True(Count(hub, 6) > 0);
            }
        }

        [Fact]
        public void ASavedEventComesBackInTheEventLog()
        {
            using (HubFixture hub = new HubFixture(Readings))
            {
                Assert.Equal(Enum_DataManager_Wrapper_Error.DM_ERROR_EVENT_READ_NO_RECORDS, hub.Wrapper.GetEventHistoryLogWrapper(HubFixture.MachineId));
                // Invariant culture and millisecond format, so the Timestamp read back must equal
                // this string exactly.
                string ts = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                Assert.Equal(Enum_DataManager_Wrapper_Error.DM_ERROR_NONE, hub.Wrapper.SaveEventWrapper(26, "Hub disconnected", ts, "a", "b", "", ""));

                // A successful read publishes the log to the edge client interface, where exactly
                // the one saved event must appear and the request must be marked completed.
                Assert.Equal(Enum_DataManager_Wrapper_Error.DM_ERROR_NONE, hub.Wrapper.GetEventHistoryLogWrapper(HubFixture.MachineId));
                System.Collections.Generic.List<EdgeClientTypeCollection.PulseEvent> log;
                ECSingletons.m_ec_interface.read_history_event_log(hub.ClientId, out log);
                EdgeClientTypeCollection.PulseEvent saved = Assert.Single(log);
                Assert.Equal(26, saved.EventID);
                Assert.Equal("Hub disconnected", saved.EventDescription);
                Assert.Equal(ts, saved.Timestamp);
                Assert.Equal("b", saved.Param1);
                bool completed;
                ECSingletons.m_ec_interface.read_history_event_log_request_completed(hub.ClientId, out completed);
                Assert.True(completed);

                // A range ending exactly at ts still finds the event, so the end bound takes equal
                // times; a range ending in 2001, or another machine id, finds nothing.
                Assert.Equal(Enum_DataManager_Wrapper_Error.DM_ERROR_NONE, hub.Wrapper.GetEventHistoryLogWrapper(HubFixture.MachineId, "2000-01-01 00:00:00.000", ts));
                Assert.Equal(Enum_DataManager_Wrapper_Error.DM_ERROR_EVENT_READ_NO_RECORDS, hub.Wrapper.GetEventHistoryLogWrapper(HubFixture.MachineId, "2000-01-01 00:00:00.000", "2001-01-01 00:00:00.000"));
                Assert.Equal(Enum_DataManager_Wrapper_Error.DM_ERROR_EVENT_READ_NO_RECORDS, hub.Wrapper.GetEventHistoryLogWrapper("OTHER-MACHINE"));
            }
        }

        [Fact]
        public void HistoryIsReadAtTheDensityAsked()
        {
            using (HubFixture hub = new HubFixture(Readings))
            {
                // The 2.5 s sleep lets temperature rows build up; end is taken after it so they
                // all fall before it.
                hub.Wrapper.SendFirmwareCommandWrapper("T0,25,18,30,10,0,0,100\n");
                Thread.Sleep(2500);
                string end = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                double[][] data = Enumerable.Range(0, 1000).Select(i => new double[4]).ToArray();
                string[] ts = new string[1000];
                uint all = 0, perSecond = 0, accel = 0;

                Assert.Equal(Enum_DataManager_Wrapper_Error.DM_ERROR_NONE, hub.Wrapper.GetHistoryWrapper(HubFixture.MachineId, 0, Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS,
                    "", end, ref data, ref ts, ref all, Enum_DataManager_Wrapper_Density.HEX_ALL_CS));
                // seconds counts the distinct first 19 characters, yyyy-MM-dd HH:mm:ss; e.g. 12
                // rows spread over 3 seconds give 3, so the per-second read must return 3 rows.
                int seconds = ts.Take((int)all).Select(t => t.Substring(0, 19)).Distinct().Count();
                hub.Wrapper.GetHistoryWrapper(HubFixture.MachineId, 0, Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS,
                    "", end, ref data, ref ts, ref perSecond, Enum_DataManager_Wrapper_Density.HEX_1_SECOND_CS);
                Assert.True(all >= 10, "all " + all);
                Assert.Equal(seconds, (int)perSecond);
                // The buffers now hold the per-second result, which overwrote the first read's
                // rows.
                Assert.Equal(21.5, data[0][0]);
                Assert.Equal(seconds, ts.Take((int)perSecond).Select(t => t.Substring(0, 19)).Distinct().Count());

                // The first minute row must be accel_base's components then its length, 3, 4, 0
                // and 5, after rounding to 6 places.
                hub.Wrapper.GetHistoryWrapper(HubFixture.MachineId, 1, Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS,
                    "", "", ref data, ref ts, ref accel, Enum_DataManager_Wrapper_Density.HEX_1_MINUTE_CS);
                Assert.Equal(new double[] { 3, 4, 0, 5 }, data[0].Select(v => Math.Round(v, 6)));
            }
        }

        [Fact]
        public void ThinningReachesTheOldRowsOfTheSensorAsked()
        {
            using (HubFixture hub = new HubFixture(Readings))
            {
                using (SqliteConnection c = new SqliteConnection("Data Source=" + hub.DbPath))
                {
                    c.Open();
                    DateTime old = DateTime.Today.AddDays(-3);
                    // two minutes of old readings of two sensors
                    for (int i = 0; i < 120; i++)
                        foreach (int type in new[] { 6, 5 })
                            using (SqliteCommand insert = new SqliteCommand("INSERT INTO sensor_data (machine_id, sensor_type, sensor_id, timestamp) VALUES (@machine, @t, @id, @ts)", c))
                            {
                                insert.Parameters.AddWithValue("@machine", HubFixture.MachineId);
                                insert.Parameters.AddWithValue("@t", type);
                                insert.Parameters.AddWithValue("@id", 0);
                                // One row per second from midnight three days ago, 00:00:00 to
                                // 00:01:59, for both types 6 and 5.
                                insert.Parameters.AddWithValue("@ts", old.AddSeconds(i).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
                                insert.ExecuteNonQuery();
                            }
                }
                // Yesterday's date alone; as text every inserted timestamp sorts below it and
                // today's live readings above it, so Count with cutOff sees only the inserted
                // rows.
                string cutOff = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");

                // Thinning HEX_TEMP_CS must keep between 1 and 119 of the 120 old type-6 rows and
                // leave all 120 type-5 rows.
                Assert.Equal(Enum_DataManager_Wrapper_Error.DM_ERROR_NONE, hub.Wrapper.TableThinningWrapper(0, Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS, cutOff));
                Assert.InRange(Count(hub, 6, cutOff), 1, 119);
                Assert.Equal(120, Count(hub, 5, cutOff));
            }
        }
    
        [Fact]
        public void SettingsWrittenToTheSettingsStreamsAreFlaggedPublishedAndReadBack()
        {
            using (HubFixture hub = new HubFixture(Readings))
            {
                // This first call clears any earlier change, so the true below comes from these
                // writes alone; the true-then-false pair shows a read clears the flag.
                hub.Wrapper.ECDidSettingsChangeWrapper();
                // -C 1 makes mosquitto_sub exit after one message and -W 10 makes it give up after
                // 10 seconds; the test takes exit code 0 as the settings having been published.
                System.Diagnostics.Process listener = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mosquitto_sub",
                    "-h 127.0.0.1 -C 1 -W 10 -t " + hub.ClientId + ".PULSE_SETTINGS.sensor_settings_temp_sensor_1") { UseShellExecute = false, RedirectStandardOutput = true });
                // Lets the subscriber connect and subscribe before the writes below.
                Thread.Sleep(500);

                // The seven values come back in the same order through the temperature read at the
                // end: 30, 25, 10, 15, 2, 5, 3.
                hub.Wrapper.ECWriteTemperatureSettingsWrapper(hub.ClientId, 1, 30, 25, 10, 15, 2, 5, 3);
                // Different values for sensors 1 and 2 show that each is stored under its own id.
                hub.Wrapper.ECWriteSensorSettingsWrapper(hub.ClientId, 1, Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS, 4, 2, 0, 0, 7);
                hub.Wrapper.ECWriteSensorSettingsWrapper(hub.ClientId, 2, Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS, 1.5f, 0.5f, 0, 0, 1);
                Assert.True(hub.Wrapper.ECDidSettingsChangeWrapper());
                Assert.False(hub.Wrapper.ECDidSettingsChangeWrapper());
                Assert.True(listener.WaitForExit(10000));
                Assert.Equal(0, listener.ExitCode);

                float cH = 0, wH = 0, cL = 0, wL = 0, s1 = 0, s24 = 0;
                int rate = 0;
                hub.Wrapper.ECReadSettingsTemperatureWrapper(hub.ClientId, 1, ref cH, ref wH, ref cL, ref wL, ref s1, ref s24, ref rate);
                Assert.Equal(new float[] { 30, 25, 10, 15, 2, 5, 3 }, new[] { cH, wH, cL, wL, s1, s24, rate });
                hub.Wrapper.ECReadSensorSettingsWrapper(hub.ClientId, 1, Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS, ref cH, ref wH, ref cL, ref wL, ref rate);
                Assert.Equal(new float[] { 4, 2, 7 }, new[] { cH, wH, rate });
                hub.Wrapper.ECReadSensorSettingsWrapper(hub.ClientId, 2, Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS, ref cH, ref wH, ref cL, ref wL, ref rate);
                Assert.Equal(new float[] { 1.5f, 0.5f, 1 }, new[] { cH, wH, rate });
            }
        }

        [Fact]
        public void AHistoryRequestFromTheDesktopProgramIsNoticedOnce()
        {
            using (HubFixture hub = new HubFixture(Readings))
            {
                // Clears any earlier history-request change so the true below comes from this
                // request.
                hub.Wrapper.ECDidHistoryRequestChangeWrapper();
                ECSingletons.m_ec_interface.write_history_request_params(hub.ClientId, new EdgeClientTypeCollection.GetHistoryDataRequestParams
                    { sensor_id = 0, sensor_type = 6, density = 7, start_time = "", end_time = "", machine_id = HubFixture.MachineId });
                ECSingletons.m_ec_interface.write_history_start_request(hub.ClientId, true);

                Assert.True(hub.Wrapper.ECDidHistoryRequestChangeWrapper());
                Assert.False(hub.Wrapper.ECDidHistoryRequestChangeWrapper());
                // Each flag starts opposite to its expected value, so the asserts prove that
                // ECReadFlag wrote it.
                bool sensorData = false, events = true;
                hub.Wrapper.ECReadFlag(hub.ClientId, Enum_DataManager_Wrapper_EC_Flag_Type.HistoryReadStartRequestSensorData, ref sensorData);
                hub.Wrapper.ECReadFlag(hub.ClientId, Enum_DataManager_Wrapper_EC_Flag_Type.HistoryReadStartRequestEventData, ref events);
                Assert.True(sensorData);
                Assert.False(events);
                HistoryRequestParams request = new HistoryRequestParams();
                hub.Wrapper.ECReadHistoryRequestParams(hub.ClientId, ref request);
                Assert.Equal(6, request.sensor_type);
                Assert.Equal(7, request.density);
                Assert.Equal(HubFixture.MachineId, request.machine_id);
            }
        }
    
        [Fact]
        public void TheBridgesEventsAndPartNamesAreReadOnce()
        {
            using (HubFixture hub = new HubFixture(Readings))
            {
                // The bridge's PCDMIS_DATA streams: this client's own stand for them here.
                string bridge = hub.ClientId;
                System.Collections.Generic.List<PulseEvent> events = null;
                System.Collections.Generic.List<GenericString> names = null;
                // These first reads take anything already waiting, so later reads see only the
                // writes below.
                hub.Wrapper.ECReadPcdmisPulseEvents(bridge, ref events);
                hub.Wrapper.ECReadPcdmisPartName(bridge, ref names);

                PcdmisStreams.PulseEvent(bridge).Write(new EdgeClientTypeCollection.PulseEvent { EventID = 7, Timestamp = "2026-01-01 10:00:00.000", EventDescription = "started", Param0 = "part.prg" });
                PcdmisStreams.PartName(bridge).Write(new EdgeClientTypeCollection.GenericString { Timestamp = "2026-01-01 10:00:00.000", Value = "BRACKET" });

                // EventID arrives as event_id and Param0 as param0 in the wrapper's PulseEvent.
                Assert.Equal(Enum_DataManager_Wrapper_Error.DM_ERROR_NONE, hub.Wrapper.ECReadPcdmisPulseEvents(bridge, ref events));
                PulseEvent e = Assert.Single(events);
                Assert.Equal(7, e.event_id);
                Assert.Equal("part.prg", e.param0);
                hub.Wrapper.ECReadPcdmisPartName(bridge, ref names);
                Assert.Equal("BRACKET", Assert.Single(names).value);

                // A second read finds nothing, so each written item is delivered once.
                hub.Wrapper.ECReadPcdmisPulseEvents(bridge, ref events);
                hub.Wrapper.ECReadPcdmisPartName(bridge, ref names);
                Assert.Empty(events);
                Assert.Empty(names);
            }
        }
    }
}
