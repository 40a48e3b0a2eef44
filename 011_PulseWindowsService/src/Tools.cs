/*
 * Holds the service's settings, file locations and logging. Settings live in one RegistryContainer
 * that is loaded lazily from pulse_settings.json in the config folder, seeded from a copy shipped
 * next to the executable. Every property setter goes through Update, which applies the change and
 * rewrites the whole file under a single lock. ConfigAppService supplies the folders, and its
 * first use also copies shipped data files into the config folder. Log messages are filtered by
 * ServiceLoggingEnable and all go to one service log file; FindHubComPortNumber finds the hub's
 * serial port through WMI.
 */
using System;
using System.Globalization;
using System.IO;
using System.Management;
using System.Text.RegularExpressions;
using CS_Tools;
using Newtonsoft.Json;

namespace PulseWindowsService
{
    /// <summary>
    /// The service's settings and logging. Settings are kept in pulse_settings.json in the service's
    /// config folder, in the RegistryContainer / SensorContainer format; every setter writes the
    /// file again. Log messages go to CS_Tools.Log zones, which write to the service log file.
    /// </summary>
    internal static class Tools
    {
        /// <summary>
        /// Each zone is a distinct bit, and the number doubles as the CS_Tools.Log zone ID that
        /// HEXAGON_LOG_MESSAGE opens.
        /// </summary>
        public enum LoggingZones
        {
            ZONE_ERROR = 0x1,
            ZONE_GENERAL_INFO = 0x4,
            ZONE_DATA_COLLECTION_WRAPPER = 0x8,
            ZONE_ALERTS_INFO = 0x800,
            ZONE_MID = 0x1000,
        }

        private const string SettingsFileName = "pulse_settings.json";
        // The USB hub controller (a USB composite device) and the device class of serial ports.
        private const string HubVidPid = "VID_1D6B&PID_0104";
        private const string PortsClassGuid = "{4d36e978-e325-11ce-bfc1-08002be10318}";

        /// <summary>
        /// The Settings getter, Save and Update all take this lock. C# locks are re-entrant, so
        /// Update can read Settings and call Save while already holding it.
        /// </summary>
        private static readonly object _settingsLock = new object();
        private static RegistryContainer _settings;
        private static ConfigApplication _configAppService;

        /// <summary>
        /// The config folder is the program data folder the edge client and the alerts files use;
        /// logs go to its Logs folder.
        /// </summary>
        public static ConfigApplication ConfigAppService
        {
            get
            {
                if (_configAppService == null)
                {
                    ConfigApplication config = new ConfigApplication();
                    // The ProgramData path is normalised to the platform's separator; on Windows,
                    // where the separator is a backslash, it is unchanged.
                    config.ConfigDirectory = CS_PulseEC_Interface.ECConfig.ProgramDataFilePath.Replace('\\', Path.DirectorySeparatorChar);
                    config.LogDirectory = Path.Combine(config.ConfigDirectory, "Logs");
                    // This is assigned before the ConfigFileFromDefault calls because they read
                    // ConfigAppService again; assigning it afterwards would recurse back into this
                    // getter.
                    _configAppService = config;
                    // Data files the service and the desktop program read from the config folder.
                    ConfigFileFromDefault("providers.xml");
                    // Every *.json file in the shipped Defaults folder is copied into a Defaults
                    // subfolder of the config folder when missing; existing copies are left as
                    // they are.
                    string shippedDefaults = Path.Combine(Path.GetDirectoryName(typeof(Tools).Assembly.Location), "Defaults");
                    if (Directory.Exists(shippedDefaults))
                        foreach (string machineDefaults in Directory.GetFiles(shippedDefaults, "*.json"))
                            ConfigFileFromDefault(Path.Combine("Defaults", Path.GetFileName(machineDefaults)));
                }
                return _configAppService;
            }
        }

        public static string SettingsFilePath { get { return Path.Combine(ConfigAppService.ConfigDirectory, SettingsFileName); } }
        public static string ServiceLogFilePath { get { return Path.Combine(ConfigAppService.LogDirectory, "ServiceLog.txt"); } }
        /// <summary>
        /// Reading this path copies config.dat from the executable's folder the first time, if the
        /// config folder lacks it.
        /// </summary>
        public static string DataCollectionLibraryConfigFilePath { get { return ConfigFileFromDefault("config.dat"); } }
        public static string DataCollectionLibraryLogFilePath { get { return Path.Combine(ConfigAppService.LogDirectory, "DataCollectionLibraryLog.txt"); } }

        #region Settings file

