/*
 * Keeps a local copy of each group of edge-client settings (system, sensor configuration,
 * temperature, accelerometer, and the shared threshold shape used by humidity, pressure and light)
 * in the base class's _SettingsCache, and exposes its fields as notifying properties. Property
 * setters change only that local copy. Each doRefreshCache reads the current record from a
 * HubStreams stream for the currently selected service client, compares it field by field with the
 * copy, replaces the copy and raises one notification if anything differed. Most doFlushCache
 * methods write the whole copy back and then block for 500 ms. Per-sensor managers need SensorId
 * set away from -1 first, or refresh and flush return false.
 */
using static CS_PulseEC_Interface.EdgeClientTypeCollection;
using static CS_Tools.Log;

namespace MachineMonitoringHub
{
    /// <summary>
    /// Manages the single system-wide record. It needs no sensor id, because the stream is chosen
    /// only by the selected service client.
    /// </summary>
    public class SystemSettingsManager : BaseSettingsManager<CS_PulseEC_Interface.EdgeClientTypeCollection.SystemSettings>
    {
        #region Properties to Forward System Settings

        /// <summary>
        /// Like every forwarding property here, the getter reads straight from the cache. The
        /// setter passes the cache field by reference to CheckPropertyChanged and raises a
        /// notification named after this property only when that call reports a change. Nothing
        /// reaches the device until doFlushCache runs.
        /// </summary>
        public int ClearTimeoutAccel1Seconds
        {
            get
            {
                return _SettingsCache.clear_timeout_accel_1_seconds;
            }
            set
            {
                if (this.CheckPropertyChanged (ref _SettingsCache.clear_timeout_accel_1_seconds, value)) OnPropertyChanged("ClearTimeoutAccel1Seconds");
            }
        }

