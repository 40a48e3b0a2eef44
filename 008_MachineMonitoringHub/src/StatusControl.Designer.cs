using System;
using System.Drawing;

namespace MachineMonitoringHub
{
    partial class StatusControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public enum HealthStatus
        {
            HealthUnknown,
            IdleHealthy,
            IdleWarning,
            IdleCritical,
            RunningHealthy,
            RunningWarning,
            RunningCritical
        }
        private static int zram_mini_status =  0;
        private static int base_mini_status =  0;
        private static int temp_mini_status =  0;
        private static int humid_mini_status = 0;
        private static int pres_mini_status =  0;
        private static int lumin_mini_status = 0;

        private static int zram_mini_connection = 0;
        private static int base_mini_connection = 0;
        private static int temp_mini_connection = 0;
        private static int humid_mini_connection = 0;
        private static int pres_mini_connection = 0;
        private static int lumin_mini_connection = 0;

        private static DateTime zram_event_time = DateTime.MinValue;
        private static DateTime base_event_time = DateTime.MinValue;
        private static DateTime temp_event_time = DateTime.MinValue;
        private static DateTime humid_event_time = DateTime.MinValue;
        private static DateTime pres_event_time = DateTime.MinValue;
        private static DateTime lumin_event_time = DateTime.MinValue;
        
        public bool miniview_toggle =true;
        private bool this_is_the_miniview_status_control = false;
        private static DataCollection.StatusEnum zram_status_enum;
        private static DataCollection.StatusEnum base_status_enum;
        private static DataCollection.StatusEnum temp_status_enum;
        private static DataCollection.StatusEnum humid_status_enum;
        private static DataCollection.StatusEnum pres_status_enum;
        private static DataCollection.StatusEnum lumin_status_enum;
        private Image[] zram_status_image = { Properties.Resources.Crash_SensorStatus, Properties.Resources.Crash_SensorStatus_Warning, Properties.Resources.Crash_SensorStatus_Critical, Properties.Resources.Crash_SensorStatus_Disconnected };
        private Image[] base_status_image = { Properties.Resources.Vibrate_SensorStatus, Properties.Resources.Vibrate_SensorStatus_Warning, Properties.Resources.Vibrate_SensorStatus_Critical, Properties.Resources.Vibrate_SensorStatus_Disconnected };
        private Image[] temp_status_image = { Properties.Resources.Temperature_SensorStatus, Properties.Resources.Temperature_SensorStatus_Warning, Properties.Resources.Temperature_SensorStatus_Critical, Properties.Resources.Temperature_SensorStatus_Disconnected };
        private Image[] humid_status_image = { Properties.Resources.Humidity_SensorStatus, Properties.Resources.Humidity_SensorStatus_Warning, Properties.Resources.Humidity_SensorStatus_Critical, Properties.Resources.Humidity_SensorStatus_Disconnected };
        private Image[] pres_status_image = { Properties.Resources.AirPressure_SensorStatus, Properties.Resources.AirPressure_SensorStatus_Warning, Properties.Resources.AirPressure_SensorStatus_Critical, Properties.Resources.AirPressure_SensorStatus_Disconnected };
        private Image[] lumin_status_image = { Properties.Resources.Luminance_SensorStatus, Properties.Resources.Luminance_SensorStatus_Warning, Properties.Resources.Luminance_SensorStatus_Critical, Properties.Resources.Luminance_SensorStatus_Disconnected };

