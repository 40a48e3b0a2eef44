/*
 * Defines the air pressure threshold page with four limits, critical high down to critical low.
 * Each limit is read from and written to the pressure sensor's settings in PSI. Values are
 * converted to the user's chosen unit for the spinners and back on the way in. Machine defaults
 * pass through FromDefault into the shown unit, so the Set delegates turn them back into PSI like
 * any typed value.
 */
using CS_Tools;

namespace MachineMonitoringHub
{
    /// <summary>Air pressure limits, kept in PSI and shown in the user's pressure unit.</summary>
    public class SettingsAirPressureControl : SettingsSensorControl<PressureSensorSettingsManager>
    {
        /// <summary>
        /// Read on every conversion, so a change of the user's unit applies at the next read or
        /// write of a spinner.
        /// </summary>
        private static CommonTools.AirPressureUnitsEnum Units { get { return SettingsManager.Settings.User.AirPressureUnits; } }
        private static double Show(float psi) { return CommonTools.convertToAirPressureUnits(psi, Units); }
        /// <summary>
        /// The inverse of Show, narrowed to float for the settings fields.
        /// </summary>
        private static float Store(double value) { return (float)CommonTools.convertFromAirPressureUnits(value, Units); }

        public SettingsAirPressureControl() : base(Properties.Resources.DetailsTabAirPressure, new[]
        {
            new Limit { Label = Properties.Resources.SettingsCriticalHighStr, Default = DataCollection.SettingsEnum.CRITICAL_HIGH, Get = s => Show(s.HiCritical), Set = (s, v) => s.HiCritical = Store(v) },
            new Limit { Label = Properties.Resources.SettingsWarningHighStr, Default = DataCollection.SettingsEnum.WARNING_HIGH, Get = s => Show(s.HiWarning), Set = (s, v) => s.HiWarning = Store(v) },
            new Limit { Label = Properties.Resources.SettingsWarningLowStr, Default = DataCollection.SettingsEnum.WARNING_LOW, Get = s => Show(s.LowWarning), Set = (s, v) => s.LowWarning = Store(v) },
            new Limit { Label = Properties.Resources.SettingsCriticalLowStr, Default = DataCollection.SettingsEnum.CRITICAL_LOW, Get = s => Show(s.LowCritical), Set = (s, v) => s.LowCritical = Store(v) }
        }) { }

        protected override DataCollection.SensorType Sensor { get { return DataCollection.SensorType.AIRPRESSURE; } }
        protected override PressureSensorSettingsManager AssignedSettings { get { return SettingsManager.Settings.PressureSensor(SensorID); } }
        /// <summary>
        /// Defaults come in PSI. Converting them here lets each Set delegate convert them back, so
        /// a default is stored in PSI again.
        /// </summary>
        protected override double FromDefault(double psi) { return CommonTools.convertToAirPressureUnits(psi, Units); }
        public override int SensorID { get { return 1; } }
        /// <summary>
        /// Three decimals and a 0.001 step apply whatever unit is chosen. The 0 to 1000 range is in
        /// the shown unit too.
        /// </summary>
        public override int DecimalPlaces { get { return 3; } }
        public override decimal Increment { get { return 0.001m; } }
        public override decimal Maximum { get { return 1000; } }
        public override decimal Minimum { get { return 0; } }
    }
}
