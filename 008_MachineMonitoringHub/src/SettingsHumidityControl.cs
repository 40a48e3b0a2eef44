/*
 * Defines the relative humidity threshold page with four limits from critical high down to
 * critical low. Each limit reads its settings field directly and writes it back as a float. No
 * unit conversion is applied, so machine defaults keep the base class's unchanged FromDefault.
 */
namespace MachineMonitoringHub
{
    /// <summary>Relative humidity limits in percent.</summary>
    public class SettingsHumidityControl : SettingsSensorControl<HumiditySensorSettingsManager>
    {
        public SettingsHumidityControl() : base(Properties.Resources.DetailsTabHumidity, new[]
        {
            new Limit { Label = Properties.Resources.SettingsCriticalHighStr, Default = DataCollection.SettingsEnum.CRITICAL_HIGH, Get = s => s.HiCritical, Set = (s, v) => s.HiCritical = (float)v },
            new Limit { Label = Properties.Resources.SettingsWarningHighStr, Default = DataCollection.SettingsEnum.WARNING_HIGH, Get = s => s.HiWarning, Set = (s, v) => s.HiWarning = (float)v },
            new Limit { Label = Properties.Resources.SettingsWarningLowStr, Default = DataCollection.SettingsEnum.WARNING_LOW, Get = s => s.LowWarning, Set = (s, v) => s.LowWarning = (float)v },
            new Limit { Label = Properties.Resources.SettingsCriticalLowStr, Default = DataCollection.SettingsEnum.CRITICAL_LOW, Get = s => s.LowCritical, Set = (s, v) => s.LowCritical = (float)v }
        }) { }

        protected override DataCollection.SensorType Sensor { get { return DataCollection.SensorType.HUMIDITY; } }
        protected override HumiditySensorSettingsManager AssignedSettings { get { return SettingsManager.Settings.HumiditySensor(SensorID); } }
        /// <summary>
        /// ID 1 is the only key in the settings holder's humidity dictionary.
        /// </summary>
        public override int SensorID { get { return 1; } }
        /// <summary>
        /// One decimal place and a 0.1 step over 0 to 100, in percent.
        /// </summary>
        public override int DecimalPlaces { get { return 1; } }
        public override decimal Increment { get { return 0.1m; } }
        public override decimal Maximum { get { return 100; } }
        public override decimal Minimum { get { return 0; } }
    }
}
