namespace MachineMonitoringHub
{
    partial class HiddenSettingsPanel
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HiddenSettingsPanel));
            this.tempMeasureRateLabel = new System.Windows.Forms.Label();
            this.commPortComboBox = new System.Windows.Forms.ComboBox();
            this.serialPortLabel = new System.Windows.Forms.Label();
            this.serialLabel = new System.Windows.Forms.Label();
            this.locationLabel = new System.Windows.Forms.Label();
            this.serial_textBox = new System.Windows.Forms.TextBox();
            this.location_textBox = new System.Windows.Forms.TextBox();
            this.typeLabel = new System.Windows.Forms.Label();
            this.accelTimeoutLabel = new System.Windows.Forms.Label();
            this.humidityMeasureRateLabel = new System.Windows.Forms.Label();
            this.rangeFinderRangeLabel = new System.Windows.Forms.Label();
            this.rangeFinderTimeoutLabel = new System.Windows.Forms.Label();
            this.temperatureLabel = new System.Windows.Forms.Label();
            this.humidityLabel = new System.Windows.Forms.Label();
            this.accelLabel = new System.Windows.Forms.Label();
            this.rangeFinderLabel = new System.Windows.Forms.Label();
            this.machineTypeCombo = new System.Windows.Forms.ComboBox();
            this.temperaturePanel = new System.Windows.Forms.Panel();
            this.luminanceLabel = new System.Windows.Forms.Label();
            this.luminanceMeasureRateLabel = new System.Windows.Forms.Label();
            this.airPressureLabel = new System.Windows.Forms.Label();
            this.airPressureMeasureRateLabel = new System.Windows.Forms.Label();
            this.accelerometerPanel = new System.Windows.Forms.Panel();
            this.zramCheckButton = new CS_Common_Controls.CustomCheckBox();
            this.zramCheckButtonLabel = new System.Windows.Forms.Label();
            this.tarePanel = new System.Windows.Forms.Panel();
            this.tareButton = new CS_Common_Controls.CustomButton();
            this.machineInfoPanel = new System.Windows.Forms.Panel();
            this.machineInfoLabel = new System.Windows.Forms.Label();
            this.importNewMachineButton = new CS_Common_Controls.CustomButton();
            this.pressurePanel = new System.Windows.Forms.Panel();
            this.airPressureCheckButton = new CS_Common_Controls.CustomCheckBox();
            this.airPressureCheckButtonLabel = new System.Windows.Forms.Label();
            this.airPressureMeasureRate = new CS_Common_Controls.CustomNumericUpDown();
            this.humidityPanel = new System.Windows.Forms.Panel();
            this.humidityMeasureRate = new CS_Common_Controls.CustomNumericUpDown();
            this.luminancePanel = new System.Windows.Forms.Panel();
            this.luminanceCheckButton = new CS_Common_Controls.CustomCheckBox();
            this.luminanceCheckButtonLabel = new System.Windows.Forms.Label();
            this.luminanceMeasureRate = new CS_Common_Controls.CustomNumericUpDown();
            this.rangeFinderPanel = new System.Windows.Forms.Panel();
            this.rangeFinderCheckButton = new CS_Common_Controls.CustomCheckBox();
            this.rangeFinderCheckButtonLabel = new System.Windows.Forms.Label();
            this.proximityDetectionRange = new CS_Common_Controls.CustomNumericUpDown();
            this.proximityTimeout = new CS_Common_Controls.CustomNumericUpDown();
            this.tempMeasureRate = new CS_Common_Controls.CustomNumericUpDown();
            this.zramMoveTimeout = new CS_Common_Controls.CustomNumericUpDown();
            this.defaultsButton = new CS_Common_Controls.CustomButton();
            this.okButton = new CS_Common_Controls.CustomButton();
            this.cancelButton = new CS_Common_Controls.CustomButton();
            this.airPressureUnitsPSI = new CS_Common_Controls.CustomRadioButton();
            this.airPressureUnitsBars = new CS_Common_Controls.CustomRadioButton();
            this.airPressureUnitsMPascal = new CS_Common_Controls.CustomRadioButton();
            this.settingsDatabaseControl = new MachineMonitoringHub.SettingsDatabaseControl();
            this.temperaturePanel.SuspendLayout();
            this.accelerometerPanel.SuspendLayout();
            this.tarePanel.SuspendLayout();
            this.machineInfoPanel.SuspendLayout();
            this.pressurePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.airPressureMeasureRate)).BeginInit();
            this.humidityPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.humidityMeasureRate)).BeginInit();
            this.luminancePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.luminanceMeasureRate)).BeginInit();
            this.rangeFinderPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.proximityDetectionRange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.proximityTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempMeasureRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zramMoveTimeout)).BeginInit();
            this.SuspendLayout();
            // 
            // tempMeasureRateLabel
            // 
            this.tempMeasureRateLabel.AutoSize = true;
            this.tempMeasureRateLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.tempMeasureRateLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tempMeasureRateLabel.ForeColor = System.Drawing.Color.White;
            this.tempMeasureRateLabel.Location = new System.Drawing.Point(30, 51);
            this.tempMeasureRateLabel.Margin = new System.Windows.Forms.Padding(0);
            this.tempMeasureRateLabel.Name = "tempMeasureRateLabel";
            this.tempMeasureRateLabel.Size = new System.Drawing.Size(120, 18);
            this.tempMeasureRateLabel.TabIndex = 7;
            this.tempMeasureRateLabel.Text = "Measure Rate (sec)";
            // 
            // commPortComboBox
            // 
            this.commPortComboBox.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.commPortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.commPortComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.commPortComboBox.ForeColor = System.Drawing.Color.White;
            this.commPortComboBox.FormattingEnabled = true;
            this.commPortComboBox.Location = new System.Drawing.Point(38, 111);
            this.commPortComboBox.Name = "commPortComboBox";
            this.commPortComboBox.Size = new System.Drawing.Size(121, 21);
            this.commPortComboBox.TabIndex = 16;
            this.commPortComboBox.SelectedIndexChanged += new System.EventHandler(this.commPortComboBox_SelectedIndexChanged);
            // 
            // serialPortLabel
            // 
            this.serialPortLabel.AutoSize = true;
            this.serialPortLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.serialPortLabel.Font = new System.Drawing.Font("Open Sans", 9.75F);
            this.serialPortLabel.ForeColor = System.Drawing.Color.White;
            this.serialPortLabel.Location = new System.Drawing.Point(35, 88);
            this.serialPortLabel.Name = "serialPortLabel";
            this.serialPortLabel.Size = new System.Drawing.Size(69, 18);
            this.serialPortLabel.TabIndex = 8;
            this.serialPortLabel.Text = "Serial Port";
            // 
            // serialLabel
            // 
            this.serialLabel.AutoSize = true;
            this.serialLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.serialLabel.Font = new System.Drawing.Font("Open Sans", 9.75F);
            this.serialLabel.ForeColor = System.Drawing.Color.White;
            this.serialLabel.Location = new System.Drawing.Point(16, 51);
            this.serialLabel.Name = "serialLabel";
            this.serialLabel.Size = new System.Drawing.Size(110, 18);
            this.serialLabel.TabIndex = 19;
            this.serialLabel.Text = "Machine Serial ID";
            // 
            // locationLabel
            // 
            this.locationLabel.AutoSize = true;
            this.locationLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.locationLabel.Font = new System.Drawing.Font("Open Sans", 9.75F);
            this.locationLabel.ForeColor = System.Drawing.Color.White;
            this.locationLabel.Location = new System.Drawing.Point(16, 101);
            this.locationLabel.Name = "locationLabel";
            this.locationLabel.Size = new System.Drawing.Size(114, 18);
            this.locationLabel.TabIndex = 20;
            this.locationLabel.Text = "Machine Location";
            // 
            // serial_textBox
            // 
            this.serial_textBox.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.serial_textBox.ForeColor = System.Drawing.Color.White;
            this.serial_textBox.Location = new System.Drawing.Point(16, 73);
            this.serial_textBox.Name = "serial_textBox";
            this.serial_textBox.Size = new System.Drawing.Size(172, 20);
            this.serial_textBox.TabIndex = 21;
            this.serial_textBox.TextChanged += new System.EventHandler(this.serial_textBox_TextChanged);
            this.serial_textBox.Leave += new System.EventHandler(this.serial_textBox_Leave);
            // 
            // location_textBox
            // 
            this.location_textBox.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.location_textBox.ForeColor = System.Drawing.Color.White;
            this.location_textBox.Location = new System.Drawing.Point(16, 123);
            this.location_textBox.Name = "location_textBox";
            this.location_textBox.Size = new System.Drawing.Size(172, 20);
            this.location_textBox.TabIndex = 22;
            this.location_textBox.TextChanged += new System.EventHandler(this.location_textBox_TextChanged);
            // 
            // typeLabel
            // 
            this.typeLabel.AutoSize = true;
            this.typeLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.typeLabel.Font = new System.Drawing.Font("Open Sans", 9.75F);
            this.typeLabel.ForeColor = System.Drawing.Color.White;
            this.typeLabel.Location = new System.Drawing.Point(16, 150);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.Size = new System.Drawing.Size(91, 18);
            this.typeLabel.TabIndex = 23;
            this.typeLabel.Text = "Machine Type";
            // 
            // accelTimeoutLabel
            // 
            this.accelTimeoutLabel.AutoSize = true;
            this.accelTimeoutLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.accelTimeoutLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.accelTimeoutLabel.ForeColor = System.Drawing.Color.White;
            this.accelTimeoutLabel.Location = new System.Drawing.Point(252, 74);
            this.accelTimeoutLabel.Margin = new System.Windows.Forms.Padding(0);
            this.accelTimeoutLabel.Name = "accelTimeoutLabel";
            this.accelTimeoutLabel.Size = new System.Drawing.Size(154, 18);
            this.accelTimeoutLabel.TabIndex = 7;
            this.accelTimeoutLabel.Text = "Error Clear Timeout (sec)";
            // 
            // humidityMeasureRateLabel
            // 
            this.humidityMeasureRateLabel.AutoSize = true;
            this.humidityMeasureRateLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.humidityMeasureRateLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.humidityMeasureRateLabel.ForeColor = System.Drawing.Color.White;
            this.humidityMeasureRateLabel.Location = new System.Drawing.Point(10, 41);
            this.humidityMeasureRateLabel.Margin = new System.Windows.Forms.Padding(0);
            this.humidityMeasureRateLabel.Name = "humidityMeasureRateLabel";
            this.humidityMeasureRateLabel.Size = new System.Drawing.Size(120, 18);
            this.humidityMeasureRateLabel.TabIndex = 27;
            this.humidityMeasureRateLabel.Text = "Measure Rate (sec)";
            // 
            // rangeFinderRangeLabel
            // 
            this.rangeFinderRangeLabel.AutoSize = true;
            this.rangeFinderRangeLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.rangeFinderRangeLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rangeFinderRangeLabel.ForeColor = System.Drawing.Color.White;
            this.rangeFinderRangeLabel.Location = new System.Drawing.Point(15, 59);
            this.rangeFinderRangeLabel.Margin = new System.Windows.Forms.Padding(0);
            this.rangeFinderRangeLabel.Name = "rangeFinderRangeLabel";
            this.rangeFinderRangeLabel.Size = new System.Drawing.Size(135, 18);
            this.rangeFinderRangeLabel.TabIndex = 28;
            this.rangeFinderRangeLabel.Text = "Detection Range (cm)";
            // 
            // rangeFinderTimeoutLabel
            // 
            this.rangeFinderTimeoutLabel.AutoSize = true;
            this.rangeFinderTimeoutLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.rangeFinderTimeoutLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rangeFinderTimeoutLabel.ForeColor = System.Drawing.Color.White;
            this.rangeFinderTimeoutLabel.Location = new System.Drawing.Point(15, 114);
            this.rangeFinderTimeoutLabel.Margin = new System.Windows.Forms.Padding(0);
            this.rangeFinderTimeoutLabel.Name = "rangeFinderTimeoutLabel";
            this.rangeFinderTimeoutLabel.Size = new System.Drawing.Size(88, 18);
            this.rangeFinderTimeoutLabel.TabIndex = 29;
            this.rangeFinderTimeoutLabel.Text = "Timeout (sec)";
            // 
            // temperatureLabel
            // 
            this.temperatureLabel.AutoSize = true;
            this.temperatureLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.temperatureLabel.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.temperatureLabel.ForeColor = System.Drawing.Color.White;
            this.temperatureLabel.Location = new System.Drawing.Point(4, 4);
            this.temperatureLabel.Name = "temperatureLabel";
            this.temperatureLabel.Size = new System.Drawing.Size(132, 26);
            this.temperatureLabel.TabIndex = 31;
            this.temperatureLabel.Text = "Temperature";
            // 
            // humidityLabel
            // 
            this.humidityLabel.AutoSize = true;
            this.humidityLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.humidityLabel.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.humidityLabel.ForeColor = System.Drawing.Color.White;
            this.humidityLabel.Location = new System.Drawing.Point(4, 4);
            this.humidityLabel.Name = "humidityLabel";
            this.humidityLabel.Size = new System.Drawing.Size(95, 26);
            this.humidityLabel.TabIndex = 32;
            this.humidityLabel.Text = "Humidity";
            // 
            // accelLabel
            // 
            this.accelLabel.AutoSize = true;
            this.accelLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.accelLabel.Font = new System.Drawing.Font("Open Sans", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.accelLabel.ForeColor = System.Drawing.Color.White;
            this.accelLabel.Location = new System.Drawing.Point(4, 4);
            this.accelLabel.Name = "accelLabel";
            this.accelLabel.Size = new System.Drawing.Size(161, 22);
            this.accelLabel.TabIndex = 33;
            this.accelLabel.Text = "Vibration and Crash";
            // 
            // rangeFinderLabel
            // 
            this.rangeFinderLabel.AutoSize = true;
            this.rangeFinderLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.rangeFinderLabel.Font = new System.Drawing.Font("Open Sans", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rangeFinderLabel.ForeColor = System.Drawing.Color.White;
            this.rangeFinderLabel.Location = new System.Drawing.Point(4, 4);
            this.rangeFinderLabel.Name = "rangeFinderLabel";
            this.rangeFinderLabel.Size = new System.Drawing.Size(109, 22);
            this.rangeFinderLabel.TabIndex = 34;
            this.rangeFinderLabel.Text = "Range Finder";
            // 
            // machineTypeCombo
            // 
            this.machineTypeCombo.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.machineTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.machineTypeCombo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.machineTypeCombo.ForeColor = System.Drawing.Color.White;
            this.machineTypeCombo.FormattingEnabled = true;
            this.machineTypeCombo.Location = new System.Drawing.Point(16, 171);
            this.machineTypeCombo.Name = "machineTypeCombo";
            this.machineTypeCombo.Size = new System.Drawing.Size(172, 21);
            this.machineTypeCombo.TabIndex = 38;
            this.machineTypeCombo.SelectedIndexChanged += new System.EventHandler(this.machineTypeCombo_SelectedIndexChanged);
            // 
            // temperaturePanel
            // 
            this.temperaturePanel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.temperaturePanel.Controls.Add(this.temperatureLabel);
            this.temperaturePanel.Location = new System.Drawing.Point(20, 9);
            this.temperaturePanel.Name = "temperaturePanel";
            this.temperaturePanel.Size = new System.Drawing.Size(206, 117);
            this.temperaturePanel.TabIndex = 49;
            // 
            // luminanceLabel
            // 
            this.luminanceLabel.AutoSize = true;
            this.luminanceLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.luminanceLabel.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.luminanceLabel.ForeColor = System.Drawing.Color.White;
            this.luminanceLabel.Location = new System.Drawing.Point(4, 4);
            this.luminanceLabel.Name = "luminanceLabel";
            this.luminanceLabel.Size = new System.Drawing.Size(112, 26);
            this.luminanceLabel.TabIndex = 56;
            this.luminanceLabel.Text = "Luminance";
            // 
            // luminanceMeasureRateLabel
            // 
            this.luminanceMeasureRateLabel.AutoSize = true;
            this.luminanceMeasureRateLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.luminanceMeasureRateLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.luminanceMeasureRateLabel.ForeColor = System.Drawing.Color.White;
            this.luminanceMeasureRateLabel.Location = new System.Drawing.Point(7, 54);
            this.luminanceMeasureRateLabel.Margin = new System.Windows.Forms.Padding(0);
            this.luminanceMeasureRateLabel.Name = "luminanceMeasureRateLabel";
            this.luminanceMeasureRateLabel.Size = new System.Drawing.Size(120, 18);
            this.luminanceMeasureRateLabel.TabIndex = 55;
            this.luminanceMeasureRateLabel.Text = "Measure Rate (sec)";
            // 
            // airPressureLabel
            // 
            this.airPressureLabel.AutoSize = true;
            this.airPressureLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.airPressureLabel.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.airPressureLabel.ForeColor = System.Drawing.Color.White;
            this.airPressureLabel.Location = new System.Drawing.Point(4, 4);
            this.airPressureLabel.Name = "airPressureLabel";
            this.airPressureLabel.Size = new System.Drawing.Size(121, 26);
            this.airPressureLabel.TabIndex = 53;
            this.airPressureLabel.Text = "Air Pressure";
            // 
            // airPressureMeasureRateLabel
            // 
            this.airPressureMeasureRateLabel.AutoSize = true;
            this.airPressureMeasureRateLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.airPressureMeasureRateLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.airPressureMeasureRateLabel.ForeColor = System.Drawing.Color.White;
            this.airPressureMeasureRateLabel.Location = new System.Drawing.Point(14, 29);
            this.airPressureMeasureRateLabel.Margin = new System.Windows.Forms.Padding(0);
            this.airPressureMeasureRateLabel.Name = "airPressureMeasureRateLabel";
            this.airPressureMeasureRateLabel.Size = new System.Drawing.Size(120, 18);
            this.airPressureMeasureRateLabel.TabIndex = 52;
            this.airPressureMeasureRateLabel.Text = "Measure Rate (sec)";
            // 
            // accelerometerPanel
            // 
            this.accelerometerPanel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.accelerometerPanel.Controls.Add(this.zramCheckButton);
            this.accelerometerPanel.Controls.Add(this.zramCheckButtonLabel);
            this.accelerometerPanel.Controls.Add(this.accelLabel);
            this.accelerometerPanel.Location = new System.Drawing.Point(236, 9);
            this.accelerometerPanel.Name = "accelerometerPanel";
            this.accelerometerPanel.Size = new System.Drawing.Size(206, 209);
            this.accelerometerPanel.TabIndex = 50;
            // 
            // zramCheckButton
            // 
            this.zramCheckButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("zramCheckButton.BackgroundImage")));
            this.zramCheckButton.FlatAppearance.BorderSize = 0;
            this.zramCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.zramCheckButton.ForeColor = System.Drawing.Color.White;
            this.zramCheckButton.Location = new System.Drawing.Point(8, 143);
            this.zramCheckButton.Name = "zramCheckButton";
            this.zramCheckButton.Selected = false;
            this.zramCheckButton.Size = new System.Drawing.Size(18, 18);
            this.zramCheckButton.TabIndex = 61;
            this.zramCheckButton.UseVisualStyleBackColor = true;
            // 
            // zramCheckButtonLabel
            // 
            this.zramCheckButtonLabel.AutoSize = true;
            this.zramCheckButtonLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.zramCheckButtonLabel.ForeColor = System.Drawing.Color.White;
            this.zramCheckButtonLabel.Location = new System.Drawing.Point(26, 143);
            this.zramCheckButtonLabel.Name = "zramCheckButtonLabel";
            this.zramCheckButtonLabel.Size = new System.Drawing.Size(140, 18);
            this.zramCheckButtonLabel.TabIndex = 60;
            this.zramCheckButtonLabel.Text = "Crash Sensor Installed";
            // 
            // tarePanel
            // 
            this.tarePanel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.tarePanel.Controls.Add(this.tareButton);
            this.tarePanel.Controls.Add(this.commPortComboBox);
            this.tarePanel.Controls.Add(this.serialPortLabel);
            this.tarePanel.Location = new System.Drawing.Point(668, 9);
            this.tarePanel.Name = "tarePanel";
            this.tarePanel.Size = new System.Drawing.Size(206, 146);
            this.tarePanel.TabIndex = 50;
            // 
            // tareButton
            // 
            this.tareButton.BackColor = System.Drawing.Color.FromArgb(24, 151, 187);
            this.tareButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tareButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.tareButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.tareButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.tareButton.Font = new System.Drawing.Font("Open Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tareButton.Location = new System.Drawing.Point(19, 19);
            this.tareButton.Name = "tareButton";
            this.tareButton.Selected = false;
            this.tareButton.Size = new System.Drawing.Size(151, 41);
            this.tareButton.TabIndex = 13;
            this.tareButton.Text = "Zero Sensors";
            this.tareButton.UseVisualStyleBackColor = false;
            this.tareButton.Click += new System.EventHandler(this.tareButton_Click);
            // 
            // machineInfoPanel
            // 
            this.machineInfoPanel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.machineInfoPanel.Controls.Add(this.machineInfoLabel);
            this.machineInfoPanel.Controls.Add(this.serialLabel);
            this.machineInfoPanel.Controls.Add(this.locationLabel);
            this.machineInfoPanel.Controls.Add(this.serial_textBox);
            this.machineInfoPanel.Controls.Add(this.location_textBox);
            this.machineInfoPanel.Controls.Add(this.typeLabel);
            this.machineInfoPanel.Controls.Add(this.importNewMachineButton);
            this.machineInfoPanel.Controls.Add(this.machineTypeCombo);
            this.machineInfoPanel.Location = new System.Drawing.Point(668, 161);
            this.machineInfoPanel.Name = "machineInfoPanel";
            this.machineInfoPanel.Size = new System.Drawing.Size(206, 256);
            this.machineInfoPanel.TabIndex = 50;
            // 
            // machineInfoLabel
            // 
            this.machineInfoLabel.AutoSize = true;
            this.machineInfoLabel.Font = new System.Drawing.Font("Open Sans", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.machineInfoLabel.ForeColor = System.Drawing.Color.White;
            this.machineInfoLabel.Location = new System.Drawing.Point(4, 4);
            this.machineInfoLabel.Name = "machineInfoLabel";
            this.machineInfoLabel.Size = new System.Drawing.Size(99, 20);
            this.machineInfoLabel.TabIndex = 49;
            this.machineInfoLabel.Text = "Machine Info";
            // 
            // importNewMachineButton
            // 
            this.importNewMachineButton.BackColor = System.Drawing.Color.FromArgb(24, 151, 187);
            this.importNewMachineButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.importNewMachineButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.importNewMachineButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.importNewMachineButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.importNewMachineButton.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.importNewMachineButton.Location = new System.Drawing.Point(31, 205);
            this.importNewMachineButton.Name = "importNewMachineButton";
            this.importNewMachineButton.Selected = false;
            this.importNewMachineButton.Size = new System.Drawing.Size(148, 32);
            this.importNewMachineButton.TabIndex = 48;
            this.importNewMachineButton.Text = "Import New Machine";
            this.importNewMachineButton.UseVisualStyleBackColor = false;
            this.importNewMachineButton.Click += new System.EventHandler(this.importNewMachineButton_Click);
            // 
            // pressurePanel
            // 
            this.pressurePanel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.pressurePanel.Controls.Add(this.airPressureUnitsMPascal);
            this.pressurePanel.Controls.Add(this.airPressureUnitsBars);
            this.pressurePanel.Controls.Add(this.airPressureUnitsPSI);
            this.pressurePanel.Controls.Add(this.airPressureCheckButton);
            this.pressurePanel.Controls.Add(this.airPressureCheckButtonLabel);
            this.pressurePanel.Controls.Add(this.airPressureLabel);
            this.pressurePanel.Controls.Add(this.airPressureMeasureRate);
            this.pressurePanel.Controls.Add(this.airPressureMeasureRateLabel);
            this.pressurePanel.Location = new System.Drawing.Point(20, 263);
            this.pressurePanel.Name = "pressurePanel";
            this.pressurePanel.Size = new System.Drawing.Size(206, 154);
            this.pressurePanel.TabIndex = 51;
            // 
            // airPressureCheckButton
            // 
            this.airPressureCheckButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("airPressureCheckButton.BackgroundImage")));
            this.airPressureCheckButton.FlatAppearance.BorderSize = 0;
            this.airPressureCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.airPressureCheckButton.ForeColor = System.Drawing.Color.White;
            this.airPressureCheckButton.Location = new System.Drawing.Point(6, 86);
            this.airPressureCheckButton.Name = "airPressureCheckButton";
            this.airPressureCheckButton.Selected = false;
            this.airPressureCheckButton.Size = new System.Drawing.Size(18, 18);
            this.airPressureCheckButton.TabIndex = 61;
            this.airPressureCheckButton.UseVisualStyleBackColor = true;
            // 
            // airPressureCheckButtonLabel
            // 
            this.airPressureCheckButtonLabel.AutoSize = true;
            this.airPressureCheckButtonLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.airPressureCheckButtonLabel.ForeColor = System.Drawing.Color.White;
            this.airPressureCheckButtonLabel.Location = new System.Drawing.Point(24, 86);
            this.airPressureCheckButtonLabel.Name = "airPressureCheckButtonLabel";
            this.airPressureCheckButtonLabel.Size = new System.Drawing.Size(158, 18);
            this.airPressureCheckButtonLabel.TabIndex = 60;
            this.airPressureCheckButtonLabel.Text = "Pressure Sensor Installed";
            // 
            // airPressureMeasureRate
            // 
            this.airPressureMeasureRate.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.airPressureMeasureRate.DecimalPlaces = 0;
            this.airPressureMeasureRate.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.airPressureMeasureRate.Location = new System.Drawing.Point(16, 52);
            this.airPressureMeasureRate.Maximum = new decimal(new int[] { 120, 0, 0, 0 });
            this.airPressureMeasureRate.Name = "airPressureMeasureRate";
            this.airPressureMeasureRate.Size = new System.Drawing.Size(120, 25);
            this.airPressureMeasureRate.TabIndex = 51;
            this.airPressureMeasureRate.Value = new decimal(new int[] { 3, 0, 0, 0 });
            this.airPressureMeasureRate.ValueChanged += new System.EventHandler(this.airPressureMeasureRate_ValueChanged);
            // 
            // humidityPanel
            // 
            this.humidityPanel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.humidityPanel.Controls.Add(this.humidityLabel);
            this.humidityPanel.Controls.Add(this.humidityMeasureRate);
            this.humidityPanel.Controls.Add(this.humidityMeasureRateLabel);
            this.humidityPanel.Location = new System.Drawing.Point(20, 135);
            this.humidityPanel.Name = "humidityPanel";
            this.humidityPanel.Size = new System.Drawing.Size(206, 118);
            this.humidityPanel.TabIndex = 52;
            // 
            // humidityMeasureRate
            // 
            this.humidityMeasureRate.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.humidityMeasureRate.DecimalPlaces = 0;
            this.humidityMeasureRate.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.humidityMeasureRate.Location = new System.Drawing.Point(12, 64);
            this.humidityMeasureRate.Maximum = new decimal(new int[] { 120, 0, 0, 0 });
            this.humidityMeasureRate.Name = "humidityMeasureRate";
            this.humidityMeasureRate.Size = new System.Drawing.Size(120, 25);
            this.humidityMeasureRate.TabIndex = 6;
            this.humidityMeasureRate.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // luminancePanel
            // 
            this.luminancePanel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.luminancePanel.Controls.Add(this.luminanceCheckButton);
            this.luminancePanel.Controls.Add(this.luminanceCheckButtonLabel);
            this.luminancePanel.Controls.Add(this.luminanceLabel);
            this.luminancePanel.Controls.Add(this.luminanceMeasureRate);
            this.luminancePanel.Controls.Add(this.luminanceMeasureRateLabel);
            this.luminancePanel.Location = new System.Drawing.Point(236, 224);
            this.luminancePanel.Name = "luminancePanel";
            this.luminancePanel.Size = new System.Drawing.Size(206, 193);
            this.luminancePanel.TabIndex = 53;
            // 
            // luminanceCheckButton
            // 
            this.luminanceCheckButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("luminanceCheckButton.BackgroundImage")));
            this.luminanceCheckButton.FlatAppearance.BorderSize = 0;
            this.luminanceCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.luminanceCheckButton.ForeColor = System.Drawing.Color.White;
            this.luminanceCheckButton.Location = new System.Drawing.Point(7, 117);
            this.luminanceCheckButton.Name = "luminanceCheckButton";
            this.luminanceCheckButton.Selected = false;
            this.luminanceCheckButton.Size = new System.Drawing.Size(18, 18);
            this.luminanceCheckButton.TabIndex = 59;
            this.luminanceCheckButton.UseVisualStyleBackColor = true;
            // 
            // luminanceCheckButtonLabel
            // 
            this.luminanceCheckButtonLabel.AutoSize = true;
            this.luminanceCheckButtonLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.luminanceCheckButtonLabel.ForeColor = System.Drawing.Color.White;
            this.luminanceCheckButtonLabel.Location = new System.Drawing.Point(25, 117);
            this.luminanceCheckButtonLabel.Name = "luminanceCheckButtonLabel";
            this.luminanceCheckButtonLabel.Size = new System.Drawing.Size(172, 18);
            this.luminanceCheckButtonLabel.TabIndex = 58;
            this.luminanceCheckButtonLabel.Text = "Luminance Sensor Installed";
            // 
            // luminanceMeasureRate
            // 
            this.luminanceMeasureRate.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.luminanceMeasureRate.DecimalPlaces = 0;
            this.luminanceMeasureRate.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.luminanceMeasureRate.Location = new System.Drawing.Point(9, 77);
            this.luminanceMeasureRate.Maximum = new decimal(new int[] { 120, 0, 0, 0 });
            this.luminanceMeasureRate.Name = "luminanceMeasureRate";
            this.luminanceMeasureRate.Size = new System.Drawing.Size(120, 25);
            this.luminanceMeasureRate.TabIndex = 54;
            this.luminanceMeasureRate.Value = new decimal(new int[] { 3, 0, 0, 0 });
            this.luminanceMeasureRate.ValueChanged += new System.EventHandler(this.luminanceMeasureRate_ValueChanged);
            // 
            // rangeFinderPanel
            // 
            this.rangeFinderPanel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.rangeFinderPanel.Controls.Add(this.rangeFinderCheckButton);
            this.rangeFinderPanel.Controls.Add(this.rangeFinderCheckButtonLabel);
            this.rangeFinderPanel.Controls.Add(this.rangeFinderLabel);
            this.rangeFinderPanel.Controls.Add(this.proximityDetectionRange);
            this.rangeFinderPanel.Controls.Add(this.proximityTimeout);
            this.rangeFinderPanel.Controls.Add(this.rangeFinderRangeLabel);
            this.rangeFinderPanel.Controls.Add(this.rangeFinderTimeoutLabel);
            this.rangeFinderPanel.Location = new System.Drawing.Point(453, 9);
            this.rangeFinderPanel.Name = "rangeFinderPanel";
            this.rangeFinderPanel.Size = new System.Drawing.Size(206, 209);
            this.rangeFinderPanel.TabIndex = 0;
            // 
            // rangeFinderCheckButton
            // 
            this.rangeFinderCheckButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rangeFinderCheckButton.BackgroundImage")));
            this.rangeFinderCheckButton.FlatAppearance.BorderSize = 0;
            this.rangeFinderCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rangeFinderCheckButton.ForeColor = System.Drawing.Color.White;
            this.rangeFinderCheckButton.Location = new System.Drawing.Point(10, 167);
            this.rangeFinderCheckButton.Name = "rangeFinderCheckButton";
            this.rangeFinderCheckButton.Selected = false;
            this.rangeFinderCheckButton.Size = new System.Drawing.Size(18, 18);
            this.rangeFinderCheckButton.TabIndex = 63;
            this.rangeFinderCheckButton.UseVisualStyleBackColor = true;
            // 
            // rangeFinderCheckButtonLabel
            // 
            this.rangeFinderCheckButtonLabel.AutoSize = true;
            this.rangeFinderCheckButtonLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rangeFinderCheckButtonLabel.ForeColor = System.Drawing.Color.White;
            this.rangeFinderCheckButtonLabel.Location = new System.Drawing.Point(28, 167);
            this.rangeFinderCheckButtonLabel.Name = "rangeFinderCheckButtonLabel";
            this.rangeFinderCheckButtonLabel.Size = new System.Drawing.Size(140, 18);
            this.rangeFinderCheckButtonLabel.TabIndex = 62;
            this.rangeFinderCheckButtonLabel.Text = "Crash Sensor Installed";
            // 
            // proximityDetectionRange
            // 
            this.proximityDetectionRange.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.proximityDetectionRange.DecimalPlaces = 0;
            this.proximityDetectionRange.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.proximityDetectionRange.Location = new System.Drawing.Point(18, 83);
            this.proximityDetectionRange.Maximum = new decimal(new int[] { 635, 0, 0, 0 });
            this.proximityDetectionRange.Minimum = new decimal(new int[] { 25, 0, 0, 0 });
            this.proximityDetectionRange.Name = "proximityDetectionRange";
            this.proximityDetectionRange.Size = new System.Drawing.Size(120, 25);
            this.proximityDetectionRange.TabIndex = 6;
            this.proximityDetectionRange.Value = new decimal(new int[] { 25, 0, 0, 0 });
            // 
            // proximityTimeout
            // 
            this.proximityTimeout.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.proximityTimeout.DecimalPlaces = 0;
            this.proximityTimeout.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.proximityTimeout.Location = new System.Drawing.Point(18, 133);
            this.proximityTimeout.Maximum = new decimal(new int[] { 1200, 0, 0, 0 });
            this.proximityTimeout.Name = "proximityTimeout";
            this.proximityTimeout.Size = new System.Drawing.Size(120, 25);
            this.proximityTimeout.TabIndex = 4;
            this.proximityTimeout.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // tempMeasureRate
            // 
            this.tempMeasureRate.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.tempMeasureRate.DecimalPlaces = 0;
            this.tempMeasureRate.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tempMeasureRate.Location = new System.Drawing.Point(31, 74);
            this.tempMeasureRate.Maximum = new decimal(new int[] { 120, 0, 0, 0 });
            this.tempMeasureRate.Name = "tempMeasureRate";
            this.tempMeasureRate.Size = new System.Drawing.Size(120, 25);
            this.tempMeasureRate.TabIndex = 6;
            this.tempMeasureRate.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // zramMoveTimeout
            // 
            this.zramMoveTimeout.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.zramMoveTimeout.DecimalPlaces = 0;
            this.zramMoveTimeout.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.zramMoveTimeout.Location = new System.Drawing.Point(255, 111);
            this.zramMoveTimeout.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.zramMoveTimeout.Name = "zramMoveTimeout";
            this.zramMoveTimeout.Size = new System.Drawing.Size(120, 25);
            this.zramMoveTimeout.TabIndex = 6;
            this.zramMoveTimeout.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // defaultsButton
            // 
            this.defaultsButton.BackColor = System.Drawing.Color.FromArgb(18, 46, 53);
            this.defaultsButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.defaultsButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.defaultsButton.FlatAppearance.BorderSize = 2;
            this.defaultsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.defaultsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.defaultsButton.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.defaultsButton.Location = new System.Drawing.Point(661, 423);
            this.defaultsButton.Name = "defaultsButton";
            this.defaultsButton.Selected = false;
            this.defaultsButton.Size = new System.Drawing.Size(198, 56);
            this.defaultsButton.TabIndex = 37;
            this.defaultsButton.Text = "Set Default Settings";
            this.defaultsButton.UseVisualStyleBackColor = false;
            this.defaultsButton.Click += new System.EventHandler(this.defaultsButton_Click);
            // 
            // okButton
            // 
            this.okButton.BackColor = System.Drawing.Color.Transparent;
            this.okButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.okButton;
            this.okButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.okButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.okButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.okButton.Font = new System.Drawing.Font("Open Sans", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.okButton.Location = new System.Drawing.Point(526, 440);
            this.okButton.Name = "okButton";
            this.okButton.Selected = false;
            this.okButton.Size = new System.Drawing.Size(57, 20);
            this.okButton.TabIndex = 36;
            this.okButton.UseVisualStyleBackColor = false;
            this.okButton.Visible = false;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.BackColor = System.Drawing.Color.Transparent;
            this.cancelButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.cancelButton;
            this.cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cancelButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cancelButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.cancelButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.cancelButton.Font = new System.Drawing.Font("Open Sans", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.Location = new System.Drawing.Point(455, 440);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Selected = false;
            this.cancelButton.Size = new System.Drawing.Size(59, 20);
            this.cancelButton.TabIndex = 35;
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Visible = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // airPressureUnitsPSI
            // 
            this.airPressureUnitsPSI.AutoSize = true;
            this.airPressureUnitsPSI.Checked = true;
            this.airPressureUnitsPSI.Location = new System.Drawing.Point(9, 134);
            this.airPressureUnitsPSI.Name = "airPressureUnitsPSI";
            this.airPressureUnitsPSI.Size = new System.Drawing.Size(42, 17);
            this.airPressureUnitsPSI.TabIndex = 62;
            this.airPressureUnitsPSI.TabStop = true;
            this.airPressureUnitsPSI.Text = "PSI";
            this.airPressureUnitsPSI.UseVisualStyleBackColor = true;
            this.airPressureUnitsPSI.CheckedChanged += new System.EventHandler(this.radio_PSI_CheckedChanged);
            // 
            // airPressureUnitsBars
            // 
            this.airPressureUnitsBars.AutoSize = true;
            this.airPressureUnitsBars.Location = new System.Drawing.Point(57, 134);
            this.airPressureUnitsBars.Name = "airPressureUnitsBars";
            this.airPressureUnitsBars.Size = new System.Drawing.Size(46, 17);
            this.airPressureUnitsBars.TabIndex = 63;
            this.airPressureUnitsBars.Text = "Bars";
            this.airPressureUnitsBars.UseVisualStyleBackColor = true;
            this.airPressureUnitsBars.CheckedChanged += new System.EventHandler(this.radio_Bars_CheckedChanged);
            // 
            // airPressureUnitsMPascal
            // 
            this.airPressureUnitsMPascal.AutoSize = true;
            this.airPressureUnitsMPascal.Location = new System.Drawing.Point(109, 134);
            this.airPressureUnitsMPascal.Name = "airPressureUnitsMPascal";
            this.airPressureUnitsMPascal.Size = new System.Drawing.Size(47, 17);
            this.airPressureUnitsMPascal.TabIndex = 63;
            this.airPressureUnitsMPascal.Text = "MPa";
            this.airPressureUnitsMPascal.UseVisualStyleBackColor = true;
            this.airPressureUnitsMPascal.CheckedChanged += new System.EventHandler(this.radio_MPascals_CheckedChanged);
            // 
            // settingsDatabaseControl
            // 
            this.settingsDatabaseControl.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.settingsDatabaseControl.Location = new System.Drawing.Point(453, 224);
            this.settingsDatabaseControl.Name = "settingsDatabaseControl";
            this.settingsDatabaseControl.Size = new System.Drawing.Size(206, 193);
            this.settingsDatabaseControl.TabIndex = 54;
            // 
            // HiddenSettingsPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(18, 46, 53);
            this.Controls.Add(this.settingsDatabaseControl);
            this.Controls.Add(this.tempMeasureRate);
            this.Controls.Add(this.tempMeasureRateLabel);
            this.Controls.Add(this.accelTimeoutLabel);
            this.Controls.Add(this.zramMoveTimeout);
            this.Controls.Add(this.rangeFinderPanel);
            this.Controls.Add(this.luminancePanel);
            this.Controls.Add(this.humidityPanel);
            this.Controls.Add(this.pressurePanel);
            this.Controls.Add(this.defaultsButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.temperaturePanel);
            this.Controls.Add(this.accelerometerPanel);
            this.Controls.Add(this.tarePanel);
            this.Controls.Add(this.machineInfoPanel);
            this.DoubleBuffered = true;
            this.Name = "HiddenSettingsPanel";
            this.Size = new System.Drawing.Size(912, 503);
            this.Load += new System.EventHandler(this.HiddenSettingsPanel_Load);
            this.temperaturePanel.ResumeLayout(false);
            this.temperaturePanel.PerformLayout();
            this.accelerometerPanel.ResumeLayout(false);
            this.accelerometerPanel.PerformLayout();
            this.tarePanel.ResumeLayout(false);
            this.tarePanel.PerformLayout();
            this.machineInfoPanel.ResumeLayout(false);
            this.machineInfoPanel.PerformLayout();
            this.pressurePanel.ResumeLayout(false);
            this.pressurePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.airPressureMeasureRate)).EndInit();
            this.humidityPanel.ResumeLayout(false);
            this.humidityPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.humidityMeasureRate)).EndInit();
            this.luminancePanel.ResumeLayout(false);
            this.luminancePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.luminanceMeasureRate)).EndInit();
            this.rangeFinderPanel.ResumeLayout(false);
            this.rangeFinderPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.proximityDetectionRange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.proximityTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempMeasureRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zramMoveTimeout)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CS_Common_Controls.CustomNumericUpDown proximityTimeout;
        private CS_Common_Controls.CustomNumericUpDown proximityDetectionRange;
        private System.Windows.Forms.Label tempMeasureRateLabel;
        private CS_Common_Controls.CustomButton tareButton;
        private System.Windows.Forms.ComboBox commPortComboBox;
        private System.Windows.Forms.Label serialPortLabel;
        private System.Windows.Forms.Label serialLabel;
        private System.Windows.Forms.Label locationLabel;
        private System.Windows.Forms.TextBox serial_textBox;
        private System.Windows.Forms.TextBox location_textBox;
        private System.Windows.Forms.Label typeLabel;
        private CS_Common_Controls.CustomNumericUpDown zramMoveTimeout;
        private System.Windows.Forms.Label accelTimeoutLabel;
        private CS_Common_Controls.CustomNumericUpDown tempMeasureRate;
        private CS_Common_Controls.CustomNumericUpDown humidityMeasureRate;
        private System.Windows.Forms.Label humidityMeasureRateLabel;
        private System.Windows.Forms.Label rangeFinderRangeLabel;
        private System.Windows.Forms.Label rangeFinderTimeoutLabel;
        private System.Windows.Forms.Label temperatureLabel;
        private System.Windows.Forms.Label humidityLabel;
        private System.Windows.Forms.Label accelLabel;
        private System.Windows.Forms.Label rangeFinderLabel;
        private CS_Common_Controls.CustomButton cancelButton;
        private CS_Common_Controls.CustomButton okButton;
        private CS_Common_Controls.CustomButton defaultsButton;
        private System.Windows.Forms.ComboBox machineTypeCombo;
        private CS_Common_Controls.CustomButton importNewMachineButton;
        private System.Windows.Forms.Panel temperaturePanel;
        private System.Windows.Forms.Panel accelerometerPanel;
        private System.Windows.Forms.Panel tarePanel;
        private System.Windows.Forms.Panel machineInfoPanel;
        private System.Windows.Forms.Label luminanceLabel;
        private System.Windows.Forms.Label luminanceMeasureRateLabel;
        private CS_Common_Controls.CustomNumericUpDown luminanceMeasureRate;
        private System.Windows.Forms.Label airPressureLabel;
        private System.Windows.Forms.Label airPressureMeasureRateLabel;
        private CS_Common_Controls.CustomNumericUpDown airPressureMeasureRate;
        private System.Windows.Forms.Panel pressurePanel;
        private System.Windows.Forms.Panel humidityPanel;
        private System.Windows.Forms.Panel luminancePanel;
        private System.Windows.Forms.Panel rangeFinderPanel;
        private System.Windows.Forms.Label machineInfoLabel;
        private System.Windows.Forms.Label luminanceCheckButtonLabel;
        private CS_Common_Controls.CustomCheckBox luminanceCheckButton;
        private CS_Common_Controls.CustomCheckBox zramCheckButton;
        private System.Windows.Forms.Label zramCheckButtonLabel;
        private CS_Common_Controls.CustomCheckBox airPressureCheckButton;
        private System.Windows.Forms.Label airPressureCheckButtonLabel;
        private CS_Common_Controls.CustomCheckBox rangeFinderCheckButton;
        private System.Windows.Forms.Label rangeFinderCheckButtonLabel;
        private SettingsDatabaseControl settingsDatabaseControl;
        private CS_Common_Controls.CustomRadioButton airPressureUnitsMPascal;
        private CS_Common_Controls.CustomRadioButton airPressureUnitsBars;
        private CS_Common_Controls.CustomRadioButton airPressureUnitsPSI;
    }
}
