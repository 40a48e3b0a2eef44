namespace MachineMonitoringHub
{
    partial class DashboardView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DashboardView));
            this.historyControl1 = new HistoryControl();
            this.AirPressureControl = new DashBoardControl();
            this.LuminanceControl = new DashBoardControl();
            this.dateControl1 = new DateControl();
            this.statusControl1 = new StatusControl();
            this.HumidityControl = new DashBoardControl();
            this.temperatureControl = new DashBoardControl();
            this.vibrationControl = new DashBoardControl();
            this.zramControl = new DashBoardControl();
            this.SuspendLayout();
            // 
            // historyControl1
            // 
            this.historyControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(47)))), ((int)(((byte)(53)))));
            this.historyControl1.Location = new System.Drawing.Point(518, 0);
            this.historyControl1.Name = "historyControl1";
            this.historyControl1.Size = new System.Drawing.Size(335, 278);
            this.historyControl1.TabIndex = 8;
            // 
            // AirPressureControl
            // 
            this.AirPressureControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.AirPressureControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.AirPressureControl.CollectionType = DataCollection.SensorType.AIRPRESSURE;
            this.AirPressureControl.Location = new System.Drawing.Point(686, 294);
            this.AirPressureControl.Name = "AirPressureControl";
            this.AirPressureControl.Size = new System.Drawing.Size(162, 172);
            this.AirPressureControl.TabIndex = 7;
            this.AirPressureControl.Value = "null";
            this.AirPressureControl.Click += new System.EventHandler(this.AirPressureControl_Click);
            // 
            // LuminanceControl
            // 
            this.LuminanceControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.LuminanceControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.LuminanceControl.CollectionType = DataCollection.SensorType.LUMINANCE;
            this.LuminanceControl.Location = new System.Drawing.Point(691, 294);
            this.LuminanceControl.Name = "LuminanceControl";
            this.LuminanceControl.Size = new System.Drawing.Size(162, 172);
            this.LuminanceControl.TabIndex = 8;
            this.LuminanceControl.Value = "null";
            this.LuminanceControl.Click += new System.EventHandler(this.LuminanceControl_Click);
            // 
            // dateControl1
            // 
            this.dateControl1.BackColor = System.Drawing.Color.Transparent;
            this.dateControl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("dateControl1.BackgroundImage")));
            this.dateControl1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dateControl1.Location = new System.Drawing.Point(1127, 441);
            this.dateControl1.Name = "dateControl1";
            this.dateControl1.Size = new System.Drawing.Size(48, 42);
            this.dateControl1.TabIndex = 6;
            this.dateControl1.Visible = false;
            // 
            // statusControl1
            // 
            this.statusControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.statusControl1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.statusControl1.Location = new System.Drawing.Point(0, 0);
            this.statusControl1.Name = "statusControl1";
            this.statusControl1.Size = new System.Drawing.Size(508, 278);
            this.statusControl1.TabIndex = 4;
            // 
            // HumidityControl
            // 
            this.HumidityControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.HumidityControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.HumidityControl.CollectionType = DataCollection.SensorType.HUMIDITY;
            this.HumidityControl.Location = new System.Drawing.Point(518, 294);
            this.HumidityControl.Name = "HumidityControl";
            this.HumidityControl.Size = new System.Drawing.Size(162, 172);
            this.HumidityControl.TabIndex = 3;
            this.HumidityControl.Value = "null";
            this.HumidityControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HumidityControl_MouseClick);
            // 
            // temperatureControl
            // 
            this.temperatureControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.temperatureControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.temperatureControl.CollectionType = DataCollection.SensorType.TEMPERATURE;
            this.temperatureControl.Location = new System.Drawing.Point(346, 294);
            this.temperatureControl.Name = "temperatureControl";
            this.temperatureControl.Size = new System.Drawing.Size(162, 172);
            this.temperatureControl.TabIndex = 2;
            this.temperatureControl.Value = "null";
            this.temperatureControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.temperatureControl_MouseClick);
            // 
            // vibrationControl
            // 
            this.vibrationControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.vibrationControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.vibrationControl.CollectionType = DataCollection.SensorType.ACCEL_BASE;
            this.vibrationControl.Location = new System.Drawing.Point(172, 294);
            this.vibrationControl.Name = "vibrationControl";
            this.vibrationControl.Size = new System.Drawing.Size(162, 172);
            this.vibrationControl.TabIndex = 1;
            this.vibrationControl.Value = "null";
            this.vibrationControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.vibrationControl_MouseClick);
            // 
            // zramControl
            // 
            this.zramControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.zramControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.zramControl.CollectionType = DataCollection.SensorType.ACCEL_RAM;
            this.zramControl.Location = new System.Drawing.Point(0, 294);
            this.zramControl.Name = "zramControl";
            this.zramControl.Size = new System.Drawing.Size(162, 172);
            this.zramControl.TabIndex = 0;
            this.zramControl.Value = "null";
            this.zramControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.zramControl_MouseClick);
            // 
            // DashboardView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(47)))), ((int)(((byte)(53)))));
            this.Controls.Add(this.historyControl1);
            this.Controls.Add(this.AirPressureControl);
            this.Controls.Add(this.LuminanceControl);
            this.Controls.Add(this.dateControl1);
            this.Controls.Add(this.statusControl1);
            this.Controls.Add(this.HumidityControl);
            this.Controls.Add(this.temperatureControl);
            this.Controls.Add(this.vibrationControl);
            this.Controls.Add(this.zramControl);
            this.DoubleBuffered = true;
            this.Name = "DashboardView";
            this.Size = new System.Drawing.Size(859, 484);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DashboardView_Paint);
            this.ResumeLayout(false);

        }

        #endregion

        public DashBoardControl zramControl;
        public DashBoardControl vibrationControl;
        public DashBoardControl temperatureControl;
        public DashBoardControl HumidityControl;
        public StatusControl statusControl1;
        public DateControl dateControl1;
        public DashBoardControl AirPressureControl;
        public DashBoardControl LuminanceControl;
        public HistoryControl historyControl1;
    }
}
