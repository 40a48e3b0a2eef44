namespace MachineMonitoringHub
{
    partial class DetailsView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.UserControl[] hubPanels;
        private DetailsControl[] detailsButtons;
        private CS_Common_Controls.CustomButton currentButton;
        private CS_Common_Controls.CustomButton scale1m;
        private CS_Common_Controls.CustomButton scale1h;
        private CS_Common_Controls.CustomButton scale12h;
        private CS_Common_Controls.CustomButton scale1d;
        private CS_Common_Controls.CustomButton scaleWeek;
        public DetailsControl detailsAirpressureControl;
        public DetailsControl detailsLuminanceControl;
        public DetailsControl detailsZRamControl;
        public DetailsControl detailsVibrationControl;
        public DetailsControl detailsTemperatureControl;
        public DetailsControl detailsHumidityControl;
        public HistoryGraphZed sensorGraph1;
        private CS_Common_Controls.CustomButton graph_left_Button;
        private CS_Common_Controls.CustomButton graph_right_Button;
        private CS_Common_Controls.CustomButton nowButton;
        public OverlayHelpBox overlayGraphMenuHelpBox;
        private CS_Common_Controls.CustomButton customButton1;
        private System.Windows.Forms.Label currentGraphLabel;

        public void RefreshDetails()
        {
            sensorGraph1.RefreshGraph();

            this.Refresh();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailsView));
            this.nowButton = new CS_Common_Controls.CustomButton();
            this.graph_right_Button = new CS_Common_Controls.CustomButton();
            this.graph_left_Button = new CS_Common_Controls.CustomButton();
            this.scaleWeek = new CS_Common_Controls.CustomButton();
            this.scale1d = new CS_Common_Controls.CustomButton();
            this.scale12h = new CS_Common_Controls.CustomButton();
            this.scale1h = new CS_Common_Controls.CustomButton();
            this.scale1m = new CS_Common_Controls.CustomButton();
            this.sensorGraph1 = new MachineMonitoringHub.HistoryGraphZed();
            this.detailsHumidityControl = new MachineMonitoringHub.DetailsControl();
            this.detailsTemperatureControl = new MachineMonitoringHub.DetailsControl();
            this.detailsVibrationControl = new MachineMonitoringHub.DetailsControl();
            this.detailsZRamControl = new MachineMonitoringHub.DetailsControl();
            this.detailsAirpressureControl = new MachineMonitoringHub.DetailsControl();
            this.detailsLuminanceControl = new MachineMonitoringHub.DetailsControl();
            this.overlayGraphMenuHelpBox = new MachineMonitoringHub.OverlayHelpBox();
            this.customButton1 = new CS_Common_Controls.CustomButton();
            this.currentGraphLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // nowButton
            // 
            this.nowButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(46)))), ((int)(((byte)(53)))));
            this.nowButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.Now_Box;
            this.nowButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.nowButton.Enabled = false;
            this.nowButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(151)))), ((int)(((byte)(187)))));
            this.nowButton.FlatAppearance.BorderSize = 0;
            this.nowButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.nowButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.nowButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.nowButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nowButton.ForeColor = System.Drawing.Color.White;
            this.nowButton.Location = new System.Drawing.Point(1088, 136);
            this.nowButton.Name = "nowButton";
            this.nowButton.Selected = false;
            this.nowButton.Size = new System.Drawing.Size(89, 33);
            this.nowButton.TabIndex = 34;
            this.nowButton.Text = "Now";
            this.nowButton.UseVisualStyleBackColor = false;
            this.nowButton.Click += new System.EventHandler(this.nowButton_Click);
            // 
            // graph_right_Button
            // 
            this.graph_right_Button.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(46)))), ((int)(((byte)(53)))));
            this.graph_right_Button.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.Now_Box;
            this.graph_right_Button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.graph_right_Button.Enabled = false;
            this.graph_right_Button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(151)))), ((int)(((byte)(187)))));
            this.graph_right_Button.FlatAppearance.BorderSize = 0;
            this.graph_right_Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.graph_right_Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.graph_right_Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.graph_right_Button.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.graph_right_Button.ForeColor = System.Drawing.Color.White;
            this.graph_right_Button.Image = global::MachineMonitoringHub.Properties.Resources.Right_Now_Arrow;
            this.graph_right_Button.Location = new System.Drawing.Point(1183, 136);
            this.graph_right_Button.Name = "graph_right_Button";
            this.graph_right_Button.Selected = false;
            this.graph_right_Button.Size = new System.Drawing.Size(28, 33);
            this.graph_right_Button.TabIndex = 31;
            this.graph_right_Button.UseVisualStyleBackColor = false;
            this.graph_right_Button.Click += new System.EventHandler(this.graph_right_Button_Click);
            // 
            // graph_left_Button
            // 
            this.graph_left_Button.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(46)))), ((int)(((byte)(53)))));
            this.graph_left_Button.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.Now_Box;
            this.graph_left_Button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.graph_left_Button.Enabled = false;
            this.graph_left_Button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(151)))), ((int)(((byte)(187)))));
            this.graph_left_Button.FlatAppearance.BorderSize = 0;
            this.graph_left_Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.graph_left_Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.graph_left_Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.graph_left_Button.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.graph_left_Button.ForeColor = System.Drawing.Color.White;
            this.graph_left_Button.Image = global::MachineMonitoringHub.Properties.Resources.Left_Now_Arrow;
            this.graph_left_Button.Location = new System.Drawing.Point(1054, 136);
            this.graph_left_Button.Name = "graph_left_Button";
            this.graph_left_Button.Selected = false;
            this.graph_left_Button.Size = new System.Drawing.Size(28, 33);
            this.graph_left_Button.TabIndex = 30;
            this.graph_left_Button.UseVisualStyleBackColor = false;
            this.graph_left_Button.Click += new System.EventHandler(this.graph_left_Button_Click);
            // 
            // scaleWeek
            // 
            this.scaleWeek.BackColor = System.Drawing.Color.Transparent;
            this.scaleWeek.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("scaleWeek.BackgroundImage")));
            this.scaleWeek.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.scaleWeek.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(151)))), ((int)(((byte)(187)))));
            this.scaleWeek.FlatAppearance.BorderSize = 0;
            this.scaleWeek.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.scaleWeek.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.scaleWeek.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.scaleWeek.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scaleWeek.ForeColor = System.Drawing.Color.White;
            this.scaleWeek.Location = new System.Drawing.Point(648, 136);
            this.scaleWeek.Name = "scaleWeek";
            this.scaleWeek.Selected = false;
            this.scaleWeek.Size = new System.Drawing.Size(90, 33);
            this.scaleWeek.TabIndex = 12;
            this.scaleWeek.Text = "Week";
            this.scaleWeek.UseVisualStyleBackColor = false;
            this.scaleWeek.Click += new System.EventHandler(this.scaleWeek_Click);
            // 
            // scale1d
            // 
            this.scale1d.BackColor = System.Drawing.Color.Transparent;
            this.scale1d.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("scale1d.BackgroundImage")));
            this.scale1d.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.scale1d.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(151)))), ((int)(((byte)(187)))));
            this.scale1d.FlatAppearance.BorderSize = 0;
            this.scale1d.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.scale1d.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.scale1d.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.scale1d.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scale1d.ForeColor = System.Drawing.Color.White;
            this.scale1d.Location = new System.Drawing.Point(547, 136);
            this.scale1d.Name = "scale1d";
            this.scale1d.Selected = false;
            this.scale1d.Size = new System.Drawing.Size(90, 33);
            this.scale1d.TabIndex = 11;
            this.scale1d.Text = "Day";
            this.scale1d.UseVisualStyleBackColor = false;
            this.scale1d.Click += new System.EventHandler(this.scale1d_Click);
            // 
            // scale12h
            // 
            this.scale12h.BackColor = System.Drawing.Color.Transparent;
            this.scale12h.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("scale12h.BackgroundImage")));
            this.scale12h.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.scale12h.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(151)))), ((int)(((byte)(187)))));
            this.scale12h.FlatAppearance.BorderSize = 0;
            this.scale12h.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.scale12h.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.scale12h.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.scale12h.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scale12h.ForeColor = System.Drawing.Color.White;
            this.scale12h.Location = new System.Drawing.Point(446, 136);
            this.scale12h.Name = "scale12h";
            this.scale12h.Selected = false;
            this.scale12h.Size = new System.Drawing.Size(90, 33);
            this.scale12h.TabIndex = 10;
            this.scale12h.Text = "12 Hour";
            this.scale12h.UseVisualStyleBackColor = false;
            this.scale12h.Click += new System.EventHandler(this.scale12h_Click);
            // 
            // scale1h
            // 
            this.scale1h.BackColor = System.Drawing.Color.Transparent;
            this.scale1h.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("scale1h.BackgroundImage")));
            this.scale1h.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.scale1h.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(151)))), ((int)(((byte)(187)))));
            this.scale1h.FlatAppearance.BorderSize = 0;
            this.scale1h.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.scale1h.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.scale1h.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.scale1h.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scale1h.ForeColor = System.Drawing.Color.White;
            this.scale1h.Location = new System.Drawing.Point(345, 136);
            this.scale1h.Name = "scale1h";
            this.scale1h.Selected = false;
            this.scale1h.Size = new System.Drawing.Size(90, 33);
            this.scale1h.TabIndex = 8;
            this.scale1h.Text = "Hour";
            this.scale1h.UseVisualStyleBackColor = false;
            this.scale1h.Click += new System.EventHandler(this.scale1h_Click);
            // 
            // scale1m
            // 
            this.scale1m.BackColor = System.Drawing.Color.Transparent;
            this.scale1m.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.Now_Selected_Box;
            this.scale1m.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.scale1m.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(151)))), ((int)(((byte)(187)))));
            this.scale1m.FlatAppearance.BorderSize = 0;
            this.scale1m.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.scale1m.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.scale1m.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.scale1m.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scale1m.ForeColor = System.Drawing.Color.White;
            this.scale1m.Location = new System.Drawing.Point(244, 136);
            this.scale1m.Name = "scale1m";
            this.scale1m.Selected = false;
            this.scale1m.Size = new System.Drawing.Size(90, 33);
            this.scale1m.TabIndex = 5;
            this.scale1m.Text = "Live";
            this.scale1m.UseVisualStyleBackColor = false;
            this.scale1m.Click += new System.EventHandler(this.scale1m_Click);
            // 
            // sensorGraph1
            // 
            this.sensorGraph1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(46)))), ((int)(((byte)(53)))));
            this.sensorGraph1.CollectionType = DataCollection.SensorType.ACCEL_RAM;
            this.sensorGraph1.DisplayUnits = MachineMonitoringHub.HistoryGraphZed.UnitType.VELOCITY;
            this.sensorGraph1.Location = new System.Drawing.Point(221, 62);
            this.sensorGraph1.Name = "sensorGraph1";
            this.sensorGraph1.Size = new System.Drawing.Size(1031, 487);
            this.sensorGraph1.TabIndex = 28;
            this.sensorGraph1.Title = "Title";
            // 
            // detailsHumidityControl
            // 
            this.detailsHumidityControl.Active = false;
            this.detailsHumidityControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.detailsHumidityControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.detailsHumidityControl.CollectionType = DataCollection.SensorType.HUMIDITY;
            this.detailsHumidityControl.Location = new System.Drawing.Point(28, 332);
            this.detailsHumidityControl.Name = "detailsHumidityControl";
            this.detailsHumidityControl.Size = new System.Drawing.Size(178, 57);
            this.detailsHumidityControl.TabIndex = 18;
            this.detailsHumidityControl.Title = "Humidity";
            this.detailsHumidityControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.detailsHumidityControl_MouseClick);
            // 
            // detailsTemperatureControl
            // 
            this.detailsTemperatureControl.Active = false;
            this.detailsTemperatureControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.detailsTemperatureControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.detailsTemperatureControl.CollectionType = DataCollection.SensorType.TEMPERATURE;
            this.detailsTemperatureControl.Location = new System.Drawing.Point(28, 268);
            this.detailsTemperatureControl.Name = "detailsTemperatureControl";
            this.detailsTemperatureControl.Size = new System.Drawing.Size(178, 57);
            this.detailsTemperatureControl.TabIndex = 17;
            this.detailsTemperatureControl.Title = "Temp";
            this.detailsTemperatureControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.detailsTemperatureControl_MouseClick);
            // 
            // detailsVibrationControl
            // 
            this.detailsVibrationControl.Active = false;
            this.detailsVibrationControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.detailsVibrationControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.detailsVibrationControl.CollectionType = DataCollection.SensorType.ACCEL_BASE;
            this.detailsVibrationControl.Location = new System.Drawing.Point(28, 204);
            this.detailsVibrationControl.Name = "detailsVibrationControl";
            this.detailsVibrationControl.Size = new System.Drawing.Size(178, 57);
            this.detailsVibrationControl.TabIndex = 16;
            this.detailsVibrationControl.Title = "Vibration";
            this.detailsVibrationControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.detailsVibrationControl_MouseClick);
            // 
            // detailsZRamControl
            // 
            this.detailsZRamControl.Active = false;
            this.detailsZRamControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.detailsZRamControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.detailsZRamControl.CollectionType = DataCollection.SensorType.ACCEL_RAM;
            this.detailsZRamControl.Location = new System.Drawing.Point(28, 140);
            this.detailsZRamControl.Name = "detailsZRamControl";
            this.detailsZRamControl.Size = new System.Drawing.Size(178, 57);
            this.detailsZRamControl.TabIndex = 15;
            this.detailsZRamControl.Title = "Crash";
            this.detailsZRamControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.detailsZRamControl_MouseClick);
            // 
            // detailsAirpressureControl
            // 
            this.detailsAirpressureControl.Active = false;
            this.detailsAirpressureControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.detailsAirpressureControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.detailsAirpressureControl.CollectionType = DataCollection.SensorType.AIRPRESSURE;
            this.detailsAirpressureControl.Location = new System.Drawing.Point(28, 455);
            this.detailsAirpressureControl.Name = "detailsAirpressureControl";
            this.detailsAirpressureControl.Size = new System.Drawing.Size(178, 57);
            this.detailsAirpressureControl.TabIndex = 14;
            this.detailsAirpressureControl.Title = "Pressure";
            this.detailsAirpressureControl.Click += new System.EventHandler(this.detailsAirpressureControl_Click);
            // 
            // detailsLuminanceControl
            // 
            this.detailsLuminanceControl.Active = false;
            this.detailsLuminanceControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.detailsLuminanceControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.detailsLuminanceControl.CollectionType = DataCollection.SensorType.LUMINANCE;
            this.detailsLuminanceControl.Location = new System.Drawing.Point(28, 395);
            this.detailsLuminanceControl.Name = "detailsLuminanceControl";
            this.detailsLuminanceControl.Size = new System.Drawing.Size(178, 57);
            this.detailsLuminanceControl.TabIndex = 14;
            this.detailsLuminanceControl.Title = "Luminance";
            this.detailsLuminanceControl.Visible = false;
            this.detailsLuminanceControl.Click += new System.EventHandler(this.detailsLuminanceControl_Click);
            // 
            // overlayGraphMenuHelpBox
            // 
            this.overlayGraphMenuHelpBox.BackColor = System.Drawing.Color.Transparent;
            this.overlayGraphMenuHelpBox.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.Graph_menu_help_box;
            this.overlayGraphMenuHelpBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.overlayGraphMenuHelpBox.Enabled = false;
            this.overlayGraphMenuHelpBox.ForeColor = System.Drawing.Color.Transparent;
            this.overlayGraphMenuHelpBox.Location = new System.Drawing.Point(15, 128);
            this.overlayGraphMenuHelpBox.Name = "overlayGraphMenuHelpBox";
            this.overlayGraphMenuHelpBox.Size = new System.Drawing.Size(200, 333);
            this.overlayGraphMenuHelpBox.TabIndex = 45;
            this.overlayGraphMenuHelpBox.Visible = false;
            // 
            // customButton1
            // 
            this.customButton1.BackColor = System.Drawing.Color.Transparent;
            this.customButton1.FlatAppearance.BorderSize = 0;
            this.customButton1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.customButton1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.customButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.customButton1.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.customButton1.ForeColor = System.Drawing.Color.White;
            this.customButton1.Image = global::MachineMonitoringHub.Properties.Resources.Breadcrumb_Home;
            this.customButton1.Location = new System.Drawing.Point(22, 7);
            this.customButton1.Name = "customButton1";
            this.customButton1.Selected = false;
            this.customButton1.Size = new System.Drawing.Size(53, 55);
            this.customButton1.TabIndex = 46;
            this.customButton1.UseVisualStyleBackColor = true;
            this.customButton1.Click += new System.EventHandler(this.customButton1_Click);
            // 
            // currentGraphLabel
            // 
            this.currentGraphLabel.AutoSize = true;
            this.currentGraphLabel.Font = new System.Drawing.Font("Open Sans", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.currentGraphLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(155)))), ((int)(((byte)(155)))));
            this.currentGraphLabel.Location = new System.Drawing.Point(85, 19);
            this.currentGraphLabel.Name = "currentGraphLabel";
            this.currentGraphLabel.Size = new System.Drawing.Size(82, 33);
            this.currentGraphLabel.TabIndex = 47;
            this.currentGraphLabel.Text = "label1";
            // 
            // DetailsView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(46)))), ((int)(((byte)(53)))));
            this.Controls.Add(this.currentGraphLabel);
            this.Controls.Add(this.customButton1);
            this.Controls.Add(this.nowButton);
            this.Controls.Add(this.graph_right_Button);
            this.Controls.Add(this.graph_left_Button);
            this.Controls.Add(this.scaleWeek);
            this.Controls.Add(this.scale1d);
            this.Controls.Add(this.scale12h);
            this.Controls.Add(this.scale1h);
            this.Controls.Add(this.scale1m);
            this.Controls.Add(this.sensorGraph1);
            this.Controls.Add(this.detailsHumidityControl);
            this.Controls.Add(this.detailsTemperatureControl);
            this.Controls.Add(this.detailsVibrationControl);
            this.Controls.Add(this.detailsZRamControl);
            this.Controls.Add(this.detailsAirpressureControl);
            this.Controls.Add(this.detailsLuminanceControl);
            this.Controls.Add(this.overlayGraphMenuHelpBox);
            this.DoubleBuffered = true;
            this.Name = "DetailsView";
            this.Size = new System.Drawing.Size(1290, 588);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DetailsView_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
