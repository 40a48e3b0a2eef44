using System;
using System.Drawing;
using System.Windows.Forms;
using CS_Tools;

namespace MachineMonitoringHub
{
    /// <summary>
    /// The desktop program's shared state and helpers: zone logging, the streaming window, values
    /// read from the measuring program, the status colours and the sensor thresholds.
    /// </summary>
    public static class Tools
    {
        /// <summary>Same names and bits as LogManager.PulseZones.</summary>
        public enum LoggingZones
        {
            ZONE_ERROR = LogManager.PulseZones.ZONE_ERROR,
            ZONE_GENERAL_INFO = LogManager.PulseZones.ZONE_GENERAL_INFO,
            ZONE_DATA_COLLECTION_WRAPPER = LogManager.PulseZones.ZONE_DATA_COLLECTION_WRAPPER,
            ZONE_STATUS_INFO = LogManager.PulseZones.ZONE_STATUS_INFO,
            ZONE_DASHBOARDVIEW_INFO = LogManager.PulseZones.ZONE_DASHBOARDVIEW_INFO,
            ZONE_DATA_COLLECTION_INFO = LogManager.PulseZones.ZONE_DATA_COLLECTION_INFO,
            ZONE_ALERTS_INFO = LogManager.PulseZones.ZONE_ALERTS_INFO
        }

        /// <summary>Writes a formatted debug line to the zone's log; errors go to its error output.</summary>
        public static void HEXAGON_LOG_MESSAGE(LoggingZones zone, string format, params object[] args)
        {
            string message = args.Length == 0 ? format : string.Format(format, args);
            if (zone == LoggingZones.ZONE_ERROR)
                Log.Zone((int)zone).Error(message);
            else
                Log.Zone((int)zone).Debug(message);
        }

        public static void GARROLOR_LOG_MESSAGE(LoggingZones zone, string format, params object[] args)
        {
            HEXAGON_LOG_MESSAGE(zone, format, args);
        }

        public static ConfigApplication ConfigAppGui = new ConfigApplication();

        /// <summary>Width of the graphs' time window in seconds; live view shows 5 minutes.</summary>
        public static int StreamingSeconds { get; set; } = 300;

        public static int EdgeClientInitTimeout = 10000;
        public static int HistoryReadCompleteTimeout = 12000;

        /// <summary>
        /// Address of the hub for the firmware upload; environment variable PULSE_HUB_ADDRESS
        /// overrides the hub's own address.
        /// </summary>
        public static string HubAddress = Environment.GetEnvironmentVariable("PULSE_HUB_ADDRESS") ?? "192.168.7.2";

        public static string PulseServiceClientId { get; set; } = "";
        public static string PcdmisPartName { get; set; } = "";
        public static string PcdmisSerialNumber { get; set; } = "";
        public static bool SystemInitializing { get; set; } = true;

        public static Color StatusGreen = Color.FromArgb(74, 160, 81);
        public static Color StatusYellow = Color.FromArgb(239, 197, 69);
        public static Color StatusRed = Color.FromArgb(219, 40, 48);

        public static SystemHealth SystemHealthStatus = new SystemHealth();

        /// <summary>
        /// Returns a threshold (WarningLow, WarningHigh, CriticalLow or CriticalHigh) of a sensor
        /// named as DataCollection.SensorType from its settings manager. The accelerometers have
        /// only high limits; any other key or sensor throws.
        /// </summary>
        public static double GetSensorValue(string key, string sensorName)
        {
            var sensor = (DataCollection.SensorType)Enum.Parse(typeof(DataCollection.SensorType), sensorName);
            var settings = SettingsManager.Settings;
            if (sensor == DataCollection.SensorType.ACCEL_RAM || sensor == DataCollection.SensorType.ACCEL_BASE)
            {
                var accel = settings.AccelSensors[sensor == DataCollection.SensorType.ACCEL_RAM ? 1 : 2];
                if (key == "WarningHigh") return accel.Warning;
                if (key == "CriticalHigh") return accel.Critical;
            }
            else if (sensor == DataCollection.SensorType.TEMPERATURE)
            {
                var temp = settings.TemperatureSensor(1);
                switch (key)
                {
                    case "WarningLow": return temp.LowWarning;
                    case "WarningHigh": return temp.HiWarning;
                    case "CriticalLow": return temp.LowCritical;
                    case "CriticalHigh": return temp.HiCritical;
                }
            }
            else
            {
                CommonThresholdSettingsManager common =
                    sensor == DataCollection.SensorType.HUMIDITY ? settings.HumiditySensor(1) :
                    sensor == DataCollection.SensorType.AIRPRESSURE ? (CommonThresholdSettingsManager)settings.PressureSensor(1) :
                    sensor == DataCollection.SensorType.LUMINANCE ? settings.LightSensor(1) : null;
                if (common != null)
                {
                    switch (key)
                    {
                        case "WarningLow": return common.LowWarning;
                        case "WarningHigh": return common.HiWarning;
                        case "CriticalLow": return common.LowCritical;
                        case "CriticalHigh": return common.HiCritical;
                    }
                }
            }
            throw new ArgumentException("No " + key + " setting for " + sensorName);
        }

        /// <summary>Ends the program after a change that takes effect only on restart.</summary>
        public static void CloseApplication()
        {
            Application.Exit();
        }
    }
}
