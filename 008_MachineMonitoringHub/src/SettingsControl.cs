/*
 * Hosts six sensor settings panels and a defaults button. On every paint it shows or hides the
 * crash-stop, air-pressure and luminance panels according to the installed-sensor flags in
 * SettingsManager.Settings.System. It then lines the visible panels up left to right and resizes
 * the control to fit them. The button resets every panel by calling each panel's SetDefaults.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace MachineMonitoringHub
{
    public class SettingsControl : UserControl
    {
        public SettingsHumidityControl settingsHumidityControl1;
        public SettingsTempControl settingsTempControl1;
        public SettingsVibrationControl settingsVibrationControl1;
        public SettingsZRamControl settingsZRamControl1;
        private CS_Common_Controls.CustomButton defaultsButton;
        private MachineMonitoringHub.SettingsLuminanceControl settingsLuminanceControl1;
        private MachineMonitoringHub.SettingsAirPressureControl settingsAirPressureControl1;
        private System.ComponentModel.IContainer components = null;

        public SettingsControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent so that the resource string replaces the designer
            // text.
            defaultsButton.Text = Properties.Resources.SettingsDefaultButtonStr;
        }

        private void defaultsButton_Click(object sender, EventArgs e)
        {
            SetDefaults();
        }

        /// <summary>
        /// Calls SetDefaults on all six panels, including any that are currently hidden.
        /// </summary>
        public void SetDefaults()
        {
            settingsLuminanceControl1.SetDefaults();
            settingsAirPressureControl1.SetDefaults();
            settingsHumidityControl1.SetDefaults();
            settingsTempControl1.SetDefaults();
            settingsVibrationControl1.SetDefaults();
            settingsZRamControl1.SetDefaults();
        }

        /// <summary>
        /// Overwrites the panel positions set in InitializeComponent on every paint. With every
        /// panel 145 wide and all sensors installed: crash stop sits at x=3, vibration at 151,
        /// temperature at 299, humidity at 447, air pressure at 595 and luminance at 743. The final
        /// x_pos is 888, the control width becomes 891 and the button goes to x=714.
        /// </summary>
        private void SettingsControl_Paint(object sender, PaintEventArgs e)
        {
            int x_pos = 3;
            int y_pos = 3;
            int edge_padding = 3;
            // Every step uses the temperature panel's width, so all panels are assumed to share
            // that width.
            int element_width_pad = settingsTempControl1.Width + edge_padding;
            //Crash Stop
            if (SettingsManager.Settings.System.CrashSensorInstalled)
            {
                settingsZRamControl1.Visible = true;
                settingsZRamControl1.Location = new Point(x_pos, y_pos);
                x_pos += element_width_pad ;
            }
            else
            {
                settingsZRamControl1.Visible = false;
            }
            //Vibration
            settingsVibrationControl1.Visible = true;
            settingsVibrationControl1.Location = new Point(x_pos, y_pos);
            x_pos += element_width_pad;

            //Temperature
            settingsTempControl1.Visible = true;
            settingsTempControl1.Location = new Point(x_pos, y_pos);
            x_pos += element_width_pad;

            //Humidity
            settingsHumidityControl1.Visible = true;
            settingsHumidityControl1.Location = new Point(x_pos, y_pos);
            // Humidity advances by width only, and each optional panel after it adds its own
            // padding first. With both optional panels hidden, x_pos stays 592 with no trailing
            // gap, giving a width of 595.
            x_pos += settingsTempControl1.Width;
 
            //Air Pressure
            if (SettingsManager.Settings.System.AirPressureSensorInstalled)
            {
                x_pos += edge_padding;
                settingsAirPressureControl1.Visible = true;
                settingsAirPressureControl1.Location = new Point(x_pos, y_pos);
                x_pos += settingsTempControl1.Width;
            }
            else
            {
                settingsAirPressureControl1.Visible = false;
            }
            
            //Luminance
            if (SettingsManager.Settings.System.LuminanceSensorInstalled)
            {
                x_pos += edge_padding;
                settingsLuminanceControl1.Visible = true;
                settingsLuminanceControl1.Location = new Point(x_pos, y_pos);
                x_pos += settingsTempControl1.Width;
            }
            else
            {
                settingsLuminanceControl1.Visible = false;
            }


            //Adjust Width
            Width = x_pos + 3;
            //Set Default Button
            defaultsButton.Location = new Point(x_pos - defaultsButton.Width - 10, 400);
        }

        /// <summary>
        /// These empty Load handlers are wired in InitializeComponent; removing one means removing
        /// its subscription there too.
        /// </summary>
        private void settingsAirPressureControl1_Load(object sender, EventArgs e)
        {
        }

        private void settingsZRamControl1_Load(object sender, EventArgs e)
        {
        }

        private void settingsVibrationControl1_Load(object sender, EventArgs e)
        {
        }

        private void SettingsControl_Load(object sender, EventArgs e)
        {

        }

        private void settingsHumidityControl1_Load(object sender, EventArgs e)
        {
        }

        private void settingsLuminanceControl1_Load(object sender, EventArgs e)
        {
        }

        private void settingsTempControl1_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup. The locations set here are replaced by the Paint handler, and the
        /// button text is replaced by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.defaultsButton = new CS_Common_Controls.CustomButton();
            this.settingsAirPressureControl1 = new MachineMonitoringHub.SettingsAirPressureControl();
            this.settingsLuminanceControl1 = new MachineMonitoringHub.SettingsLuminanceControl();
            this.settingsHumidityControl1 = new MachineMonitoringHub.SettingsHumidityControl();
            this.settingsTempControl1 = new MachineMonitoringHub.SettingsTempControl();
            this.settingsVibrationControl1 = new MachineMonitoringHub.SettingsVibrationControl();
            this.settingsZRamControl1 = new MachineMonitoringHub.SettingsZRamControl();
            this.SuspendLayout();
            // 
            // defaultsButton
            // 
            this.defaultsButton.BackColor = System.Drawing.Color.Transparent;
            this.defaultsButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.defaultsButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.defaultsButton.FlatAppearance.BorderSize = 2;
            this.defaultsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.defaultsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.defaultsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.defaultsButton.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.defaultsButton.ForeColor = System.Drawing.Color.White;
            this.defaultsButton.Location = new System.Drawing.Point(748, 399);
            this.defaultsButton.Name = "defaultsButton";
            this.defaultsButton.Selected = false;
            this.defaultsButton.Size = new System.Drawing.Size(164, 56);
            this.defaultsButton.TabIndex = 55;
            this.defaultsButton.Text = "Set Default Settings";
            this.defaultsButton.UseVisualStyleBackColor = false;
            this.defaultsButton.Click += new System.EventHandler(this.defaultsButton_Click);
            // 
            // settingsAirPressureControl1
            // 
            this.settingsAirPressureControl1.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.settingsAirPressureControl1.Location = new System.Drawing.Point(620, 3);
            this.settingsAirPressureControl1.Name = "settingsAirPressureControl1";
            this.settingsAirPressureControl1.Size = new System.Drawing.Size(145, 391);
            this.settingsAirPressureControl1.TabIndex = 57;
            this.settingsAirPressureControl1.Load += new System.EventHandler(this.settingsAirPressureControl1_Load);
            // 
            // settingsLuminanceControl1
            // 
            this.settingsLuminanceControl1.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.settingsLuminanceControl1.Location = new System.Drawing.Point(774, 3);
            this.settingsLuminanceControl1.Name = "settingsLuminanceControl1";
            this.settingsLuminanceControl1.Size = new System.Drawing.Size(145, 391);
            this.settingsLuminanceControl1.TabIndex = 56;
            this.settingsLuminanceControl1.Load += new System.EventHandler(this.settingsLuminanceControl1_Load);
            // 
            // settingsHumidityControl1
            // 
            this.settingsHumidityControl1.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.settingsHumidityControl1.Location = new System.Drawing.Point(466, 3);
            this.settingsHumidityControl1.Name = "settingsHumidityControl1";
            this.settingsHumidityControl1.Size = new System.Drawing.Size(145, 391);
            this.settingsHumidityControl1.TabIndex = 37;
            this.settingsHumidityControl1.Load += new System.EventHandler(this.settingsHumidityControl1_Load);
            // 
            // settingsTempControl1
            // 
            this.settingsTempControl1.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.settingsTempControl1.Location = new System.Drawing.Point(312, 3);
            this.settingsTempControl1.Name = "settingsTempControl1";
            this.settingsTempControl1.Size = new System.Drawing.Size(145, 391);
            this.settingsTempControl1.TabIndex = 36;
            this.settingsTempControl1.Load += new System.EventHandler(this.settingsTempControl1_Load);
            // 
            // settingsVibrationControl1
            // 
            this.settingsVibrationControl1.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.settingsVibrationControl1.Location = new System.Drawing.Point(158, 3);
            this.settingsVibrationControl1.Name = "settingsVibrationControl1";
            this.settingsVibrationControl1.Size = new System.Drawing.Size(145, 391);
            this.settingsVibrationControl1.TabIndex = 35;
            this.settingsVibrationControl1.Load += new System.EventHandler(this.settingsVibrationControl1_Load);
            // 
            // settingsZRamControl1
            // 
            this.settingsZRamControl1.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.settingsZRamControl1.Location = new System.Drawing.Point(4, 3);
            this.settingsZRamControl1.Name = "settingsZRamControl1";
            this.settingsZRamControl1.Size = new System.Drawing.Size(145, 391);
            this.settingsZRamControl1.TabIndex = 34;
            this.settingsZRamControl1.Load += new System.EventHandler(this.settingsZRamControl1_Load);
            // 
            // SettingsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(18, 46, 52);
            this.Controls.Add(this.settingsAirPressureControl1);
            this.Controls.Add(this.settingsLuminanceControl1);
            this.Controls.Add(this.defaultsButton);
            this.Controls.Add(this.settingsHumidityControl1);
            this.Controls.Add(this.settingsTempControl1);
            this.Controls.Add(this.settingsVibrationControl1);
            this.Controls.Add(this.settingsZRamControl1);
            this.DoubleBuffered = true;
            this.Name = "SettingsControl";
            this.Size = new System.Drawing.Size(929, 486);
            this.Load += new System.EventHandler(this.SettingsControl_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SettingsControl_Paint);
            this.ResumeLayout(false);
        }

    }
}
