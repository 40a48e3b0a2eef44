/*
 * Names the Pulse hub's three Edge Client groups and their streams, and both registers and looks
 * them up for a given client id. CreateStreams creates the PULSE_DATA, PULSE_SETTINGS and
 * PULSE_CONFIGURATION groups, then adds each stream to its group with a fixed data type, logging
 * and returning false at the first failure. The static accessors take the same client id and pass
 * it, with the matching group and stream constant, to the shared ECManager. Because creation and
 * lookup read the same constants, each accessor resolves to exactly the pair of names its stream
 * was registered under. The class keeps no state beyond these constants.
 */
using CS_Tools;

namespace CS_PulseEC_Interface
{
    /// <summary>
    /// All members are static, so callers use the class without creating an instance and nothing is
    /// held per client here.
    /// </summary>
    public class HubStreams
    {
        // IMPORTANT: The GroupNames and Stream names below must match the group and stream names in Pulse

        #region Streams

        #region PULSE_CONFIGURATION Stream Names

        private const string GroupNameConfiguration = "PULSE_CONFIGURATION";

        /// <summary>
        /// The only stream in PULSE_CONFIGURATION. CreateStreams registers it with type
        /// SensorConfiguration, and ConfigSensorConfiguration fetches it.
        /// </summary>
        private const string StreamStrConfigSensorConfiguration = "sensor_configuration";

        #endregion

        #region PULSE_SETTINGS Stream Names

        /// <summary>
        /// Group for ten streams: six per-sensor settings streams plus the system, advanced,
        /// zero_sensors and reboot_hub streams.
        /// </summary>
        private const string GroupNameSettings = "PULSE_SETTINGS";

        private const string StreamStrSettingsTempSensor1 = "sensor_settings_temp_sensor_1";

        private const string StreamStrSettingsHumiditySensor1 = "sensor_settings_humidity_sensor_1";

        private const string StreamStrSettingsPressureSensor1 = "sensor_settings_pressure_sensor_1";

        private const string StreamStrSettingsLightSensor1 = "sensor_settings_light_sensor_1";

        /// <summary>
        /// The two accelerometer settings streams differ only in name. CreateStreams gives both the
        /// AccelSensorSettings type.
        /// </summary>
        private const string StreamStrSettingsAccelSensor1 = "sensor_settings_accel_sensor_1";

        private const string StreamStrSettingsAccelSensor2 = "sensor_settings_accel_sensor_2";

        private const string StreamStrSettingsSystem = "system_settings";

        private const string StreamStrSettingsAdvanced = "advanced_settings";

        /// <summary>
        /// Registered last in CreateStreams, after reboot_hub, with type ZeroSensors.
        /// </summary>
        private const string StreamStrSettingsZeroSensors = "zero_sensors";

        private const string StreamStrSettingsRebootHub = "reboot_hub";

        #endregion

        #region PULSE_DATA Stream Names

        /// <summary>
        /// Despite its generic name, this constant holds the PULSE_DATA group. The data accessors
        /// and the first CreateGroup call both use it.
        /// </summary>
        private const string GroupName = "PULSE_DATA";

        private const string StreamStrSensorTemp1 = "temp_sensor_1";
        
        private const string StreamStrSensorHumidity1 = "humidity_sensor_1";

        private const string StreamStrSensorPressure1 = "pressure_sensor_1";

        private const string StreamStrSensorLight1 = "light_sensor_1";
        
        /// <summary>
        /// Both accelerometer data streams are registered with the same GData type and are told
        /// apart only by name.
        /// </summary>
        private const string StreamStrSensorAccel1 = "accel_sensor_1";

        private const string StreamStrSensorAccel2 = "accel_sensor_2";

        /// <summary>
        /// The name here is plural, 'pulse_events'. The PCDMIS group uses 'pulse_event' for its own
        /// PulseEvent-typed stream, so the two name different streams in different groups.
        /// </summary>
        private const string StreamStrEvent = "pulse_events";

        private const string StreamStrSystemStatus = "system_status";

        /// <summary>
        /// CreateStreams registers this stream with type GenericBool.
        /// </summary>
        private const string StreamStrHubConnectedStatus = "hub_connected_status";

        #endregion

        #endregion

        #region PULSE_DATA Streams

        /// <summary>
        /// Fetches through ECManager by client id, group and stream name. Every accessor below
        /// repeats this pattern, so renaming a constant changes creation in CreateStreams and
        /// lookup here together.
        /// </summary>
        public static EdgeClientStream TemperatureSensor1(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupName, StreamStrSensorTemp1);
        }