        /// <summary>
        /// The path of a file in the config folder; a missing one is first copied from the default
        /// shipped next to the executable.
        /// </summary>
        private static string ConfigFileFromDefault(string fileName)
        {
            string path = Path.Combine(ConfigAppService.ConfigDirectory, fileName);
            string shipped = Path.Combine(Path.GetDirectoryName(typeof(Tools).Assembly.Location), fileName);
            // The copy happens only when the config copy is missing and a shipped file exists;
            // otherwise the path is still returned, so it may name a file that does not exist.
            if (!File.Exists(path) && File.Exists(shipped))
            {
                // This is needed for names with a folder part, such as the Defaults entries, and
                // for a config folder that has not been created yet.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.Copy(shipped, path);
            }
            return path;
        }

        /// <summary>
        /// Loaded on first use, from the defaults shipped next to the executable when the config
        /// folder has no settings file yet.
        /// </summary>
        private static RegistryContainer Settings
        {
            get
            {
                lock (_settingsLock)
                {
                    if (_settings == null)
                    {
                        string path = ConfigFileFromDefault(SettingsFileName);
                        // A missing file, or JSON that deserializes to null, gives empty settings;
                        // malformed JSON throws from the deserializer instead.
                        _settings = File.Exists(path) ? JsonConvert.DeserializeObject<RegistryContainer>(File.ReadAllText(path)) : null;
                        if (_settings == null) _settings = new RegistryContainer();
                    }
                    return _settings;
                }
            }
        }

        private static void Save()
        {
            lock (_settingsLock)
            {
                Directory.CreateDirectory(ConfigAppService.ConfigDirectory);
                // The new content is written to a .tmp file before the old file is replaced, so a
                // failure while serializing or writing leaves the previous settings file
                // untouched.
                string temp = SettingsFilePath + ".tmp";
                // This serializes the _settings field directly; Save is only called from Update,
                // which loads the settings first.
                File.WriteAllText(temp, JsonConvert.SerializeObject(_settings, Formatting.Indented));
                if (File.Exists(SettingsFilePath)) File.Delete(SettingsFilePath);
                File.Move(temp, SettingsFilePath);
            }
        }

        private static void Update(Action<RegistryContainer> change)
        {
            lock (_settingsLock)
            {
                // The change is applied to the shared instance before the write, so readers see it
                // at once; an exception thrown by the change skips the save.
                change(Settings);
                Save();
            }
        }

