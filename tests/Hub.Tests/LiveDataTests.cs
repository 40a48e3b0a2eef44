/*
 * Drives the hub program's own data, settings and screen classes against the service running in
 * another process, reached through the HubFixture that the "hub" collection shares. Each test
 * first checks that the fixture started. It then sends the service a command through Ask or
 * changes a program setting. It polls with HubFixture.Eventually until the program shows the
 * result, because the read thread and the window update on their own threads. Controls of the hub
 * window are read only inside OnWindow, on the window's thread. Some tests put shared state back
 * before ending, such as the service's temperature or the streaming span, so later tests in the
 * collection start from the same point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using DataCollectionWrapper;
using Xunit;

namespace MachineMonitoringHub.Tests
{
    /// <summary>The jobs through the program's own classes, against the service in the other process.</summary>
    [Collection("hub")]
    public class LiveDataTests
    {
        /// <summary>
        /// Shared fixture: the hub window, the start result and the Ask link to the service
        /// process.
        /// </summary>
        private readonly HubFixture m_f;

        public LiveDataTests(HubFixture f) { m_f = f; }

        /// <summary>
        /// Looked up through DataManager on every use rather than stored in a field.
        /// </summary>
        private static DataCollection Temperature { get { return DataManager.getDataCollection(DataCollection.SensorType.TEMPERATURE); } }

        /// <summary>The read thread takes one history request per pass and then returns to live mode.</summary>
        private static bool Live()
        {
            // Tests that set a history request or page the graph wait for live mode first, so
            // their request is not set while an earlier one is still being taken.
            return HubFixture.Eventually(() => DataCollectionWrapperInterface.dataMode == DataCollectionWrapperInterface.Data_Mode.LIVE_DATA_MODE);
        }

        private static double? CurrentTemperature()
        {
            // RefreshData moves rows the read thread added into the bound table; without it
            // Current would still hold the previous reading.
            Temperature.RefreshData();
            var row = Temperature.Current;
            // Null while no row has reached the table, so Eventually keeps polling instead of
            // throwing on an empty collection.
            return row == null ? (double?)null : (double)row["Data1"];
        }

        [Fact]
        public void TheStartTakesTheServicesSettingsShowsItsEventsAndWritesNothingBack()
        {
            Assert.True(m_f.Started);
            // The retention days and humidity update rate must equal the values the service handed
            // out, and WritesAtStart must be "0", so that start-up sent no settings back.
            Assert.Equal(90, SettingsManager.Settings.System.DatabaseMgmtDeleteDays);
            Assert.Equal(2, SettingsManager.Settings.HumiditySensor(1).UpdateRate);
            Assert.Equal("0", m_f.WritesAtStart);

            // The service answers with its four events of the last hours, enough for the history
            // panel to paint while the read still runs, as at a real start. Once the read has
            // ended the panel shows them all, visible, within its client area and none over another.
            Assert.True(HubFixture.Eventually(() => m_f.OnWindow(() =>
            {
                // historyControl1 is the dashboard's history panel; Single() throws if the window
                // holds no dashboard or more than one.
                var panel = m_f.Hub.Controls.OfType<DashboardView>().Single().historyControl1;
                var shown = panel.Controls.OfType<HistoryEntryControl>().Where(e => e.EventString.StartsWith("Temperature warning")).ToList();
                // Every entry is compared with every other by Bounds, so two visible entries
                // stacked at one spot fail; Contains checks only each entry's top-left corner
                // against the client area.
                return shown.Count == 4 && shown.All(e => e.Visible && panel.ClientRectangle.Contains(e.Location)
                    && shown.All(other => other == e || !other.Bounds.IntersectsWith(e.Bounds)));
            })));
            Assert.True(HubFixture.Eventually(() => m_f.OnWindow(() =>
            {
                var log = m_f.Hub.Controls.OfType<ExpandedHistoryControl>().Single();
                // alerts_entries is private and is read by reflection; if it were renamed,
                // GetField would return null and the poll would throw.
                var entries = (List<ExtendedHistoryEntryControl>)typeof(ExpandedHistoryControl).GetField("alerts_entries", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(log);
                return entries.Count(e => e.CollectionEventID == CS_PulseEC_Interface.EcTypes.Event_ID.SensorTempHighWarning) == 4;
            })));
        }

        [Fact]
        public void TheServicesTemperatureReachesTheDashboardWithItsStatus()
        {
            Assert.True(m_f.Started);
            // The command sets the service's temperature reading to 21.5 with status 0, meaning no
            // status bits.
            Assert.Equal("ok", m_f.Ask("temp 21.5 0"));
            Assert.True(HubFixture.Eventually(() => CurrentTemperature() == 21.5));
            Assert.Equal(DataCollection.StatusEnum.Idle, Temperature.Status);
            Assert.Equal(SystemHealth.HealthStatus.IdleHealthy, DataManager.SystemHealthStatus);
            Assert.Equal("21.5", Temperature.formatCurrent());

            // Status bits: 2 (critical) with 64 (high critical) from the hub.
            Assert.Equal("ok", m_f.Ask("temp 41 66"));
            // Value and status are checked in the same poll, so the test passes only on a refresh
            // that shows both; the health status then gets its own wait.
            Assert.True(HubFixture.Eventually(() => CurrentTemperature() == 41 && Temperature.Status == DataCollection.StatusEnum.Critical));
            Assert.Equal(ErrorEnum.TEMP_HIGH_CRITICAL, Temperature.SensorStatusError);
            Assert.True(HubFixture.Eventually(() => DataManager.SystemHealthStatus == SystemHealth.HealthStatus.IdleCritical));
            // Returns the service to 20 with no status bits, so later tests in the collection
            // start from a normal reading.
            m_f.Ask("temp 20 0");
        }

        [Fact]
        public void ThresholdsSetInTheProgramReachTheServiceAndItsChangesComeBack()
        {
            Assert.True(m_f.Started);
            var temperature = SettingsManager.Settings.TemperatureSensor(1);
            temperature.HiCritical = 42.5f;
            // "settings" answers with the service's current high-critical temperature as text, so
            // the program's 42.5 must reach the service.
            Assert.True(HubFixture.Eventually(() => m_f.Ask("settings") == "42.5"));

            string changed = null;
            // Subscribed after the program's own change, so the recorded name comes from the
            // service's later change; the handler keeps only the last property name raised.
            temperature.PropertyChanged += (s, e) => changed = e.PropertyName;
            // Dirty clears once the program's own change is saved, so that save is done before the
            // service sends its new value.
            Assert.True(HubFixture.Eventually(() => !temperature.Dirty));
            Assert.Equal("ok", m_f.Ask("thresholds 38"));
            // RefreshCache rereads the settings on every poll; because of the &&, HiCritical is
            // compared only after a reread succeeds.
            Assert.True(HubFixture.Eventually(() => temperature.RefreshCache() && temperature.HiCritical == 38f));
            // The change is raised for the whole TempSensorSettings group, not for HiCritical.
            Assert.Equal("TempSensorSettings", changed);
            // The same threshold is also read through the key path used by Tools, as a double.
            Assert.Equal(38.0, Tools.GetSensorValue("CriticalHigh", "TEMPERATURE"));
        }

        [Fact]
        public void AnHourOfTemperatureHistoryIsLoadedFromTheService()
        {
            Assert.True(m_f.Started && Live());
            // The refill waits for the table while the test holds it, so completion, which the
            // graph takes as the history being in place, must not be reported meanwhile.
            Temperature.BindingSourceRefLock();
            try
            {
                // One hour of temperature history at one-second density, for machine m1 and sensor
                // 0.
                DataCollectionWrapperInterface.setHistoryReadRange("m1", 0, Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS,
                    "2024-01-01 10:00:00", "2024-01-01 11:00:00", Enum_DataManager_Wrapper_Density.HEX_1_SECOND_CS);
                // Switching to history mode makes the read thread take the range set just above.
                DataCollectionWrapperInterface.dataMode = DataCollectionWrapperInterface.Data_Mode.HISTORY_DATA_MODE;
                // SpinUntil returns false if the flag is still unset after 3000 ms, which is what
                // must happen while the table is held.
                Assert.False(SpinWait.SpinUntil(() => DataCollectionWrapperInterface.historyReadCompleted, 3000));
            }
            finally
            {
                // Released in finally so the refill can finish even if the assertion above fails.
                Temperature.BindingSourceRefRelease();
            }

            Assert.True(HubFixture.Eventually(() => DataCollectionWrapperInterface.historyReadCompleted));
            Assert.True(HubFixture.Eventually(() =>
            {
                Temperature.RefreshData();
                // The table is locked only for the read and released straight after, so the read
                // thread is not blocked between polls.
                var table = Temperature.BindingSourceRefLock();
                // Only readings above 30 are kept, so other rows are ignored; the service's hour
                // must hold 31, 32 and 33 in that order.
                var history = table.Select("Data1 > 30").Select(r => (double)r["Data1"]).ToList();
                Temperature.BindingSourceRefRelease();
                return history.SequenceEqual(new[] { 31.0, 32.0, 33.0 });
            }));
        }

        [Fact]
        public void HistoryPagesBackOneWindowAndForwardStopsAtNow()
        {
            Assert.True(m_f.Started && Live());
            // A graph of its own, on a one-hour scale, built outside the window.
            var graph = new HistoryGraphZed { CollectionType = DataCollection.SensorType.TEMPERATURE, TimeScaleSelected = HistoryGraphZed.TimeScale.SCALE_1h };
            // StreamingSeconds is static and shared; it is set to an hour here and back to 300 in
            // finally.
            Tools.StreamingSeconds = 3600;
            graph.set_scale_density(Enum_DataManager_Wrapper_Density.HEX_1_MINUTE_CS);
            try
            {
                graph.shift_graph_now();
                DateTime now = DateTime.Now;
                string first = null;
                // Ask("request") returns the service's last history request as start|end|density;
                // the poll waits for one at minute density whose end is within 5 s of now, and
                // keeps it in first.
                Assert.True(HubFixture.Eventually(() => (first = m_f.Ask("request")).EndsWith("|" + (int)Enum_DataManager_Wrapper_Density.HEX_1_MINUTE_CS)
                    && Math.Abs((DateTime.Parse(first.Split('|')[1]) - now).TotalSeconds) < 5));
                string[] window = first.Split('|');
                // The first window must span exactly one hour, 3600 s from start to end.
                Assert.Equal(3600, (DateTime.Parse(window[1]) - DateTime.Parse(window[0])).TotalSeconds);

                Assert.True(Live());
                graph.shift_graph_back();
                // Paging back asks for the hour before: for a window of 10:00|11:00 it must start
                // at 09:00:00 and end at 10:00.
                string earlier = DateTime.Parse(window[0]).AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss") + "|" + window[0];
                Assert.True(HubFixture.Eventually(() => m_f.Ask("request").StartsWith(earlier)));

                Assert.True(Live());
                // Two steps forward from one hour back would go past now; the graph must stop at
                // the latest window, which starts within 10 s of the first one and still spans
                // 3600 s.
                graph.shift_graph_forward();
                graph.shift_graph_forward();
                Assert.True(HubFixture.Eventually(() =>
                {
                    string[] latest = m_f.Ask("request").Split('|');
                    return Math.Abs((DateTime.Parse(latest[0]) - DateTime.Parse(window[0])).TotalSeconds) < 10
                        && (DateTime.Parse(latest[1]) - DateTime.Parse(latest[0])).TotalSeconds == 3600;
                }));
            }
            finally
            {
                // Restored even if an assertion fails; disposing the graph releases it.
                Tools.StreamingSeconds = 300;
                graph.Dispose();
            }
        }
    }
}
