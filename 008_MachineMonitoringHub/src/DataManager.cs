/*
 * Builds, during type initialization, one DataCollection for every SensorType value, each with
 * Time and Data1 columns, and for ERROR also Error and Description. Each update call parses a text
 * stamp with the invariant culture, turns it into an OLE Automation date and adds the pair to that
 * sensor's collection. Air pressure is first converted from PSI to the user's chosen unit. The
 * clear calls empty one collection each. updateError and updateSystemHealth only record the latest
 * error or health value. Setting ActivePanel raises ActivePanelUpdated, and subscribers live in a
 * list that removal filters by first and last name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using CS_Tools;

namespace MachineMonitoringHub
{
    /// <summary>
    /// The desktop program's data hub: one DataCollection per sensor, filled by the read thread
    /// through the update and clear calls and shown by the views; the active panel; the alert
    /// subscribers being edited.
    /// </summary>
    public static class DataManager
    {
        /// <summary>
        /// Plain holder for one alert recipient's fields; no code in this class reads them.
        /// </summary>
        public class HubSubscriber
        {
            public string firstName, lastName, phoneNumber, wirelessProvider, email;
            public string SMSProvider, SMSPhoneNumber, SMSAuthId, SMSAuthToken;
            public bool crashAlerts, tempAlerts, humidityAlerts, vibrationAlerts, airpressureAlerts, luminanceAlerts;
            public bool ignoreWarningEvents, machineEvents;
        }

        public delegate void ActivePanelUpdatedEventHandler(ActivePanelEnum panel);
        public static event ActivePanelUpdatedEventHandler ActivePanelUpdated;

        private static ActivePanelEnum _activePanel = ActivePanelEnum.DashboardActive;
        /// <summary>
        /// Filled from every SensorType value, so indexing with any defined value finds a
        /// collection.
        /// </summary>
        private static readonly Dictionary<DataCollection.SensorType, DataCollection> _collections = CreateCollections();
        private static readonly List<HubSubscriber> _subscribers = new List<HubSubscriber>();

        public static ActivePanelEnum ActivePanel
        {
            get { return _activePanel; }
            set
            {
                // Raised synchronously with the new value, even when it equals the old one.
                _activePanel = value;
                ActivePanelUpdated?.Invoke(value);
            }
        }

        /// <summary>
        /// Only updateSystemHealth writes it; until then it holds the enum's default value.
        /// </summary>
        public static SystemHealth.HealthStatus SystemHealthStatus { get; private set; }

        /// <summary>
        /// Read through from the settings on each get, so later settings changes show at once.
        /// </summary>
        public static string MachineType { get { return SettingsManager.Settings.System.MachineType; } }
        public static string Location { get { return SettingsManager.Settings.System.MachineLocation; } }
        public static string PartNumber { get { return Tools.PcdmisPartName; } }

        /// <summary>
        /// Exposes the live list rather than a copy, so callers see later additions and removals.
        /// </summary>
        public static IEnumerable<HubSubscriber> HubSubscribers { get { return _subscribers; } }

        /// <summary>
        /// Each table has "Time" (OADate) and "Data1"; the error table also has the error code
        /// and its description.
        /// </summary>
        private static Dictionary<DataCollection.SensorType, DataCollection> CreateCollections()
        {
            var collections = new Dictionary<DataCollection.SensorType, DataCollection>();
            foreach (DataCollection.SensorType type in Enum.GetValues(typeof(DataCollection.SensorType)))
            {
                var collection = new DataCollection(type, type.ToString(), 1);
                collection.BeginInit();
                collection.ColumnsAdd("Time", typeof(double));
                collection.ColumnsAdd("Data1", typeof(double));
                if (type == DataCollection.SensorType.ERROR)
                {
                    collection.ColumnsAdd("Error", typeof(int));
                    collection.ColumnsAdd("Description", typeof(string));
                }
                collection.EndInit();
                collections.Add(type, collection);
            }
            return collections;
        }

        public static DataCollection getDataCollection(DataCollection.SensorType type)
        {
            // A value outside the enum throws KeyNotFoundException from the dictionary.
            return _collections[type];
        }

        public static DataRow getCurrent(DataCollection.SensorType type)
        {
            return _collections[type].Current;
        }

        /// <summary>Queues one reading stamped "yyyy-MM-dd HH:mm:ss.fff"; an unreadable stamp is logged and dropped.</summary>
        private static void update(DataCollection.SensorType type, double value, string timestamp)
        {
            DateTime time;
            // The parse is not exact, so any form the invariant culture accepts passes, not only
            // the documented stamp.
            if (!DateTime.TryParse(timestamp, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Bad timestamp {0} for {1}", timestamp, type);
                return;
            }
            // An OADate counts days as a double with the time of day in the fraction: 06:00 adds
            // 0.25.
            _collections[type].Add(time.ToOADate(), value);
        }

        /// <summary>
        /// Only the vector goes into the table; the x, y and z parts are dropped.
        /// </summary>
        public static void updateAccelRam(AccelData data, string timestamp) { update(DataCollection.SensorType.ACCEL_RAM, data.vector, timestamp); }
        public static void updateAccelBase(AccelData data, string timestamp) { update(DataCollection.SensorType.ACCEL_BASE, data.vector, timestamp); }
        public static void updateTemperature(double value, string timestamp) { update(DataCollection.SensorType.TEMPERATURE, value, timestamp); }
        public static void updateHumidity(double value, string timestamp) { update(DataCollection.SensorType.HUMIDITY, value, timestamp); }
        public static void updateLuminance(double value, string timestamp) { update(DataCollection.SensorType.LUMINANCE, value, timestamp); }

        /// <summary>The hub reports PSI; the table holds the user's pressure unit.</summary>
        public static void updateAirPressure(double psi, string timestamp)
        {
            // Converted with the unit set when the reading arrives, so rows stored before a unit
            // change keep the old unit.
            update(DataCollection.SensorType.AIRPRESSURE,
                CommonTools.convertToAirPressureUnits(psi, SettingsManager.Settings.User.AirPressureUnits), timestamp);
        }

        /// <summary>
        /// Each call empties one sensor's rows; the ERROR collection has no clear call here.
        /// </summary>
        public static void clearAccelRam() { _collections[DataCollection.SensorType.ACCEL_RAM].Clear(); }
        public static void clearAccelBase() { _collections[DataCollection.SensorType.ACCEL_BASE].Clear(); }
        public static void clearTemperature() { _collections[DataCollection.SensorType.TEMPERATURE].Clear(); }
        public static void clearHumidity() { _collections[DataCollection.SensorType.HUMIDITY].Clear(); }
        public static void clearAirPressure() { _collections[DataCollection.SensorType.AIRPRESSURE].Clear(); }
        public static void clearLuminance() { _collections[DataCollection.SensorType.LUMINANCE].Clear(); }

        /// <summary>Sets the sensor's current error; its status follows on the next RefreshData.</summary>
        public static void updateError(ErrorData data, DataCollection.SensorType type, string timestamp)
        {
            // Sets the status on whichever collection type names, with no row added.
            _collections[type].SensorStatusError = data.Error;
        }

        public static void updateSystemHealth(SystemHealth.HealthStatus status, string timestamp)
        {
            SystemHealthStatus = status;
        }

        public static void addSubscribedUser(HubSubscriber subscriber)
        {
            // No duplicate check, so the same person can be added twice.
            _subscribers.Add(subscriber);
        }

        public static void removeSubscriber(string firstName, string lastName)
        {
            // Removes every entry whose names match exactly; no match leaves the list unchanged.
            _subscribers.RemoveAll(s => s.firstName == firstName && s.lastName == lastName);
        }
    }
}
