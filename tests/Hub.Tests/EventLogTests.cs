/*
 * Checks the event log filter of the running hub window. It adds one event for each of five ids to
 * the ExpandedHistoryControl and waits until rows exist for all of them. It then selects combo box
 * entries and reads which of those ids the filtered list holds. Private fields are read by
 * reflection, and every access to the control goes through the window's thread.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static CS_PulseEC_Interface.EcTypes;

namespace MachineMonitoringHub.Tests
{
    [Collection("hub")]
    public class EventLogTests
    {
        private readonly HubFixture m_f;

        public EventLogTests(HubFixture f) { m_f = f; }

        private static T Field<T>(object control, string name)
        {
            // Reads a private instance field by name; a wrong name makes GetField return null, and
            // GetValue then throws.
            return (T)control.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
        }

        [Fact]
        public void TheEventLogFilterShowsTheChosenCategorysServiceEventIds()
        {
            Assert.True(m_f.Started);
            var log = m_f.OnWindow(() => m_f.Hub.Controls.OfType<ExpandedHistoryControl>().Single());
            // HubConnected is added but is expected under none of the four categories checked
            // below.
            var ids = new[] { Event_ID.SensorZRamCritical, Event_ID.SensorTempSwing1HrCritical, Event_ID.PartProgramStarted, Event_ID.SettingsChangedLuminance, Event_ID.HubConnected };
            foreach (Event_ID id in ids)
            {
                log.add_history_log(id, id.ToString(), "2024-01-01 00:00:00.000");
            }
            // The rows are made on the control's timer, on the window's thread.
            Assert.True(HubFixture.Eventually(() => m_f.OnWindow(() =>
                ids.All(id => Field<List<ExtendedHistoryEntryControl>>(log, "alerts_entries").Any(e => e.CollectionEventID == id)))));

            var combo = Field<ComboBox>(log, "searchComboBox");
            // Combo indexes 1, 2, 4 and 8 each expect exactly one of the added ids; other indexes
            // are not checked.
            var expected = new Dictionary<int, Event_ID> { { 1, Event_ID.PartProgramStarted }, { 2, Event_ID.SensorZRamCritical }, { 4, Event_ID.SensorTempSwing1HrCritical }, { 8, Event_ID.SettingsChangedLuminance } };
            foreach (var category in expected)
            {
                var shown = m_f.OnWindow(() =>
                {
                    // The filtered list is read straight after the selection, within the same
                    // window-thread call. Keeping only the added ids ignores any rows the log
                    // already held.
                    combo.SelectedIndex = category.Key;
                    return Field<List<ExtendedHistoryEntryControl>>(log, "search_alerts_entries").Select(e => e.CollectionEventID).Where(ids.Contains).ToList();
                });
                Assert.Equal(new List<Event_ID> { category.Value }, shown);
            }
        }
    }
}