        public static EdgeClientStream HumiditySensor1(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupName, StreamStrSensorHumidity1);
        }

        public static EdgeClientStream PressureSensor1(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupName, StreamStrSensorPressure1);
        }

        public static EdgeClientStream LightSensor1(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupName, StreamStrSensorLight1);
        }

        public static EdgeClientStream AccelSensor1(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupName, StreamStrSensorAccel1);
        }

        public static EdgeClientStream AccelSensor2(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupName, StreamStrSensorAccel2);
        }

        /// <summary>
        /// Returns PULSE_DATA/pulse_events for the hub. PcdmisStreams has a method of the same name
        /// that reads a different group and stream.
        /// </summary>
        public static EdgeClientStream PulseEvent(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupName, StreamStrEvent);
        }

        public static EdgeClientStream SystemStatus(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupName, StreamStrSystemStatus);
        }

        /// <summary>
        /// Hands back the GenericBool stream as an EdgeClientStream; no conversion of its value
        /// happens here.
        /// </summary>
        public static EdgeClientStream HubConnectedStatus(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupName, StreamStrHubConnectedStatus);
        }

        #endregion

        #region PULSE_SETTINGS Streams

        /// <summary>
        /// Settings accessors all use PULSE_SETTINGS. Each maps one-to-one to a stream added in the
        /// PULSE_SETTINGS part of CreateStreams.
        /// </summary>
        public static EdgeClientStream SettingsTempSensor1(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupNameSettings, StreamStrSettingsTempSensor1);
        }

        public static EdgeClientStream SettingsHumiditySensor1(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupNameSettings, StreamStrSettingsHumiditySensor1);
        }

        public static EdgeClientStream SettingsLightSensor1(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupNameSettings, StreamStrSettingsLightSensor1);
        }

        public static EdgeClientStream SettingsPressureSensor1(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupNameSettings, StreamStrSettingsPressureSensor1);
        }

        public static EdgeClientStream SettingsAccelSensor1(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupNameSettings, StreamStrSettingsAccelSensor1);
        }

        public static EdgeClientStream SettingsAccelSensor2(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupNameSettings, StreamStrSettingsAccelSensor2);
        }

        public static EdgeClientStream SettingsSystem(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupNameSettings, StreamStrSettingsSystem);
        }

        public static EdgeClientStream SettingsAdvanced(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupNameSettings, StreamStrSettingsAdvanced);
        }

        /// <summary>
        /// Returns the zero_sensors stream, which CreateStreams registers with type ZeroSensors.
        /// </summary>
        public static EdgeClientStream SettingZeroSensors(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupNameSettings, StreamStrSettingsZeroSensors);
        }

        /// <summary>
        /// Returns the reboot_hub stream, which CreateStreams registers with type RebootHub.
        /// </summary>
        public static EdgeClientStream SettingRebootHub(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupNameSettings, StreamStrSettingsRebootHub);
        }

        #endregion

        #region PULSE_CONFIGURATION Streams

        /// <summary>
        /// Only accessor for PULSE_CONFIGURATION; it reads the group named by
        /// GroupNameConfiguration.
        /// </summary>
        public static EdgeClientStream ConfigSensorConfiguration(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupNameConfiguration, StreamStrConfigSensorConfiguration);
        }

        #endregion
        
        /// <summary>
        /// Returns true only when all three groups and all twenty streams are added (one
        /// configuration, nine data, ten settings). The first failing step logs to the ECConfig
        /// zone and returns false at once. Groups and streams added before that point are not
        /// removed.
        /// </summary>
        public static bool CreateStreams(string clientId)
        {
            #region PULSE_DATA

            // Groups are created before any stream because each AddStream below is called on the
            // object GetGroup returns for its group.
            if (!ECSingletons.ECManager.CreateGroup(clientId, GroupName))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Group PULSE_DATA!");
                return false;
            }

            #endregion

            #region PULSE_SETTINGS

            // If this fails, PULSE_DATA has already been created for the client and stays that
            // way.
            if (!ECSingletons.ECManager.CreateGroup(clientId, GroupNameSettings))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Group PULSE_SETTINGS!");
                return false;
            }

            #endregion

            #region PULSE_CONFIGURATION

            // The configuration group is created last of the three, although its stream is the
            // first one added below.
            if (!ECSingletons.ECManager.CreateGroup(clientId, GroupNameConfiguration))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Group PULSE_CONFIGURATION!");
                return false;
            }

            #endregion

            #region Configuration Streams

            // Sensor Configuration

            var streamName = StreamStrConfigSensorConfiguration;
            // streamName and streamType are reassigned for every stream that follows, so the
            // shared error message names whichever stream failed.
            var streamType = TypeCollectionEnum.SensorConfiguration;

            // Every Hub stream passes the same trailing arguments 0, false, false after its type.
            // Only the name, type and group vary.
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupNameConfiguration).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }
            #endregion

            #region PULSE_DATA Streams

            // Temperature Sensor 1
            streamName = StreamStrSensorTemp1;
            // Temperature readings use TData. Each data type below pairs with one sensor kind,
            // except the two accelerometers.
            streamType = TypeCollectionEnum.TData;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupName).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            // Humidity Sensor 1
          
            streamName = StreamStrSensorHumidity1;
            streamType = TypeCollectionEnum.HData;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupName).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }


            // Light Sensor 1
            streamName = StreamStrSensorLight1;
            // Light is added before pressure here, the reverse of the constant and accessor order.
            // If light fails, pressure is never attempted.
            streamType = TypeCollectionEnum.LData;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupName).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            // Pressure Sensor 1
            streamName = StreamStrSensorPressure1;
            streamType = TypeCollectionEnum.PData;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupName).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }


            // Accel Sensor 1
            streamName = StreamStrSensorAccel1;
            // Accel 1 and Accel 2 share GData. A failure on Accel 1 leaves Accel 2 unregistered.
            streamType = TypeCollectionEnum.GData;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupName).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            // Accel Sensor 2
            streamName = StreamStrSensorAccel2;
            streamType = TypeCollectionEnum.GData;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupName).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }
            
            // Event
            streamName = StreamStrEvent;
            // The hub event stream uses the PulseEvent type, the same type the PCDMIS pulse_event
            // stream uses.
            streamType = TypeCollectionEnum.PulseEvent;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupName).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            // Hub Connected Status
            streamName = StreamStrHubConnectedStatus;
            // Hub connected status is added before system status, the reverse of their constant
            // order.
            streamType = TypeCollectionEnum.GenericBool;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupName).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            // System Staus
            streamName = StreamStrSystemStatus;
            // System status is the last PULSE_DATA stream and uses UData.
            streamType = TypeCollectionEnum.UData;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupName).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            #endregion

            #region PULSE_SETTINGS

            // Settings for sensor temp sensor 1
            streamName = StreamStrSettingsTempSensor1;
            // Settings streams go into PULSE_SETTINGS through GroupNameSettings, not GroupName.
            streamType = TypeCollectionEnum.TempSensorSettings;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupNameSettings).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            // Settings for sensor humidity sensor 1
            streamName = StreamStrSettingsHumiditySensor1;
            streamType = TypeCollectionEnum.HumiditySensorSettings;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupNameSettings).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            // Settings for light sensor 1
            streamName = StreamStrSettingsLightSensor1;
            streamType = TypeCollectionEnum.LightSensorSettings;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupNameSettings).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            // Settings for pressure sensor 1
            streamName = StreamStrSettingsPressureSensor1;
            streamType = TypeCollectionEnum.PressureSensorSettings;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupNameSettings).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            // Settings for accel sensor 1
            streamName = StreamStrSettingsAccelSensor1;
            // Both accelerometer settings streams take AccelSensorSettings, so their types match
            // and only their names differ.
            streamType = TypeCollectionEnum.AccelSensorSettings;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupNameSettings).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            // Settings for accel sensor 2
            streamName = StreamStrSettingsAccelSensor2;
            streamType = TypeCollectionEnum.AccelSensorSettings;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupNameSettings).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            // Settings for System
            streamName = StreamStrSettingsSystem;
            // System and advanced settings each have their own type, SystemSettings and
            // AdvancedSettings.
            streamType = TypeCollectionEnum.SystemSettings;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupNameSettings).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            // Settings for Advanced
            streamName = StreamStrSettingsAdvanced;
            streamType = TypeCollectionEnum.AdvancedSettings;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupNameSettings).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            // Settings for RebootHub
            streamName = StreamStrSettingsRebootHub;
            // Reboot hub is added before zero sensors. If reboot_hub fails, zero_sensors is never
            // added for this client.
            streamType = TypeCollectionEnum.RebootHub;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupNameSettings).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            // Settings for ZeroSensors
            streamName = StreamStrSettingsZeroSensors;
            streamType = TypeCollectionEnum.ZeroSensors;
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupNameSettings).AddStream(streamName, streamType, 0, false, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            #endregion


            // Reached only when every CreateGroup and AddStream call above has returned true.
            return true;
        }


    }
}
