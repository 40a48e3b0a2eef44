/*
 * Shows a scrollable, filterable history log of machine events as a stack of entry controls,
 * twelve rows per page with the newest at the top. Producers on any thread call add_history_log,
 * which queues a tuple in a static list under a mutex. A 200 ms timer then drains that queue on
 * the UI thread into hidden ExtendedHistoryEntryControl children and invalidates the control.
 * Paint does the layout: it takes the page starting at visible_index from either the full list or
 * the filtered list, places those rows and hides the rest. The scroll buttons, mouse wheel and
 * visibility changes only change visible_index, while the search combo box also rebuilds the
 * filtered list, so their effects appear when Paint next runs.
 */
using static CS_PulseEC_Interface.EcTypes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace MachineMonitoringHub
{
    public partial class ExpandedHistoryControl : UserControl
    {
        /// <summary>
        /// One page of the list; Paint shows this many rows, from visible_index up to visible_index
        /// + MAX_VISIBLE_ENTRIES - 1.
        /// </summary>
        private const int MAX_VISIBLE_ENTRIES = 12;
        /// <summary>
        /// Row pitch in pixels: Paint stacks rows from y = 140, so a full page of 12 rows ends at
        /// 140 + 12 × 40 = 620, inside the 630-pixel-high control.
        /// </summary>
        private const int HISTORY_ENTRY_CONTROL_HEIGHT = 40;
        /// <summary>
        /// Every entry in arrival order, so index 0 is the oldest and the last index the newest;
        /// entries are also children of this control and stay in this list.
        /// </summary>
        private List<ExtendedHistoryEntryControl> alerts_entries = new List<ExtendedHistoryEntryControl>();
        /// <summary>
        /// Subset of alerts_entries picked by the combo box filter, in the same oldest-to-newest
        /// order; it is rebuilt from scratch on each filter choice and used instead of
        /// alerts_entries while fullListVisible is false.
        /// </summary>
        private List<ExtendedHistoryEntryControl> search_alerts_entries = new List<ExtendedHistoryEntryControl>();
        private List<ExtendedHistoryEntryControl> temp_alerts_entries = new List<ExtendedHistoryEntryControl>();
        /// <summary>
        /// Index of the oldest row on the current page, which Paint draws at the bottom; 0 means
        /// the oldest page, and count − 12 the newest.
        /// </summary>
        private int visible_index = 0;
        /// <summary>
        /// When true, the timer tick may move visible_index after new entries arrive; while false,
        /// arrivals leave the view where it is.
        /// </summary>
        private bool control_ready = false;
        /// <summary>
        /// Rows moved per wheel event, against a full page of 12 for the arrow buttons.
        /// </summary>
        private const int MOUSE_SCROLL_DISTANCE = 3;
        /// <summary>
        /// Selects which list Paint and the scroll methods work on: alerts_entries when true,
        /// search_alerts_entries when false.
        /// </summary>
        private bool fullListVisible = true;
        /// <summary>
        /// Combo box labels loaded from resources; their positions in the box are set by
        /// searchComboItem.
        /// </summary>
        private string searchShowAll = Properties.Resources.HistorySearchShowAllStr;
        private string searchPcdmisEvents = Properties.Resources.HistorySearchPcdmisEventsStr;
        private string searchCrashErrors = Properties.Resources.HistorySearchCrashErrorsStr;
        private string searchVibrationErrors = Properties.Resources.HistorySearchVibrationErrorsStr;
        private string searchTemperatureErrors = Properties.Resources.HistorySearchTemperatureErrorsStr;
        private string searchHumidityErrors = Properties.Resources.HistorySearchHumidityErrorsStr;
        private string searchAirPressureErrors = Properties.Resources.HistorySearchAirPressureErrorsStr;
        private string searchLuminanceErrors = Properties.Resources.HistorySearchLuminanceErrorsStr;
        private string searchSettingChangeEvents = Properties.Resources.HistorySearchSettingChangeEventsStr;

        public ExpandedHistoryControl()
        {
            InitializeComponent();
            logLabel.Text = Properties.Resources.LogHistoryLabelStr;

            MouseWheel += new MouseEventHandler(expandedHistoryControl_MouseWheel);
            VisibleChanged += new EventHandler(expandedHistoryControl_VisibleChanged);

            // Each Insert uses the enum value as its position, which works only because the calls
            // run in enum order: inserting at index n needs n items already present. Keep this
            // order in step with searchComboItem.
            searchComboBox.Items.Insert((int)searchComboItem.enumSearchShowAll, searchShowAll);
            searchComboBox.Items.Insert((int)searchComboItem.enumSearchPcdmisEvents, searchPcdmisEvents);
            searchComboBox.Items.Insert((int)searchComboItem.enumSearchCrashErrors, searchCrashErrors);
            searchComboBox.Items.Insert((int)searchComboItem.enumSearchVibrationErrors, searchVibrationErrors);
            searchComboBox.Items.Insert((int)searchComboItem.enumSearchTemperatureErrors, searchTemperatureErrors);
            searchComboBox.Items.Insert((int)searchComboItem.enumSearchHumidityErrors, searchHumidityErrors);
            searchComboBox.Items.Insert((int)searchComboItem.enumSearchAirPressureErrors, searchAirPressureErrors);
            searchComboBox.Items.Insert((int)searchComboItem.enumSearchLuminanceErrors, searchLuminanceErrors);
            searchComboBox.Items.Insert((int)searchComboItem.enumSearchSettingChangeEvents, searchSettingChangeEvents);

            // Moving the index from -1 raises SelectedIndexChanged, which runs the show-all
            // branch; with both lists still empty, that sets visible_index to 0 and
            // fullListVisible to true.
            searchComboBox.SelectedIndex = (int)searchComboItem.enumSearchShowAll;
        }
        /// <summary>
        /// Values are combo box positions that searchComboBox_SelectedIndexChanged compares against
        /// SelectedIndex, so reordering them reorders the box and the filters together.
        /// </summary>
        private enum searchComboItem
        {
            enumSearchShowAll,
            enumSearchPcdmisEvents,
            enumSearchCrashErrors,
            enumSearchVibrationErrors,
            enumSearchTemperatureErrors,
            enumSearchHumidityErrors,
            enumSearchAirPressureErrors,
            enumSearchLuminanceErrors,
            enumSearchSettingChangeEvents,
        }

        // method for settings/data collection interface to create history logs
        private static List<Tuple<int,string,string>> _historyLog = new List<Tuple<int, string, string>>();
        /// <summary>
        /// The queue and its mutex are both static, so all instances share them: entries queued
        /// through any instance are drained by whichever instance's timer ticks first. The mutex is
        /// unnamed and orders threads within this process.
        /// </summary>
        private static Mutex _historyLogMutex = new Mutex();
        /// <summary>
        /// Can be called from any thread; it only queues the event id (stored as int), text and
        /// timestamp, and the UI control is created later in history_log_read_timer_Tick.
        /// </summary>
        public void add_history_log(CS_PulseEC_Interface.EcTypes.Event_ID t_log_enum, string t_log, string t_timestamp)
        {
            _historyLogMutex.WaitOne();
            _historyLog.Add( new Tuple<int, string, string>((int)t_log_enum, t_log, t_timestamp) );
            _historyLogMutex.ReleaseMutex();
        }
        /// <summary>
        /// Raised by the home button with the button as sender; nothing happens if no handler is
        /// attached.
        /// </summary>
        public event EventHandler OnStatusButtonClick;

        private void backButton_Click(object sender, EventArgs e)
        {
            if (OnStatusButtonClick != null)
            {
                OnStatusButtonClick(sender, e);
            }
        }
        private void historyUpButton_Click(object sender, EventArgs e)
        {
            // Up arrow moves one page toward newer entries; shift_alerts_up clamps it to the
            // newest page.
            shift_alerts_up(MAX_VISIBLE_ENTRIES);
        }
        private void historyDownButton_Click(object sender, EventArgs e)
        {
            // Down arrow moves one page toward older entries, stopping at index 0.
            shift_alerts_down(MAX_VISIBLE_ENTRIES);
        }
        private void ExpandedHistoryControl_Paint(object sender, PaintEventArgs e)
        {
            // While the data layer is reading the history log, layout is skipped and rows keep
            // their last positions and visibility.
            if (DataCollectionWrapperInterface.ReadingHistoryLog)
                return;

            if(fullListVisible)
            {
                int y = 0;
                int lastIndex = 0;
                // The page ends 11 past visible_index, or at the last entry when fewer remain;
                // with 5 entries and visible_index 0, lastIndex is 4, and with no entries it is
                // -1, so nothing is shown.
                if ((visible_index + MAX_VISIBLE_ENTRIES) < alerts_entries.Count)
                    lastIndex = visible_index + MAX_VISIBLE_ENTRIES - 1;
                else
                    lastIndex = alerts_entries.Count - 1;

                // Rows are walked from newest to oldest, so lastIndex lands at y = 140 and
                // visible_index at the bottom. Example: 30 entries and visible_index 18 give
                // lastIndex 29; entry 29 goes to y 140 and entry 18 to y 580.
                for (int j = alerts_entries.Count - 1; j >= 0; j--)
                {
                    // Every row outside the page is hidden, so rows shown for an earlier page do
                    // not linger.
                    if (j >= visible_index && j <= lastIndex)
                    {
                        alerts_entries[j].Location = new Point(5, 140 + y);
                        y += HISTORY_ENTRY_CONTROL_HEIGHT;
                        alerts_entries[j].Visible = true;
                    }
                    else
                        alerts_entries[j].Visible = false;
                }
            }
            else
            {
                // Same layout over the filtered list; entries outside it were hidden when the
                // filter was chosen and are not touched here.
                int y = 0;
                int lastIndex = 0;
                if ((visible_index + MAX_VISIBLE_ENTRIES) < search_alerts_entries.Count)
                    lastIndex = visible_index + MAX_VISIBLE_ENTRIES - 1;
                else
                    lastIndex = search_alerts_entries.Count - 1;

                for (int j = search_alerts_entries.Count - 1; j >= 0; j--)
                {
                    if (j >= visible_index && j <= lastIndex)
                    {
                        search_alerts_entries[j].Location = new Point(5, 140 + y);
                        y += HISTORY_ENTRY_CONTROL_HEIGHT;
                        search_alerts_entries[j].Visible = true;
                    }
                    else
                        search_alerts_entries[j].Visible = false;
                }
            }
        }
        /// <summary>
        /// A positive Delta (wheel rolled away from the user) shows newer entries and a negative
        /// one shows older; a Delta of 0 changes nothing.
        /// </summary>
        private void expandedHistoryControl_MouseWheel(object sender, MouseEventArgs e)
        {
            // Scroll up
            if(e.Delta > 0)
            {
                shift_alerts_up(MOUSE_SCROLL_DISTANCE);
            }
            // Scroll down
            else if(e.Delta < 0)
            {
                shift_alerts_down(MOUSE_SCROLL_DISTANCE);
            }
        }
        private void expandedHistoryControl_VisibleChanged(object sender, EventArgs e)
        {
            // Each show or hide resets the view to the newest page of alerts_entries.
            initVisibleIndexToTop();
        }
        /// <summary>
        /// Moves toward newer entries. Past the newest full page, it clamps to that page. For
        /// example, with 30 entries, visible_index 27 + 12 = 39 clamps to 18. With fewer than 12
        /// entries, it clamps to 0.
        /// </summary>
        private bool shift_alerts_up(int t_shift_amount)
        {
            // The callers in this class pass positive amounts, so only the upper bound is checked
            // below.
            visible_index += t_shift_amount;
            if(fullListVisible)
            {
                if (visible_index > alerts_entries.Count() - MAX_VISIBLE_ENTRIES)
                {
                    visible_index = Math.Max(0, alerts_entries.Count() - MAX_VISIBLE_ENTRIES);
                }
            }
            else
            {
                if (visible_index > search_alerts_entries.Count() - MAX_VISIBLE_ENTRIES)
                {
                    visible_index = Math.Max(0, search_alerts_entries.Count() - MAX_VISIBLE_ENTRIES);
                }
            }

            // The result is not read by the callers in this class.
            return true;
        }
        private bool shift_alerts_down(int t_shift_amount)
        {
            // Moves toward older entries. Example: 30 entries, visible_index 18 and a wheel shift
            // of 3 give 15; from visible_index 2 it stops at 0.
            int alertsCount = 0;
            if (fullListVisible)
            {
                alertsCount = alerts_entries.Count();
            }
            else
            {
                alertsCount = search_alerts_entries.Count();
            }

            // Abs makes a negative amount still scroll toward older entries.
            t_shift_amount = Math.Abs(t_shift_amount);
            
            // With less than a page there is nothing to scroll, so the view is pinned to index 0
            // and false is returned; 12 or more entries always return true.
            if(alertsCount < MAX_VISIBLE_ENTRIES)
            {   
                visible_index = 0;
                return false;
            }
            else
            {
                visible_index -= t_shift_amount;
                if(visible_index < 0)
                {
                    visible_index = 0;
                }
                return true;
            }
        }
        /// <summary>
        /// Newest page of the full list: 30 entries give 18, showing entries 18 to 29; 12 entries
        /// give 0, as does any count below 12.
        /// </summary>
        private void initVisibleIndexToTop()
        {
            if (alerts_entries.Count() >= MAX_VISIBLE_ENTRIES)
                visible_index = alerts_entries.Count() - MAX_VISIBLE_ENTRIES;
            else
                visible_index = 0;
        }
        /// <summary>
        /// Same rule as initVisibleIndexToTop, measured on the filtered list.
        /// </summary>
        private void initVisibleIndexSearchToTop()
        {
            if (search_alerts_entries.Count() >= MAX_VISIBLE_ENTRIES)
                visible_index = search_alerts_entries.Count() - MAX_VISIBLE_ENTRIES;
            else
                visible_index = 0;
        }

        /// <summary>
        /// Top arrow jumps to the newest page of whichever list is active.
        /// </summary>
        private void historyTopButton_Click(object sender, EventArgs e)
        {
            if(fullListVisible)
            {
                initVisibleIndexToTop();
            }
            else
            {
                initVisibleIndexSearchToTop();
            }
        }

        private void historyBottomButton_Click(object sender, EventArgs e)
        {
            // Bottom arrow jumps to the oldest page; index 0 is valid for both lists.
            visible_index = 0;
        }

        /// <summary>
        /// Runs on the UI thread, so child controls can be created and added here. Each queued item
        /// is taken under the mutex one at a time, so producers can keep adding between items and
        /// the loop runs until the queue is empty.
        /// </summary>
        private void history_log_read_timer_Tick(object sender, EventArgs e)
        {
            if (_historyLog.Count > 0)
            {
                while (_historyLog.Count > 0)
                {
                    _historyLogMutex.WaitOne();
                    Tuple<int, string, string> temp = _historyLog[0];

                    ExtendedHistoryEntryControl tempAlert = new ExtendedHistoryEntryControl(temp.Item1, temp.Item2, temp.Item3);

                    // The entry becomes a child of this control and starts hidden; Paint is what
                    // positions it and makes it visible.
                    alerts_entries.Add(tempAlert);
                    this.Controls.Add(tempAlert);
                    alerts_entries[alerts_entries.Count - 1].Visible = false;

                    // Removing from the front keeps arrival order, which the oldest-to-newest
                    // indexing relies on.
                    _historyLog.RemoveAt(0);
                    _historyLogMutex.ReleaseMutex();
                }

                if(control_ready)
                {
                    int startIndex;
                    int tempHistoryCount = 0;
                    if (fullListVisible)
                    {
                        tempHistoryCount = alerts_entries.Count();
                    }
                    else
                    {
                        tempHistoryCount = search_alerts_entries.Count();
                    }

                    // Once there is more than a page, startIndex is the newest-page index of
                    // alerts_entries; with a page or less, the view is reset to 0.
                    if (tempHistoryCount > MAX_VISIBLE_ENTRIES)
                    {
                        // auto scroll to the bottom                   
                        startIndex = alerts_entries.Count() - MAX_VISIBLE_ENTRIES;
                    }
                    else
                    {
                        startIndex = 0;
                        visible_index = 0;
                    }

                    // If the history is at the bottom, auto scroll to bottom
                    if (visible_index == (startIndex - 1) || visible_index == (startIndex - 2))
                    {
                        // The view follows new arrivals only when it was one or two rows behind
                        // the newest page. Example: 20 entries at visible_index 8; one arrival
                        // makes startIndex 9 and the view moves to 9, but three arrivals in one
                        // tick give startIndex 11 and the view stays at 8.
                        visible_index = startIndex;
                    }
                }
            }

            if(Visible)
            {
                // Invalidate triggers Paint, which lays out the rows; while the control is hidden,
                // no repaint is requested.
                Invalidate();
            }
        }

        public void ResetComboBox()
        {
            // Returns the filter to show-all; when the selection changes, the handler restores the
            // full list.
            searchComboBox.SelectedIndex = (int)searchComboItem.enumSearchShowAll;
        }

        private void searchComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i;
            if (searchComboBox.SelectedIndex == (int)searchComboItem.enumSearchShowAll)
            {
                // The full list goes to its newest page and every filtered entry is hidden, so
                // Paint then shows a page of alerts_entries.
                initVisibleIndexToTop();
                fullListVisible = true;

                for(i = 0; i < search_alerts_entries.Count(); i++)
                {
                    search_alerts_entries[i].Visible = false;
                }
            }
            else
            {
                fullListVisible = false;

                // Event ids for the chosen filter; an entry is kept when its CollectionEventID
                // equals any of them.
                List<Event_ID> tempEnumEventList = new List<Event_ID>();

                switch(searchComboBox.SelectedIndex)
                {
                    case (int)searchComboItem.enumSearchPcdmisEvents:
                        tempEnumEventList.Add(Event_ID.PartProgramClosed); //6
                        tempEnumEventList.Add(Event_ID.PCDMISControllerError); //17
                        // Program Opened
                        tempEnumEventList.Add(Event_ID.PartProgramOpened); //5
                        // Program Started and Stopped
                        tempEnumEventList.Add(Event_ID.PartProgramStarted);  //7
                        tempEnumEventList.Add(Event_ID.PartProgramStopped); //8
                        break;
                    case (int)searchComboItem.enumSearchCrashErrors:
                        // Crash Alerts
                        tempEnumEventList.Add(Event_ID.SensorZRamWarning); //10
                        tempEnumEventList.Add(Event_ID.SensorZRamCritical); //24
                        break;
                    case (int)searchComboItem.enumSearchVibrationErrors:
                        // Vibration Alerts
                        tempEnumEventList.Add(Event_ID.SensorBaseWarning); //11
                        tempEnumEventList.Add(Event_ID.SensorBaseCritical); //23
                        break;
                    case (int)searchComboItem.enumSearchTemperatureErrors:
                        // Temperature Alerts
                        tempEnumEventList.Add(Event_ID.SensorTempHighWarning); //12
                        tempEnumEventList.Add(Event_ID.SensorTempLowWarning); //13
                        // Critical Temperature Alerts
                        tempEnumEventList.Add(Event_ID.SensorTempHighCritical); //21
                        tempEnumEventList.Add(Event_ID.SensorTempLowCritical); //22
                        // Temperature Swing Alerts
                        tempEnumEventList.Add(Event_ID.SensorTempSwing1HrCritical); //19
                        tempEnumEventList.Add(Event_ID.SensorTempSwing24HrCritical); //20
                        break;
                    case (int)searchComboItem.enumSearchHumidityErrors:
                        // Humidity Alerts
                        tempEnumEventList.Add(Event_ID.SensorHumidityWarning); //14
                        tempEnumEventList.Add(Event_ID.SensorHumidityCritical); //18
                        break;
                    case (int)searchComboItem.enumSearchAirPressureErrors:
                        // Air Pressure Alerts
                        tempEnumEventList.Add(Event_ID.SensorAirPressureLowWarning); //36
                        tempEnumEventList.Add(Event_ID.SensorAirPressureLowCritical); //37
                        tempEnumEventList.Add(Event_ID.SensorAirPressureHighWarning); //34
                        tempEnumEventList.Add(Event_ID.SensorAirPressureHighCritical); //35
                        break;
                    case (int)searchComboItem.enumSearchLuminanceErrors:
                        // Luminance Alerts
                        tempEnumEventList.Add(Event_ID.SensorLuminanceLowWarning); //42
                        tempEnumEventList.Add(Event_ID.SensorLuminanceLowCritical); //43
                        tempEnumEventList.Add(Event_ID.SensorLuminanceHighWarning); //40
                        tempEnumEventList.Add(Event_ID.SensorLuminanceHighCritical); //41
                        break;
                    case (int)searchComboItem.enumSearchSettingChangeEvents:
                        tempEnumEventList.Add(Event_ID.SettingsChangedAirPressure); //33
                        tempEnumEventList.Add(Event_ID.SettingsChangedBase); //2
                        tempEnumEventList.Add(Event_ID.SettingsChangedHumidity); //4
                        tempEnumEventList.Add(Event_ID.SettingsChangedLuminance); //39
                        tempEnumEventList.Add(Event_ID.SettingsChangedTemp); //3
                        tempEnumEventList.Add(Event_ID.SettingsChangedZRam); //1
                        break;
                }
                // The filtered list is rebuilt from all entries on each choice, and walking
                // alerts_entries in order keeps it oldest to newest.
                search_alerts_entries.Clear();
                for(i = 0; i < alerts_entries.Count; i++)
                {
                    // Every entry is hidden first, so only Paint's page of filtered rows
                    // reappears.
                    alerts_entries[i].Visible = false;

                    for (int j = 0; j < tempEnumEventList.Count; j++)
                    {
                        if (tempEnumEventList[j] == alerts_entries[i].CollectionEventID)
                        {
                            search_alerts_entries.Add(alerts_entries[i]);
                        }
                    }
                }

                // A new filter opens on the newest page of its matches, or at 0 when there are
                // fewer than 12.
                initVisibleIndexSearchToTop();
            }
        }
    }
}