        public int RangeFinderRangeCm
        {
            get
            {
                return _SettingsCache.range_finder_range_cm;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.range_finder_range_cm, value)) OnPropertyChanged("RangeFinderRangeCm");
            }
        }

        public int RangeFinderTimeoutSeconds
        {
            get
            {
                return _SettingsCache.range_finder_timeout_seconds;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.range_finder_timeout_seconds, value)) OnPropertyChanged("RangeFinderTimeoutSeconds");
            }
        }

        public int SerialPortNumber
        {
            get
            {
                return _SettingsCache.serial_port_number;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.serial_port_number, value)) OnPropertyChanged("SerialPortNumber");
            }
        }

        public int DatabaseMgmtCompressDays
        {
            get
            {
                return _SettingsCache.database_mgmt_compress_days;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.database_mgmt_compress_days, value)) OnPropertyChanged("DatabaseMgmtCompressDays");
            }
        }

        public int DatabaseMgmtDeleteDays
        {
            get
            {
                return _SettingsCache.database_mgmt_delete_days;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.database_mgmt_delete_days, value)) OnPropertyChanged("DatabaseMgmtDeleteDays");
            }
        }

        /// <summary>
        /// String properties follow the same pattern as the numeric ones; the value is kept in the
        /// local cache until a flush.
        /// </summary>
        public string MachineSerial
        {
            get
            {
                return _SettingsCache.machine_serial;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.machine_serial, value)) OnPropertyChanged("MachineSerial");
            }
        }

        public string MachineLocation
        {
            get
            {
                return _SettingsCache.machine_location;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.machine_location, value)) OnPropertyChanged("MachineLocation");
            }
        }

        public string MachineType
        {
            get
            {
                return _SettingsCache.machine_type;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.machine_type, value)) OnPropertyChanged("MachineType");
            }
        }

        public bool AirPressureSensorInstalled
        {
            get
            {
                return _SettingsCache.air_pressure_sensor_installed;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.air_pressure_sensor_installed, value)) OnPropertyChanged("AirPressureSensorInstalled");
            }
        }

        public bool LuminanceSensorInstalled
        {
            get
            {
                return _SettingsCache.luminance_sensor_installed;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.luminance_sensor_installed, value)) OnPropertyChanged("LuminanceSensorInstalled");
            }
        }

        public bool CrashSensorInstalled
        {
            get
            {
                return _SettingsCache.crash_sensor_installed;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.crash_sensor_installed, value)) OnPropertyChanged("CrashSensorInstalled");
            }
        }

        public bool ProximitySensorInstalled
        {
            get
            {
                return _SettingsCache.proximity_sensor_installed;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.proximity_sensor_installed, value)) OnPropertyChanged("ProximitySensorInstalled");
            }
        }
        #endregion

        #region Base Class Abstract Methods - Need to be implemented
        /// <summary>
        /// Pulls the selected client's system record and makes it the cache. The method has no path
        /// that returns false, so a caller gets true whenever ReadCurrent returns.
        /// </summary>
        protected override bool doRefreshCache()
        {
            SystemSettings newSettings;
            // SelectedPulseServiceClientId is read on every call, so switching clients between
            // calls makes the next refresh or flush use the new client's stream.
            CS_PulseEC_Interface.HubStreams.SettingsSystem(CS_PulseEC_Interface.ECSingletons.m_ec_interface.SelectedPulseServiceClientId).ReadCurrent(out newSettings);
            // All thirteen fields are compared, and strings compare by content with != so an equal
            // but distinct string is not a change. A field added to SystemSettings but not listed
            // here would still be copied into the cache, yet would never by itself trigger the
            // notification.
            var changed = (_SettingsCache.clear_timeout_accel_1_seconds != newSettings.clear_timeout_accel_1_seconds) ||
                          (_SettingsCache.range_finder_range_cm != newSettings.range_finder_range_cm) ||
                          (_SettingsCache.range_finder_timeout_seconds != newSettings.range_finder_timeout_seconds) ||
                          (_SettingsCache.serial_port_number != newSettings.serial_port_number) ||
                          (_SettingsCache.database_mgmt_compress_days != newSettings.database_mgmt_compress_days) ||
                          (_SettingsCache.database_mgmt_delete_days != newSettings.database_mgmt_delete_days) ||
                          (_SettingsCache.machine_serial != newSettings.machine_serial) ||
                          (_SettingsCache.machine_location != newSettings.machine_location) ||
                          (_SettingsCache.machine_type != newSettings.machine_type) ||
                          (_SettingsCache.air_pressure_sensor_installed != newSettings.air_pressure_sensor_installed) ||
                          (_SettingsCache.luminance_sensor_installed != newSettings.luminance_sensor_installed) ||
                          (_SettingsCache.crash_sensor_installed != newSettings.crash_sensor_installed) ||
                          (_SettingsCache.proximity_sensor_installed != newSettings.proximity_sensor_installed);

            // The cache is replaced even when nothing differed. Any setter edits not yet flushed
            // are therefore discarded on every refresh.
            _SettingsCache = newSettings;

            // Only one notification is raised however many fields differ; the per-property names
            // used by the setters are not raised here.
            if (changed)
            {
                // GetType().ToString() yields the record's full type name rather than a property
                // name, so listeners must match on that string.
                OnPropertyChanged(newSettings.GetType().ToString());  //OnPropertyChanged will notify the UI that the entire SystemSettings has changed
            }

            return true;
        }

        /// <summary>
        /// Sends the entire cached record, not just edited fields, and always returns true.
        /// </summary>
        protected override bool doFlushCache()
        {
            CS_PulseEC_Interface.HubStreams.SettingsSystem(CS_PulseEC_Interface.ECSingletons.m_ec_interface.SelectedPulseServiceClientId).Write(_SettingsCache);
            // Each flush costs at least 500 ms on the calling thread, so flushing several managers
            // in a row adds up; three flushes take at least 1.5 s.
            System.Threading.Thread.Sleep(500);
            return true;
        }
        #endregion

    }

    /// <summary>
    /// Tracks how many sensors of each kind the device reports. Like the system manager, it needs
    /// no sensor id.
    /// </summary>
    public class SensorConfigurationManager : BaseSettingsManager<CS_PulseEC_Interface.EdgeClientTypeCollection.SensorConfiguration>
    {
        #region Properties to Forward Sensor Configure Settings

        /// <summary>
        /// These setters change only the local cache: doFlushCache below writes nothing, so edits
        /// last only until the next refresh overwrites them.
        /// </summary>
        public int HumiditySensorCount
        {
            get
            {
                return _SettingsCache.humidity_sensor_count;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.humidity_sensor_count, value)) OnPropertyChanged("HumiditySensorCount");
            }
        }

        public int TempSensorCount
        {
            get
            {
                return _SettingsCache.temp_sensor_count;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.temp_sensor_count, value)) OnPropertyChanged("TempSensorCount");
            }
        }

        public int AccelSensorCount
        {
            get
            {
                return _SettingsCache.accel_sensor_count;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.accel_sensor_count, value)) OnPropertyChanged("AccelSensorCount");
            }
        }

        public int PressureSensorCount
        {
            get
            {
                return _SettingsCache.pressure_sensor_count;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.pressure_sensor_count, value)) OnPropertyChanged("PressureSensorCount");
            }
        }

        public int AlsSensorCount
        {
            get
            {
                return _SettingsCache.als_sensor_count;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.als_sensor_count, value)) OnPropertyChanged("AlsSensorCount");
            }
        }
        #endregion

        #region Base Class Abstract Methods - Need to be implemented
        protected override bool doRefreshCache()
        {
            CS_PulseEC_Interface.EdgeClientTypeCollection.SensorConfiguration newSettings;
            // Reads from the configuration stream rather than a settings stream, for the selected
            // client.
            CS_PulseEC_Interface.HubStreams.ConfigSensorConfiguration (CS_PulseEC_Interface.ECSingletons.m_ec_interface.SelectedPulseServiceClientId).ReadCurrent (out newSettings);
            // All five counts are compared; any difference triggers the single notification below,
            // and the cache is replaced regardless.
            var changed = (_SettingsCache.humidity_sensor_count != newSettings.humidity_sensor_count) ||
                          (_SettingsCache.temp_sensor_count != newSettings.temp_sensor_count) ||
                          (_SettingsCache.accel_sensor_count != newSettings.accel_sensor_count) ||
                          (_SettingsCache.pressure_sensor_count != newSettings.pressure_sensor_count) ||
                          (_SettingsCache.als_sensor_count != newSettings.als_sensor_count);

            _SettingsCache = newSettings;

            if( changed )
            {
                OnPropertyChanged(newSettings.GetType().ToString());  //OnPropertyChanged will notify the UI that the entire SensorConfiguration has changed
            }

            return true;
        }

        /// <summary>
        /// Performs no write and reports success, so a caller flushing this manager gets true while
        /// the device is left unchanged.
        /// </summary>
        protected override bool doFlushCache()
        {
            return true;
        }
        #endregion

    }

    /// <summary>
    /// Holds one temperature sensor's thresholds, swing limits and update rate. SensorId must be
    /// set before refresh or flush.
    /// </summary>
    public class TemperatureSettingsManager : BaseSettingsManager<CS_PulseEC_Interface.EdgeClientTypeCollection.TempSensorSettings>
    {
        #region Members

        /// <summary>
        /// -1 marks an unset id. Refresh and flush test for exactly this value, so any other
        /// number, including 0 or other negatives, passes the check.
        /// </summary>
        private int _SensorId = -1;

        public int SensorId
        {
            get { return _SensorId; }
            // The setter accepts any value and triggers no reload, so values loaded for a previous
            // id stay in the cache until the next refresh.
            set { _SensorId = value; }
        }
        #endregion

        #region Properties to Forward Temp Settings

        /// <summary>
        /// The four thresholds are stored as given; nothing here checks that low values sit below
        /// high ones or that warnings lie inside criticals.
        /// </summary>
        public float LowWarning
        {
            get
            {
                return _SettingsCache.low_warning;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.low_warning, value)) OnPropertyChanged("LowWarning");
            }
        }

        public float HiWarning
        {
            get
            {
                return _SettingsCache.hi_warning;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.hi_warning, value)) OnPropertyChanged("HiWarning");
            }
        }

        public float LowCritical
        {
            get
            {
                return _SettingsCache.low_critical;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.low_critical, value)) OnPropertyChanged("LowCritical");
            }
        }

        public float HiCritical
        {
            get
            {
                return _SettingsCache.hi_critical;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.hi_critical, value)) OnPropertyChanged("HiCritical");
            }
        }

        public float OneHrSwing
        {
            get
            {
                return _SettingsCache.one_hr_swing;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.one_hr_swing, value)) OnPropertyChanged("OneHrSwing");
            }
        }

        public float TwentyFourHrSwing
        {
            get
            {
                return _SettingsCache.twenty_four_hr_swing;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.twenty_four_hr_swing, value)) OnPropertyChanged("TwentyFourHrSwing");
            }
        }

        public int UpdateRate
        {
            get
            {
                return _SettingsCache.update_rate;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.update_rate, value)) OnPropertyChanged("UpdateRate");
            }
        }
        #endregion

        #region Base Class Abstract Methods - Need to be implemented
        /// <summary>
        /// Returns false with the cache untouched when SensorId is unset. Otherwise it reads the
        /// temperature record, compares all seven fields, replaces the cache and returns true.
        /// </summary>
        protected override bool doRefreshCache()
        {
            // Created before the SensorId check; ReadCurrent replaces it through out.
            TempSensorSettings newSettings = new TempSensorSettings ();

            if (SensorId == -1)
            {
                // The early return leaves both the cache and the notifications untouched.
                Global.DevErr("SensorNumber not initialized");
                return false;
            }

            // Every set id reads the SettingsTempSensor1 stream. The id is only checked against
            // -1, so ids 1 and 2 both load the same record.
            CS_PulseEC_Interface.HubStreams.SettingsTempSensor1(CS_PulseEC_Interface.ECSingletons.m_ec_interface.SelectedPulseServiceClientId).ReadCurrent (out newSettings);

            // Floats are compared with !=, so any difference counts. A NaN in either copy makes
            // that field count as changed on every refresh, because NaN never equals anything.
            var changed = (_SettingsCache.low_warning != newSettings.low_warning) ||
                          (_SettingsCache.hi_warning != newSettings.hi_warning) ||
                          (_SettingsCache.low_critical != newSettings.low_critical) ||
                          (_SettingsCache.hi_critical != newSettings.hi_critical) ||
                          (_SettingsCache.one_hr_swing != newSettings.one_hr_swing) ||
                          (_SettingsCache.twenty_four_hr_swing != newSettings.twenty_four_hr_swing) ||
                          (_SettingsCache.update_rate != newSettings.update_rate);

            _SettingsCache = newSettings;

            if (changed)
            {
                // Uses the fixed name TempSensorSettings, whereas the other managers pass the full
                // type name from GetType(), so a listener matching one form will not see the
                // other.
                OnPropertyChanged("TempSensorSettings");  //OnPropertyChanged will notify the UI that the entire TempSensorSettings has changed
            }

            return true;
        }

        /// <summary>
        /// Applies the same unset-id guard as refresh. Otherwise it writes the whole cache to
        /// SettingsTempSensor1 whatever the id, waits 500 ms and returns true.
        /// </summary>
        protected override bool doFlushCache()
        {
            if (SensorId == -1)
            {
                Global.DevErr("SensorNumber not initialized");
                return false;
            }

            CS_PulseEC_Interface.HubStreams.SettingsTempSensor1(CS_PulseEC_Interface.ECSingletons.m_ec_interface.SelectedPulseServiceClientId).Write(_SettingsCache);
            System.Threading.Thread.Sleep(500);
            return true;
        }
        #endregion

    }

    /// <summary>
    /// Holds one accelerometer's limits and update rate. Unlike the temperature manager, it picks a
    /// stream from SensorId, with ids 1 and 2 mapped.
    /// </summary>
    public class AccelSensorSettingsManager : BaseSettingsManager<CS_PulseEC_Interface.EdgeClientTypeCollection.AccelSensorSettings>
    {
        #region Members

        private int _SensorId = -1;

        public int SensorId
        {
            get { return _SensorId; }
            set { _SensorId = value; }
        }
        #endregion

        #region Properties to Forward Accel Settings

        /// <summary>
        /// Critical and Warning are independent values; nothing checks their relative order.
        /// </summary>
        public float Critical
        {
            get
            {
                return _SettingsCache.critical;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.critical, value)) OnPropertyChanged("Critical");
            }
        }

        public float Warning
        {
            get
            {
                return _SettingsCache.warning;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.warning, value)) OnPropertyChanged("Warning");
            }
        }

        public int UpdateRate
        {
            get
            {
                return _SettingsCache.update_rate;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.update_rate, value)) OnPropertyChanged("UpdateRate");
            }
        }
        #endregion

        #region Base Class Abstract Methods - Need to be implemented
        protected override bool doRefreshCache()
        {
            // Checked before anything is read, so an unset id returns false without touching the
            // cache.
            if (SensorId == -1)
            {
                Global.DevErr("SensorNumber not initialized");
                return false;
            }

            // The freshly constructed record matters here. If SensorId is neither 1 nor 2 (say 3),
            // no read happens and this record is compared and copied into the cache. The method
            // still returns true, so the cache silently falls back to the constructed values.
            CS_PulseEC_Interface.EdgeClientTypeCollection.AccelSensorSettings newSettings = new CS_PulseEC_Interface.EdgeClientTypeCollection.AccelSensorSettings();

            // Id 1 and id 2 map to separate streams; no other id has a stream.
            if (SensorId == 1)
            {
                CS_PulseEC_Interface.HubStreams.SettingsAccelSensor1(CS_PulseEC_Interface.ECSingletons.m_ec_interface.SelectedPulseServiceClientId).ReadCurrent(out newSettings);
            }
            else if (SensorId == 2)
            {
                CS_PulseEC_Interface.HubStreams.SettingsAccelSensor2(CS_PulseEC_Interface.ECSingletons.m_ec_interface.SelectedPulseServiceClientId).ReadCurrent(out newSettings);
            }

            // Three fields are compared. With an unmapped id, the comparison is against the
            // constructed record, so a change is reported whenever the cache held different
            // values.
            var changed = (_SettingsCache.critical != newSettings.critical) ||
                          (_SettingsCache.warning != newSettings.warning) ||
                          (_SettingsCache.update_rate != newSettings.update_rate);

            _SettingsCache = newSettings;

            if (changed)
            {
                // Raises the full type name of AccelSensorSettings, the same name for sensor 1 and
                // sensor 2.
                OnPropertyChanged(newSettings.GetType().ToString());  //OnPropertyChanged will notify the UI that the entire AccelSensorSettings has changed
            }

            return true;
        }

        /// <summary>
        /// With an id other than -1, 1 or 2, nothing is written, but the method still sleeps 500 ms
        /// and returns true.
        /// </summary>
        protected override bool doFlushCache()
        {
            if (SensorId == -1)
            {
                Global.DevErr("SensorNumber not initialized");
                return false;
            }

            if (SensorId == 1)
            {
                CS_PulseEC_Interface.HubStreams.SettingsAccelSensor1(CS_PulseEC_Interface.ECSingletons.m_ec_interface.SelectedPulseServiceClientId).Write(_SettingsCache);
            }
            else if (SensorId == 2)
            {
                CS_PulseEC_Interface.HubStreams.SettingsAccelSensor2(CS_PulseEC_Interface.ECSingletons.m_ec_interface.SelectedPulseServiceClientId).Write(_SettingsCache);
            }

            System.Threading.Thread.Sleep(500);
            return true;
        }
        #endregion

    }

    /// <summary>
    /// Base for sensors sharing the CommonThresholdSettings shape. It holds SensorId, the
    /// forwarding properties and ProcessNewSettings. Each subclass supplies doRefreshCache and
    /// doFlushCache for its own stream.
    /// </summary>
    public abstract class CommonThresholdSettingsManager : BaseSettingsManager<CS_PulseEC_Interface.EdgeClientTypeCollection.CommonThresholdSettings>
    {
        #region Members

        /// <summary>
        /// -1 is the unset marker that every subclass checks before reading or writing.
        /// </summary>
        private int _SensorId = -1;

        public int SensorId
        {
            get { return _SensorId; }
            set { _SensorId = value; }
        }
        #endregion


        #region Properties to Forward Threshold Settings

        public float LowWarning
        {
            get
            {
                return _SettingsCache.low_warning;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.low_warning, value)) OnPropertyChanged("LowWarning");
            }
        }

        public float HiWarning
        {
            get
            {
                return _SettingsCache.hi_warning;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.hi_warning, value)) OnPropertyChanged("HiWarning");
            }
        }

        public float LowCritical
        {
            get
            {
                return _SettingsCache.low_critical;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.low_critical, value)) OnPropertyChanged("LowCritical");
            }
        }

        public float HiCritical
        {
            get
            {
                return _SettingsCache.hi_critical;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.hi_critical, value)) OnPropertyChanged("HiCritical");
            }
        }

        /// <summary>
        /// Unlike TemperatureSettingsManager, this shape forwards no swing limits, only four
        /// thresholds and the update rate.
        /// </summary>
        public int UpdateRate
        {
            get
            {
                return _SettingsCache.update_rate;
            }
            set
            {
                if (this.CheckPropertyChanged(ref _SettingsCache.update_rate, value)) OnPropertyChanged("UpdateRate");
            }
        }
        #endregion
        #region Base Class Methods

        /// <summary>
        /// Shared step that subclasses call after reading. It compares the five forwarded fields,
        /// always stores the new record, and raises one notification only if a field differed.
        /// </summary>
        protected void ProcessNewSettings(CommonThresholdSettings settings)
        {
            var changed = (_SettingsCache.low_warning != settings.low_warning) ||
                          (_SettingsCache.hi_warning != settings.hi_warning) ||
                          (_SettingsCache.low_critical != settings.low_critical) ||
                          (_SettingsCache.hi_critical != settings.hi_critical) ||
                          (_SettingsCache.update_rate != settings.update_rate);

            // The incoming record replaces the whole cache, so unflushed setter edits are
            // discarded here.
            _SettingsCache = settings;

            if (changed)
            {
                // All three subclasses pass a CommonThresholdSettings, so the humidity, pressure
                // and light managers all raise the same type name.
                OnPropertyChanged(settings.GetType().ToString());  //OnPropertyChanged will notify the UI that the entire SettingsType has changed
            }
        }
        #endregion

    }

    /// <summary>
    /// Binds the shared threshold logic to the humidity stream.
    /// </summary>
    public class HumiditySensorSettingsManager : CommonThresholdSettingsManager
    {
        protected override bool doRefreshCache()
        {
            // Unset id returns false before any read, leaving the cache and notifications
            // untouched.
            if (SensorId == -1)
            {
                Global.DevErr("SensorNumber not initialized");
                return false;
            }

            // Passed out to ReadCurrent, which replaces it.
            CommonThresholdSettings newSettings = new CommonThresholdSettings();
            
            // Any id other than -1 reads SettingsHumiditySensor1; SensorId does not choose among
            // sensors.
            CS_PulseEC_Interface.HubStreams.SettingsHumiditySensor1(CS_PulseEC_Interface.ECSingletons.m_ec_interface.SelectedPulseServiceClientId).ReadCurrent(out newSettings);

            // Comparison, replacement and notification happen in the base class, so this method
            // adds only the stream choice.
            ProcessNewSettings(newSettings);

            return true;
        }

        /// <summary>
        /// Writes the full cached record and waits 500 ms. The unset-id guard matches refresh, so
        /// both fail the same way before SensorId is set.
        /// </summary>
        protected override bool doFlushCache()
        {
            if (SensorId == -1)
            {
                Global.DevErr("SensorNumber not initialized");
                return false;
            }

            CS_PulseEC_Interface.HubStreams.SettingsHumiditySensor1(CS_PulseEC_Interface.ECSingletons.m_ec_interface.SelectedPulseServiceClientId).Write(_SettingsCache);
            System.Threading.Thread.Sleep(500);
            return true;
        }
    }

    /// <summary>
    /// Same pattern as the humidity manager, bound to the pressure stream; SensorId is checked for
    /// -1 but not used to select a stream.
    /// </summary>
    public class PressureSensorSettingsManager : CommonThresholdSettingsManager
    {
        protected override bool doRefreshCache()
        {
            if (SensorId == -1)
            {
                Global.DevErr ("SensorNumber not initialized");
                return false;
            }

            CommonThresholdSettings newSettings = new CommonThresholdSettings();
            
            // Reads SettingsPressureSensor1 for whichever client is selected at call time.
            CS_PulseEC_Interface.HubStreams.SettingsPressureSensor1(CS_PulseEC_Interface.ECSingletons.m_ec_interface.SelectedPulseServiceClientId).ReadCurrent(out newSettings);

            ProcessNewSettings(newSettings);

            return true;
        }

        /// <summary>
        /// Writes to SettingsPressureSensor1 for any set id, then waits 500 ms before returning
        /// true.
        /// </summary>
        protected override bool doFlushCache()
        {
            if (SensorId == -1)
            {
                Global.DevErr("SensorNumber not initialized");
                return false;
            }

            CS_PulseEC_Interface.HubStreams.SettingsPressureSensor1(CS_PulseEC_Interface.ECSingletons.m_ec_interface.SelectedPulseServiceClientId).Write(_SettingsCache);
            System.Threading.Thread.Sleep(500);
            return true;
        }
    }

    /// <summary>
    /// Same pattern again, bound to the light stream, with the same -1 guard on both methods.
    /// </summary>
    public class LightSensorSettingsManager : CommonThresholdSettingsManager
    {
        protected override bool doRefreshCache()
        {
            if (SensorId == -1)
            {
                Global.DevErr ("SensorNumber not initialized");
                return false;
            }

            CommonThresholdSettings newSettings = new CommonThresholdSettings();
            
            // Reads SettingsLightSensor1 for the selected client and hands the record to
            // ProcessNewSettings.
            CS_PulseEC_Interface.HubStreams.SettingsLightSensor1(CS_PulseEC_Interface.ECSingletons.m_ec_interface.SelectedPulseServiceClientId).ReadCurrent(out newSettings);

            ProcessNewSettings(newSettings);

            return true;
        }

        /// <summary>
        /// Returns false only for the unset id; after writing, it always returns true.
        /// </summary>
        protected override bool doFlushCache()
        {
            if (SensorId == -1)
            {
                Global.DevErr ("SensorNumber not initialized");
                return false;
            }

            CS_PulseEC_Interface.HubStreams.SettingsLightSensor1(CS_PulseEC_Interface.ECSingletons.m_ec_interface.SelectedPulseServiceClientId).Write(_SettingsCache);
            System.Threading.Thread.Sleep(500);
            return true;
        }
    }
}