        private static string ToText(object value)
        {
            // The invariant culture keeps a decimal point, so 1.5 is stored as "1.5" whatever the
            // system locale is.
            return value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static int ToInt(object value)
        {
            // Blank or missing text reads as 0, and non-numeric text throws FormatException from
            // Convert.ToInt32.
            return string.IsNullOrWhiteSpace(ToText(value)) ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        private static bool ToBool(object value)
        {
            // Blank reads as false; other text must be "true" or "false" in any letter case, or
            // Convert.ToBoolean throws.
            return !string.IsNullOrWhiteSpace(ToText(value)) && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The sensor group for a DataCollectionWrapperInterface.SensorType name; null for a type
        /// without stored settings (ERROR, STATUS, ILLUMINATION).
        /// </summary>
        private static SensorContainer Sensor(RegistryContainer settings, string sensorName)
        {
            // A known sensor without a group gets an empty one attached to the shared settings, so
            // even a read can add a group that the next save writes out.
            switch (sensorName)
            {
                case "ACCEL_RAM": return settings.AccelRam ?? (settings.AccelRam = new SensorContainer());
                case "ACCEL_BASE": return settings.AccelBase ?? (settings.AccelBase = new SensorContainer());
                case "SLIDER": return settings.Slider ?? (settings.Slider = new SensorContainer());
                case "HUMIDITY": return settings.Humidity ?? (settings.Humidity = new SensorContainer());
                case "PROXIMITY": return settings.Proximity ?? (settings.Proximity = new SensorContainer());
                case "TEMPERATURE": return settings.Temperature ?? (settings.Temperature = new SensorContainer());
                case "AIRPRESSURE": return settings.AirPressure ?? (settings.AirPressure = new SensorContainer());
                case "LUMINANCE": return settings.Luminance ?? (settings.Luminance = new SensorContainer());
                default: return null;
            }
        }

        /// <summary>
        /// The value stored under key (WarningLow, WarningHigh, CriticalLow, CriticalHigh,
        /// Param0-3) for a sensor, as invariant-culture text; "0" when nothing is stored.
        /// </summary>
        public static string GetSensorValue(string key, string sensorName)
        {
            string value = null;
            lock (_settingsLock)
            {
                SensorContainer sensor = Sensor(Settings, sensorName);
                if (sensor != null)
                {
                    // Any key not listed here, or a sensor name with no group, leaves value null.
                    switch (key)
                    {
                        case "WarningLow": value = sensor.WarningLow; break;
                        case "WarningHigh": value = sensor.WarningHigh; break;
                        case "CriticalLow": value = sensor.CriticalLow; break;
                        case "CriticalHigh": value = sensor.CriticalHigh; break;
                        case "Param0": value = sensor.Param0; break;
                        case "Param1": value = sensor.Param1; break;
                        case "Param2": value = sensor.Param2; break;
                    }
                }
            }
            // Blank or whitespace text also becomes "0", so an unset value and a stored zero read
            // the same.
            return string.IsNullOrWhiteSpace(value) ? "0" : value;
        }

        public static void SetSensorValue(string key, object value, string sensorName)
        {
            // The value is converted before the lock is taken; null is stored as empty text, which
            // GetSensorValue reads back as "0".
            string text = ToText(value);
            Update(settings =>
            {
                SensorContainer sensor = Sensor(settings, sensorName);
                // An unknown sensor name or key changes nothing, but Update still rewrites the
                // file.
                if (sensor == null) return;
                switch (key)
                {
                    case "WarningLow": sensor.WarningLow = text; break;
                    case "WarningHigh": sensor.WarningHigh = text; break;
                    case "CriticalLow": sensor.CriticalLow = text; break;
                    case "CriticalHigh": sensor.CriticalHigh = text; break;
                    case "Param0": sensor.Param0 = text; break;
                    case "Param1": sensor.Param1 = text; break;
                    case "Param2": sensor.Param2 = text; break;
                }
            });
        }

        #endregion

        #region Settings

        /// <summary>
        /// The schema's COM port field (BtComm) holds the hub's serial port number.
        /// </summary>
        public static int SerialPortId { get { return ToInt(Settings.BtComm); } set { Update(s => s.BtComm = value); } }
        /// <summary>
        /// There is no setter here, so this value changes only by editing the settings file.
        /// </summary>
        public static bool AllowDifferentCOMPort { get { return ToBool(Settings.AllowDifferentCOMPort); } }
        public static string CurrentCulture { get { return Settings.CurrentCulture ?? ""; } set { Update(s => s.CurrentCulture = value); } }
        public static string SerialNumberStr { get { return Settings.SerialNumber ?? ""; } set { Update(s => s.SerialNumber = value); } }
        public static string MachineTypeStr { get { return Settings.MachineType ?? ""; } set { Update(s => s.MachineType = value); } }
        public static string LocationStr { get { return Settings.Location ?? ""; } set { Update(s => s.Location = value); } }
        public static string FirmwareVersion { get { return Settings.FirmwareVersion ?? ""; } set { Update(s => s.FirmwareVersion = value); } }
        public static string IdleOrRunningDetectLevel { get { return Settings.IdleOrRunningDetectLevel ?? ""; } }
        public static string IdleOrRunningDetectTimeout { get { return Settings.IdleOrRunningDetectTimeout ?? ""; } }
        /// <summary>
        /// The getter's ToInt accepts the stored value whether it holds a number or numeric text.
        /// </summary>
        public static int DataBaseFullDataPeriod { get { return ToInt(Settings.DataBaseFullDataPeriod); } set { Update(s => s.DataBaseFullDataPeriod = value); } }
        public static int DataBaseLimitedDataPeriod { get { return ToInt(Settings.DataBaseLimitedDataPeriod); } set { Update(s => s.DataBaseLimitedDataPeriod = value); } }
        public static bool DataCollectionLibraryLoggingEnable { get { return ToBool(Settings.DataCollectionLibraryLoggingEnabled); } }
        public static int DataCollectionLibraryLoggingLevel { get { return ToInt(Settings.DataCollectionLibraryLoggingLevel); } }
        public static bool ServiceLoggingEnable { get { return ToBool(Settings.ServiceLoggingEnabled); } set { Update(s => s.ServiceLoggingEnabled = value); } }
        public static bool MainAppLoggingEnable { get { return ToBool(Settings.MainAppLoggingEnabled); } set { Update(s => s.MainAppLoggingEnabled = value); } }
        public static int MainAppLoggingZones { get { return ToInt(Settings.MainAppLoggingZones); } set { Update(s => s.MainAppLoggingZones = value); } }
        public static bool PCDAutomationEnabled { get { return ToBool(Settings.PCDAutomationEnabled); } set { Update(s => s.PCDAutomationEnabled = value); } }
        public static bool MiniViewAutoPopupEnable { get { return ToBool(Settings.MiniViewAutoPopupEnable); } set { Update(s => s.MiniViewAutoPopupEnable = value); } }
        public static bool NotificationEnabled { get { return ToBool(Settings.NotifyEnabled); } set { Update(s => s.NotifyEnabled = value); } }
        public static string NotificationEmailAccount { get { return Settings.NotificationEmailAccount ?? ""; } set { Update(s => s.NotificationEmailAccount = value); } }
        public static string NotificationEmailAccountPassword { get { return Settings.NotificationEmailAccountPassword ?? ""; } set { Update(s => s.NotificationEmailAccountPassword = value); } }
        public static string NotificationEmailServer { get { return Settings.NotificationEmailServer ?? ""; } set { Update(s => s.NotificationEmailServer = value); } }
        public static decimal NotificationEmailSmtpPort
        {
            // The port is parsed as a decimal in the invariant culture; blank gives 0 and
            // non-numeric text throws FormatException.
            get { return string.IsNullOrWhiteSpace(Settings.NotificationEmailSmtpPort) ? 0 : decimal.Parse(Settings.NotificationEmailSmtpPort, CultureInfo.InvariantCulture); }
            // Unlike the other numeric setters, this one stores invariant text through ToText.
            set { Update(s => s.NotificationEmailSmtpPort = ToText(value)); }
        }
        public static string SettingsPassword { get { return Settings.SettingsPassword ?? ""; } set { Update(s => s.SettingsPassword = value); } }
        public static bool ZramInstalled { get { return ToBool(Settings.ZramInstalled); } set { Update(s => s.ZramInstalled = value); } }
        public static bool AirPressureInstalled { get { return ToBool(Settings.AirPressureInstalled); } set { Update(s => s.AirPressureInstalled = value); } }
        public static bool LuminanceInstalled { get { return ToBool(Settings.LuminanceInstalled); } set { Update(s => s.LuminanceInstalled = value); } }
        public static bool ProximityInstalled { get { return ToBool(Settings.ProximityInstalled); } set { Update(s => s.ProximityInstalled = value); } }

        #endregion

        #region Logging

        /// <summary>
        /// Writes to the zone's CS_Tools.Log, whose file is the service log. Only errors are written
        /// while service logging is off.
        /// </summary>
        public static void HEXAGON_LOG_MESSAGE(LoggingZones zone, string format, params object[] args)
        {
            try
            {
                // For the first non-error message, reading ServiceLoggingEnable loads the settings
                // and may copy shipped files.
                if (zone != LoggingZones.ZONE_ERROR && !ServiceLoggingEnable) return;

                Log log = Log.Zone((int)zone);
                // Locking the zone's Log object makes the check-and-init run once when several
                // threads log to the same zone at the same time.
                lock (log)
                {
                    // The log is re-initialised whenever it has no log file yet or points at
                    // another path, so every zone that logs writes to the same ServiceLog.txt.
                    if (!log.CreateLogFile || log.LogPath != ServiceLogFilePath)
                    {
                        log.Name = zone.ToString();
                        log.InitLogFile(ServiceLogFilePath, true, false, false);
                    }
                }
                // With no args the format is used as is, so braces in a plain message are not read
                // as placeholders.
                string message = (args == null || args.Length == 0) ? format : string.Format(format, args);
                log.Console(zone + ": " + message);
            }
            catch (Exception)
            {
                // Logging never stops the service.
            }
        }

        #endregion

        /// <summary>
        /// The COM port number of the attached hub controller, found among the serial ports by the
        /// hub's USB VID/PID; 0 when no hub is attached.
        /// </summary>
        public static int FindHubComPortNumber()
        {
            try
            {
                // WMI returns the Plug and Play devices of the serial ports class, each with a
                // PNPDeviceID and a display Name.
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE ClassGuid=\"" + PortsClassGuid + "\""))
                {
                    foreach (ManagementObject port in searcher.Get())
                    {
                        string deviceId = ToText(port["PNPDeviceID"]);
                        // The port number comes from the "(COMn)" part of the display name; for
                        // example, "USB Serial Device (COM7)" gives 7.
                        Match com = Regex.Match(ToText(port["Name"]), @"\(COM(\d+)\)");
                        // The first port whose device ID contains the hub's VID/PID and whose name
                        // carries a COM number is returned; later matches are ignored.
                        if (deviceId.ToUpperInvariant().Contains(HubVidPid) && com.Success)
                        {
                            return int.Parse(com.Groups[1].Value, CultureInfo.InvariantCulture);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A WMI failure is logged and then treated as if no hub were found.
                HEXAGON_LOG_MESSAGE(LoggingZones.ZONE_ERROR, "FindHubComPortNumber failed: {0}", ex.Message);
            }
            // 0 cannot be a real port, since COM ports are numbered from 1.
            return 0;
        }
    }
}
