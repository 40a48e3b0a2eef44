/*
 * Sets up the shared sensor-settings control for the temperature sensor. It has four limits, from
 * critical high down to critical low, and each is tied by getter and setter lambdas to a field of
 * temperature sensor 1's settings. Values are edited in tenths of a degree from -40 to 100.
 * Resetting to defaults also reloads the 1 h and 24 h swing values from the data collection's
 * PARAMS0 and PARAMS1 defaults.
 */
namespace MachineMonitoringHub
{
    /// <summary>Temperature limits in degrees Celsius; the defaults also reset the 1 h and 24 h swing limits.</summary>
    public class SettingsTempControl : SettingsSensorControl<TemperatureSettingsManager>
    {
        /// <summary>
        /// Each Limit pairs a label, the data-collection default key and get/set lambdas; Set
        /// narrows the edited decimal to float, so a value such as 21.3 is stored with float
        /// precision.
        /// </summary>
        public SettingsTempControl() : base(Properties.Resources.DetailsTabTemperature, new[]
        {
            new Limit { Label = Properties.Resources.SettingsCriticalHighStr, Default = DataCollection.SettingsEnum.CRITICAL_HIGH, Get = s => s.HiCritical, Set = (s, v) => s.HiCritical = (float)v },
            new Limit { Label = Properties.Resources.SettingsWarningHighStr, Default = DataCollection.SettingsEnum.WARNING_HIGH, Get = s => s.HiWarning, Set = (s, v) => s.HiWarning = (float)v },
            new Limit { Label = Properties.Resources.SettingsWarningLowStr, Default = DataCollection.SettingsEnum.WARNING_LOW, Get = s => s.LowWarning, Set = (s, v) => s.LowWarning = (float)v },
            new Limit { Label = Properties.Resources.SettingsCriticalLowStr, Default = DataCollection.SettingsEnum.CRITICAL_LOW, Get = s => s.LowCritical, Set = (s, v) => s.LowCritical = (float)v }
        }) { }

        protected override DataCollection.SensorType Sensor { get { return DataCollection.SensorType.TEMPERATURE; } }
        /// <summary>
        /// The settings are looked up through SensorID, so changing that ID also changes which
        /// temperature settings this control edits.
        /// </summary>
        protected override TemperatureSettingsManager AssignedSettings { get { return SettingsManager.Settings.TemperatureSensor(SensorID); } }
        public override int SensorID { get { return 1; } }
        public override int DecimalPlaces { get { return 1; } }
        public override decimal Increment { get { return 0.1m; } }
        public override decimal Maximum { get { return 100; } }
        public override decimal Minimum { get { return -40; } }

        protected override void doSetDefaults()
        {
            // The swing values are not among the Limit entries, so they are reset here after the
            // base class's own reset.
            base.doSetDefaults();
            DataCollection collection = DataManager.getDataCollection(Sensor);
            // getDefaultValue's result is cast to float; PARAMS0 feeds the 1 h swing and PARAMS1
            // the 24 h swing.
            Settings.OneHrSwing = (float)collection.getDefaultValue(DataCollection.SettingsEnum.PARAMS0);
            Settings.TwentyFourHrSwing = (float)collection.getDefaultValue(DataCollection.SettingsEnum.PARAMS1);
        }
    }
}