        // Statics
        const int fieldStartX = 235;
        const int fieldHeight = 50;
        const int fieldWidth = 240;
        static StringFormat formatStatus = new StringFormat();
        static Font fontStatus = new Font("Open Sans", 26);
        static Font fontPartNumStatus = new Font("Open Sans", 14);
        static Bitmap[] icons = { new Bitmap(Properties.Resources.Disconnected_icon), new Bitmap(Properties.Resources.StatusIdleIcon), new Bitmap(Properties.Resources.StatusWarningIcon), new Bitmap(Properties.Resources.StatusErrorIcon), new Bitmap(Properties.Resources.StatusRunIcon), new Bitmap(Properties.Resources.StatusWarningIcon), new Bitmap(Properties.Resources.StatusErrorIcon) };
        static string[] statusLables = { new String(Properties.Resources.StatusLostConnectionStr.ToCharArray()), new String(Properties.Resources.StatusIdleStr.ToCharArray()), new String(Properties.Resources.StatusWarningStr.ToCharArray()), new String(Properties.Resources.StatusCriticalStr.ToCharArray()), new String(Properties.Resources.StatusRunningStr.ToCharArray()), new String(Properties.Resources.StatusWarningStr.ToCharArray()), new String(Properties.Resources.StatusCriticalStr.ToCharArray()) };

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.humidButton = new CS_Common_Controls.CustomButton();
            this.tempButton = new CS_Common_Controls.CustomButton();
            this.vibeButton = new CS_Common_Controls.CustomButton();
            this.zramButton = new CS_Common_Controls.CustomButton();
            this.maxviewButton = new CS_Common_Controls.CustomButton();
            this.exitButton = new CS_Common_Controls.CustomButton();
            this.miniviewButton = new CS_Common_Controls.CustomButton();
            this.pressureButton = new CS_Common_Controls.CustomButton();
            this.luminButton = new CS_Common_Controls.CustomButton();
            this.SuspendLayout();
            // 
            // humidButton
            // 
            this.humidButton.BackColor = System.Drawing.Color.Transparent;
            this.humidButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.Humidity_SensorStatus;
            this.humidButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.humidButton.FlatAppearance.BorderSize = 0;
            this.humidButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.humidButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.humidButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.humidButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.humidButton.ForeColor = System.Drawing.Color.Transparent;
            this.humidButton.Location = new System.Drawing.Point(351, 193);
            this.humidButton.Name = "humidButton";
            this.humidButton.Selected = false;
            this.humidButton.Size = new System.Drawing.Size(40, 40);
            this.humidButton.TabIndex = 29;
            this.humidButton.UseVisualStyleBackColor = false;
            this.humidButton.Click += new System.EventHandler(this.humidButton_Click);
            // 
            // tempButton
            // 
            this.tempButton.BackColor = System.Drawing.Color.Transparent;
            this.tempButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.Temperature_SensorStatus;
            this.tempButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.tempButton.FlatAppearance.BorderSize = 0;
            this.tempButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.tempButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.tempButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.tempButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tempButton.ForeColor = System.Drawing.Color.Transparent;
            this.tempButton.Location = new System.Drawing.Point(305, 193);
            this.tempButton.Name = "tempButton";
            this.tempButton.Selected = false;
            this.tempButton.Size = new System.Drawing.Size(40, 40);
            this.tempButton.TabIndex = 28;
            this.tempButton.UseVisualStyleBackColor = false;
            this.tempButton.Click += new System.EventHandler(this.tempButton_Click);
            // 
            // vibeButton
            // 
            this.vibeButton.BackColor = System.Drawing.Color.Transparent;
            this.vibeButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.Vibrate_SensorStatus;
            this.vibeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.vibeButton.FlatAppearance.BorderSize = 0;
            this.vibeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.vibeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.vibeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vibeButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vibeButton.ForeColor = System.Drawing.Color.Transparent;
            this.vibeButton.Location = new System.Drawing.Point(259, 193);
            this.vibeButton.Name = "vibeButton";
            this.vibeButton.Selected = false;
            this.vibeButton.Size = new System.Drawing.Size(40, 40);
            this.vibeButton.TabIndex = 27;
            this.vibeButton.UseVisualStyleBackColor = false;
            this.vibeButton.Click += new System.EventHandler(this.vibeButton_Click);
            // 
            // zramButton
            // 
            this.zramButton.BackColor = System.Drawing.Color.Transparent;
            this.zramButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.Crash_SensorStatus;
            this.zramButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.zramButton.FlatAppearance.BorderSize = 0;
            this.zramButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.zramButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.zramButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.zramButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.zramButton.ForeColor = System.Drawing.Color.Transparent;
            this.zramButton.Location = new System.Drawing.Point(213, 193);
            this.zramButton.Name = "zramButton";
            this.zramButton.Selected = false;
            this.zramButton.Size = new System.Drawing.Size(40, 40);
            this.zramButton.TabIndex = 26;
            this.zramButton.UseVisualStyleBackColor = false;
            this.zramButton.Click += new System.EventHandler(this.zramButton_Click);
            // 
            // maxviewButton
            // 
            this.maxviewButton.BackColor = System.Drawing.Color.Transparent;
            this.maxviewButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.maxview;
            this.maxviewButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.maxviewButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.maxviewButton.FlatAppearance.BorderSize = 0;
            this.maxviewButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.maxviewButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.maxviewButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.maxviewButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.maxviewButton.ForeColor = System.Drawing.Color.Transparent;
            this.maxviewButton.Location = new System.Drawing.Point(452, 55);
            this.maxviewButton.Name = "maxviewButton";
            this.maxviewButton.Selected = false;
            this.maxviewButton.Size = new System.Drawing.Size(40, 40);
            this.maxviewButton.TabIndex = 25;
            this.maxviewButton.UseVisualStyleBackColor = false;
            this.maxviewButton.Click += new System.EventHandler(this.maxviewButton_Click);
            // 
            // exitButton
            // 
            this.exitButton.BackColor = System.Drawing.Color.Transparent;
            this.exitButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.close;
            this.exitButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.exitButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.exitButton.FlatAppearance.BorderSize = 0;
            this.exitButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.exitButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.exitButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.exitButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exitButton.ForeColor = System.Drawing.Color.Transparent;
            this.exitButton.Location = new System.Drawing.Point(392, 9);
            this.exitButton.Name = "exitButton";
            this.exitButton.Selected = false;
            this.exitButton.Size = new System.Drawing.Size(40, 40);
            this.exitButton.TabIndex = 24;
            this.exitButton.UseVisualStyleBackColor = false;
            this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
            // 
            // miniviewButton
            // 
            this.miniviewButton.BackColor = System.Drawing.Color.Transparent;
            this.miniviewButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.miniview;
            this.miniviewButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.miniviewButton.FlatAppearance.BorderSize = 0;
            this.miniviewButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.miniviewButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.miniviewButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.miniviewButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.miniviewButton.ForeColor = System.Drawing.Color.Transparent;
            this.miniviewButton.Location = new System.Drawing.Point(392, 101);
            this.miniviewButton.Name = "miniviewButton";
            this.miniviewButton.Selected = false;
            this.miniviewButton.Size = new System.Drawing.Size(40, 40);
            this.miniviewButton.TabIndex = 23;
            this.miniviewButton.UseVisualStyleBackColor = false;
            this.miniviewButton.Click += new System.EventHandler(this.miniviewButton_Click);
            // 
            // pressureButton
            // 
            this.pressureButton.BackColor = System.Drawing.Color.Transparent;
            this.pressureButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.AirPressure_SensorStatus;
            this.pressureButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pressureButton.FlatAppearance.BorderSize = 0;
            this.pressureButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.pressureButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.pressureButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pressureButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pressureButton.ForeColor = System.Drawing.Color.Transparent;
            this.pressureButton.Location = new System.Drawing.Point(397, 193);
            this.pressureButton.Name = "pressureButton";
            this.pressureButton.Selected = false;
            this.pressureButton.Size = new System.Drawing.Size(40, 40);
            this.pressureButton.TabIndex = 30;
            this.pressureButton.UseVisualStyleBackColor = false;
            this.pressureButton.Click += new System.EventHandler(this.pressureButton_Click);
            // 
            // luminButton
            // 
            this.luminButton.BackColor = System.Drawing.Color.Transparent;
            this.luminButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.Luminance_SensorStatus;
            this.luminButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.luminButton.FlatAppearance.BorderSize = 0;
            this.luminButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.luminButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.luminButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.luminButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.luminButton.ForeColor = System.Drawing.Color.Transparent;
            this.luminButton.Location = new System.Drawing.Point(443, 193);
            this.luminButton.Name = "luminButton";
            this.luminButton.Selected = false;
            this.luminButton.Size = new System.Drawing.Size(40, 40);
            this.luminButton.TabIndex = 31;
            this.luminButton.UseVisualStyleBackColor = false;
            this.luminButton.Click += new System.EventHandler(this.luminButton_Click);
            // 
            // StatusControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.Controls.Add(this.luminButton);
            this.Controls.Add(this.pressureButton);
            this.Controls.Add(this.humidButton);
            this.Controls.Add(this.tempButton);
            this.Controls.Add(this.vibeButton);
            this.Controls.Add(this.zramButton);
            this.Controls.Add(this.maxviewButton);
            this.Controls.Add(this.exitButton);
            this.Controls.Add(this.miniviewButton);
            this.DoubleBuffered = true;
            this.Name = "StatusControl";
            this.Size = new System.Drawing.Size(508, 242);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.StatusControl_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.StatusControl_MouseClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StatusControl_MouseDown);
            this.ResumeLayout(false);

        }
        #endregion

        private Brush detailsBrush;
        private CS_Common_Controls.CustomButton miniviewButton;
        private CS_Common_Controls.CustomButton exitButton;
        private CS_Common_Controls.CustomButton maxviewButton;
        private CS_Common_Controls.CustomButton zramButton;
        private CS_Common_Controls.CustomButton vibeButton;
        private CS_Common_Controls.CustomButton tempButton;
        private CS_Common_Controls.CustomButton humidButton;
        private CS_Common_Controls.CustomButton pressureButton;
        private CS_Common_Controls.CustomButton luminButton;
    }
}
