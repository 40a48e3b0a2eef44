/*
 * Sets up the shared sensor-settings control for the crash (ACCEL_RAM) accelerometer. It uses the
 * same two high limits, 0.01 step and 0 to 10 range as the vibration control, but works on
 * accelerometer entry 1.
 */
namespace MachineMonitoringHub
{
    /// <summary>Crash sensor (first accelerometer) limits.</summary>
    public class SettingsZRamControl : SettingsSensorControl<AccelSensorSettingsManager>
    {
        public SettingsZRamControl() : base(Properties.Resources.DetailsTabCrash, new[]
        {
            new Limit { Label = Properties.Resources.StatusCriticalStr, Default = DataCollection.SettingsEnum.CRITICAL_HIGH, Get = s => s.Critical, Set = (s, v) => s.Critical = (float)v },
            new Limit { Label = Properties.Resources.StatusWarningStr, Default = DataCollection.SettingsEnum.WARNING_HIGH, Get = s => s.Warning, Set = (s, v) => s.Warning = (float)v }
        }) { }

        protected override DataCollection.SensorType Sensor { get { return DataCollection.SensorType.ACCEL_RAM; } }
        /// <summary>
        /// SensorID 1 selects this accelerometer's entry, and the desktop Tools.GetSensorValue maps
        /// ACCEL_RAM to the same index, so the two must change together.
        /// </summary>
        protected override AccelSensorSettingsManager AssignedSettings { get { return SettingsManager.Settings.AccelSensors[SensorID]; } }
        public override int SensorID { get { return 1; } }
        public override int DecimalPlaces { get { return 2; } }
        public override decimal Increment { get { return 0.01m; } }
        public override decimal Maximum { get { return 10; } }
        public override decimal Minimum { get { return 0; } }
    }
}
