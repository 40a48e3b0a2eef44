/*
 * Builds a sensor's threshold page from an array of Limit descriptors. The constructor lays out a
 * caption and a spinner for each limit. The base class's hooks then link the spinners, bind the
 * sensor's settings manager, and copy values between spinners and settings through each limit's
 * Get and Set. Subclasses supply the limits, the manager, the sensor type and the spinner range.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CS_Tools;
using CS_Common_Controls;

namespace MachineMonitoringHub
{
    /// <summary>
    /// A sensor's threshold page on the sensor settings panel: one spinner per limit, stacked
    /// from the highest limit down and linked so that each stays above the one below, bound to
    /// the sensor's settings manager. The six Settings*Control pages supply the manager and
    /// the limits.
    /// </summary>
    public abstract class SettingsSensorControl<TSettings> : SettingsBaseUserControl<TSettings>
        where TSettings : class, INotifyPropertyChanged
    {
        /// <summary>
        /// One threshold: its caption, which machine default restores it, and delegates that read
        /// and write it on the settings object in the spinner's unit. The constructor fills in
        /// Control.
        /// </summary>
        protected class Limit
        {
            public string Label;
            public DataCollection.SettingsEnum Default;
            public Func<TSettings, double> Get;
            public Action<TSettings, double> Set;
            public CustomNumericUpDown Control;
        }

        private readonly Limit[] _limits;

        protected SettingsSensorControl(string title, Limit[] limits)
        {
            _limits = limits;
            BackColor = Color.FromArgb(27, 61, 68);
            Size = new Size(145, 391);
            Controls.Add(new Label { Text = title, ForeColor = Color.White, Font = new Font("Open Sans", 12F), Location = new Point(3, 4), AutoSize = true });
            // Rows start 45 pixels down and are 60 apart, each spinner 20 below its label. With
            // four limits the spinners sit at y 65, 125, 185 and 245.
            int y = 45;
            foreach (Limit limit in _limits)
            {
                Controls.Add(new Label { Text = limit.Label, ForeColor = Color.White, Font = new Font("Open Sans", 8.25F), Location = new Point(14, y), AutoSize = true });
                limit.Control = new CustomNumericUpDown { Location = new Point(17, y + 20), Size = new Size(90, 25), BackColor = Color.FromArgb(32, 81, 92) };
                Controls.Add(limit.Control);
                y += 60;
            }
            // Called once every spinner exists.
            FinalizeConstructor();
        }

        protected abstract DataCollection.SensorType Sensor { get; }

        /// <summary>Turns a machine default into the unit the spinners show.</summary>
        protected virtual double FromDefault(double value) { return value; }
        protected abstract TSettings AssignedSettings { get; }

        public override decimal DefaultValue { get { return 0; } }
        /// <summary>
        /// One Increment, passed twice to each link call; for humidity that is 0.1.
        /// </summary>
        public override decimal Boundry { get { return Increment; } }

        protected override void doInitializeControls()
        {
            foreach (Limit limit in _limits)
            {
                // A spinner the link set refuses is only logged under its label, and the page
                // still builds.
                if (!_LinkedNumericControls.Add(limit.Control, Boundry, Boundry, DefaultValue, Maximum, Minimum, Increment, DecimalPlaces))
                {
                    Log.Global.DevErr(limit.Label);
                }
            }
        }

        protected override bool doAssignSettings()
        {
            try
            {
                // AssignedSettings throws if the sensor ID is missing from the holder's
                // dictionary. The error is then logged and false returned.
                Settings = AssignedSettings;
                Settings.PropertyChanged += Settings_PropertyChanged;
                return true;
            }
            catch (Exception exc)
            {
                Log.Global.StdDevErr(exc, "Failed because: ");
                return false;
            }
        }

        protected override void doControlsToSettings()
        {
            foreach (Limit limit in _limits)
            {
                // Each spinner's decimal becomes a double, and Set converts it and stores it.
                limit.Set(Settings, (double)limit.Control.Value);
            }
        }

        protected override void doSettingsToControls()
        {
            foreach (Limit limit in _limits)
            {
                CommonControlTools.SetNumericUpDown(ref limit.Control, Convert.ToDecimal(limit.Get(Settings)));
            }
        }

        protected override void doSetDefaults()
        {
            DataCollection collection = DataManager.getDataCollection(Sensor);
            foreach (Limit limit in _limits)
            {
                // Defaults are written into the settings object, not the spinners. Each value from
                // getDefaultValue goes through FromDefault before Set.
                limit.Set(Settings, FromDefault(collection.getDefaultValue(limit.Default)));
            }
        }
    }
}
