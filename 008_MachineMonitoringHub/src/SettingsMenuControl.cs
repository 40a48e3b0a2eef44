using System.Windows.Forms;

namespace MachineMonitoringHub
{
    /// <summary>
    /// Holds the sensor thresholds page and the system page, so that a change of machine type
    /// on the system page resets the defaults of both.
    /// </summary>
    public class SettingsMenuControl : UserControl
    {
        private static SettingsMenuControl _instance;

        public SettingsControl SensorSettings { get; private set; }
        public HiddenSettingsPanel SystemSettings { get; private set; }

        public SettingsMenuControl()
        {
            _instance = this;
            SensorSettings = new SettingsControl();
            SystemSettings = new HiddenSettingsPanel();
            Controls.Add(SensorSettings);
            Controls.Add(SystemSettings);
        }

        public static void SetAllDefaults()
        {
            if (_instance == null) return;
            _instance.SensorSettings?.SetDefaults();
            _instance.SystemSettings?.SetDefaults();
        }
    }
}
