using System.Collections.Generic;

namespace MachineMonitoringHub
{
    /// <summary>
    /// Holds one manager per settings area of the hub (system, sensor configuration, advanced,
    /// one per sensor) and the user's local settings. Initialize reads them all once the service
    /// is found; each manager then writes its changes back on its own flush thread.
    /// </summary>
    public class SettingsManager
    {
        public static SettingsManager Settings { get; } = new SettingsManager();

        public delegate void ConfigurationChangedDelegate();
        public event ConfigurationChangedDelegate ConfigurationChanged;

        public bool Initialized { get; private set; }

        public SystemSettingsManager System { get; } = new SystemSettingsManager();
        public SensorConfigurationManager SensorConfiguration { get; } = new SensorConfigurationManager();
        public AdvancedSettingsManager Advanced { get; } = new AdvancedSettingsManager();
        public PulseUserSettingsManager User { get; } = new PulseUserSettingsManager();

        public Dictionary<int, AccelSensorSettingsManager> AccelSensors { get; } = new Dictionary<int, AccelSensorSettingsManager>
        {
            { 1, new AccelSensorSettingsManager { SensorId = 1 } },
            { 2, new AccelSensorSettingsManager { SensorId = 2 } }
        };
        public Dictionary<int, TemperatureSettingsManager> TemperatureSensors { get; } = new Dictionary<int, TemperatureSettingsManager> { { 1, new TemperatureSettingsManager { SensorId = 1 } } };
        public Dictionary<int, HumiditySensorSettingsManager> HumiditySensors { get; } = new Dictionary<int, HumiditySensorSettingsManager> { { 1, new HumiditySensorSettingsManager { SensorId = 1 } } };
        public Dictionary<int, PressureSensorSettingsManager> PressureSensors { get; } = new Dictionary<int, PressureSensorSettingsManager> { { 1, new PressureSensorSettingsManager { SensorId = 1 } } };
        public Dictionary<int, LightSensorSettingsManager> LightSensors { get; } = new Dictionary<int, LightSensorSettingsManager> { { 1, new LightSensorSettingsManager { SensorId = 1 } } };

        public TemperatureSettingsManager TemperatureSensor(int id) { return TemperatureSensors[id]; }
        public HumiditySensorSettingsManager HumiditySensor(int id) { return HumiditySensors[id]; }
        public PressureSensorSettingsManager PressureSensor(int id) { return PressureSensors[id]; }
        public LightSensorSettingsManager LightSensor(int id) { return LightSensors[id]; }

        private IEnumerable<CS_Tools.DataCacheHandler> All()
        {
            yield return System;
            yield return SensorConfiguration;
            yield return Advanced;
            yield return User;
            foreach (var m in AccelSensors.Values) yield return m;
            foreach (var m in TemperatureSensors.Values) yield return m;
            foreach (var m in HumiditySensors.Values) yield return m;
            foreach (var m in PressureSensors.Values) yield return m;
            foreach (var m in LightSensors.Values) yield return m;
        }

        /// <summary>Reads every area from the service (the user settings from their file).</summary>
        public void Initialize()
        {
            foreach (var manager in All())
            {
                manager.Initialize();
            }
            Initialized = true;
            ConfigurationChanged?.Invoke();
        }

        /// <summary>Flushes pending changes and stops the managers' flush threads, so the program can end.</summary>
        public void Dispose()
        {
            foreach (var manager in All())
            {
                manager.Dispose();
            }
        }
    }
}
