namespace MachineMonitoringHub
{
    partial class AlertsPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertsPanel));
            this.firstNameTextbox = new System.Windows.Forms.TextBox();
            this.lastNameTextbox = new System.Windows.Forms.TextBox();
            this.phoneTextbox = new System.Windows.Forms.TextBox();
            this.emailTextbox = new System.Windows.Forms.TextBox();
            this.firstNameLabel = new System.Windows.Forms.Label();
            this.lastNameLabel = new System.Windows.Forms.Label();
            this.phoneNumberLabel = new System.Windows.Forms.Label();
            this.emailLabel = new System.Windows.Forms.Label();
            this.carrierLabel = new System.Windows.Forms.Label();
            this.wirelessProviderCombo = new System.Windows.Forms.ComboBox();
            this.enableAlertsLabel = new System.Windows.Forms.Label();
            this.alertsLabel = new System.Windows.Forms.Label();
            this.contactsLabel = new System.Windows.Forms.Label();
            this.errorLabel = new System.Windows.Forms.Label();
            this.emailErrorLabel = new System.Windows.Forms.Label();
            this.SMSProviderLabel = new System.Windows.Forms.Label();
            this.SMSProviderCombo = new System.Windows.Forms.ComboBox();
            this.AuthIDLabel = new System.Windows.Forms.Label();
            this.AuthTokenLabel = new System.Windows.Forms.Label();
            this.SMSAuthIDTextBox = new System.Windows.Forms.TextBox();
            this.SMSAuthTokenTextBox = new System.Windows.Forms.TextBox();
            this.SMSPhoneNumberTextBox = new System.Windows.Forms.TextBox();
            this.SMSPhoneNumberLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.toggleAlertsButton = new CS_Common_Controls.CustomButton();
            this.subscribeButton = new CS_Common_Controls.CustomButton();
            this.unsubscribeButton = new CS_Common_Controls.CustomButton();
            this.alertsUpButton = new CS_Common_Controls.CustomButton();
            this.alertsDownButton = new CS_Common_Controls.CustomButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.crashCheckButton = new CS_Common_Controls.CustomCheckBox();
            this.vibrationCheckButton = new CS_Common_Controls.CustomCheckBox();
            this.machineErrorsCheckButton = new CS_Common_Controls.CustomCheckBox();
            this.tempCheckButton = new CS_Common_Controls.CustomCheckBox();
            this.humidityCheckButton = new CS_Common_Controls.CustomCheckBox();
            this.ignoreWarningCheckButton = new CS_Common_Controls.CustomCheckBox();
            this.ignoreWarningCheckButtonLabel = new System.Windows.Forms.Label();
            this.luminanceCheckButton = new CS_Common_Controls.CustomCheckBox();
            this.airPressureCheckButton = new CS_Common_Controls.CustomCheckBox();
            this.testTextButton = new CS_Common_Controls.CustomButton();
            this.editButton = new CS_Common_Controls.CustomButton();
            this.airPressureCheckButtonLabel = new System.Windows.Forms.Label();
            this.luminanceCheckButtonLabel = new System.Windows.Forms.Label();
            this.tempCheckButtonLabel = new System.Windows.Forms.Label();
            this.humidityCheckButtonLabel = new System.Windows.Forms.Label();
            this.machineErrorsCheckButtonLabel = new System.Windows.Forms.Label();
            this.vibrationCheckButtonLabel = new System.Windows.Forms.Label();
            this.crashCheckButtonLabel = new System.Windows.Forms.Label();
            this.alertsEntryControl1 = new MachineMonitoringHub.AlertsEntryControl();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // firstNameTextbox
            // 
            this.firstNameTextbox.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.firstNameTextbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.firstNameTextbox.Font = new System.Drawing.Font("Open Sans", 10F);
            this.firstNameTextbox.ForeColor = System.Drawing.Color.White;
            this.firstNameTextbox.Location = new System.Drawing.Point(6, 25);
            this.firstNameTextbox.Name = "firstNameTextbox";
            this.firstNameTextbox.Size = new System.Drawing.Size(215, 26);
            this.firstNameTextbox.TabIndex = 0;
            this.firstNameTextbox.TextChanged += new System.EventHandler(this.firstNameTextbox_TextChanged);
            // 
            // lastNameTextbox
            // 
            this.lastNameTextbox.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.lastNameTextbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lastNameTextbox.Font = new System.Drawing.Font("Open Sans", 10F);
            this.lastNameTextbox.ForeColor = System.Drawing.Color.White;
            this.lastNameTextbox.Location = new System.Drawing.Point(224, 25);
            this.lastNameTextbox.Name = "lastNameTextbox";
            this.lastNameTextbox.Size = new System.Drawing.Size(210, 26);
            this.lastNameTextbox.TabIndex = 1;
            this.lastNameTextbox.TextChanged += new System.EventHandler(this.lastNameTextbox_TextChanged);
            // 
            // phoneTextbox
            // 
            this.phoneTextbox.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.phoneTextbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.phoneTextbox.Font = new System.Drawing.Font("Open Sans", 10F);
            this.phoneTextbox.ForeColor = System.Drawing.Color.White;
            this.phoneTextbox.Location = new System.Drawing.Point(6, 224);
            this.phoneTextbox.Name = "phoneTextbox";
            this.phoneTextbox.Size = new System.Drawing.Size(199, 26);
            this.phoneTextbox.TabIndex = 12;
            this.phoneTextbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.phoneTextbox_KeyPress);
            // 
            // emailTextbox
            // 
            this.emailTextbox.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.emailTextbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.emailTextbox.Font = new System.Drawing.Font("Open Sans", 10F);
            this.emailTextbox.ForeColor = System.Drawing.Color.White;
            this.emailTextbox.Location = new System.Drawing.Point(6, 396);
            this.emailTextbox.Name = "emailTextbox";
            this.emailTextbox.Size = new System.Drawing.Size(426, 26);
            this.emailTextbox.TabIndex = 18;
            this.emailTextbox.TextChanged += new System.EventHandler(this.emailTextbox_TextChanged);
            // 
            // firstNameLabel
            // 
            this.firstNameLabel.AutoSize = true;
            this.firstNameLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.firstNameLabel.Font = new System.Drawing.Font("Open Sans", 10F);
            this.firstNameLabel.ForeColor = System.Drawing.Color.White;
            this.firstNameLabel.Location = new System.Drawing.Point(6, 3);
            this.firstNameLabel.Name = "firstNameLabel";
            this.firstNameLabel.Size = new System.Drawing.Size(82, 19);
            this.firstNameLabel.TabIndex = 24;
            this.firstNameLabel.Text = "First Name";
            // 
            // lastNameLabel
            // 
            this.lastNameLabel.AutoSize = true;
            this.lastNameLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.lastNameLabel.Font = new System.Drawing.Font("Open Sans", 10F);
            this.lastNameLabel.ForeColor = System.Drawing.Color.White;
            this.lastNameLabel.Location = new System.Drawing.Point(222, 3);
            this.lastNameLabel.Name = "lastNameLabel";
            this.lastNameLabel.Size = new System.Drawing.Size(80, 19);
            this.lastNameLabel.TabIndex = 38;
            this.lastNameLabel.Text = "Last Name";
            // 
            // phoneNumberLabel
            // 
            this.phoneNumberLabel.AutoSize = true;
            this.phoneNumberLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.phoneNumberLabel.Font = new System.Drawing.Font("Open Sans", 10F);
            this.phoneNumberLabel.ForeColor = System.Drawing.Color.White;
            this.phoneNumberLabel.Location = new System.Drawing.Point(6, 202);
            this.phoneNumberLabel.Name = "phoneNumberLabel";
            this.phoneNumberLabel.Size = new System.Drawing.Size(161, 19);
            this.phoneNumberLabel.TabIndex = 32;
            this.phoneNumberLabel.Text = "Mobile Phone Number";
            // 
            // emailLabel
            // 
            this.emailLabel.AutoSize = true;
            this.emailLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.emailLabel.Font = new System.Drawing.Font("Open Sans", 10F);
            this.emailLabel.ForeColor = System.Drawing.Color.White;
            this.emailLabel.Location = new System.Drawing.Point(6, 373);
            this.emailLabel.Name = "emailLabel";
            this.emailLabel.Size = new System.Drawing.Size(51, 19);
            this.emailLabel.TabIndex = 21;
            this.emailLabel.Text = "E-Mail";
            // 
            // carrierLabel
            // 
            this.carrierLabel.AutoSize = true;
            this.carrierLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.carrierLabel.Font = new System.Drawing.Font("Open Sans", 10F);
            this.carrierLabel.ForeColor = System.Drawing.Color.White;
            this.carrierLabel.Location = new System.Drawing.Point(237, 202);
            this.carrierLabel.Name = "carrierLabel";
            this.carrierLabel.Size = new System.Drawing.Size(56, 19);
            this.carrierLabel.TabIndex = 37;
            this.carrierLabel.Text = "Carrier";
            // 
            // wirelessProviderCombo
            // 
            this.wirelessProviderCombo.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.wirelessProviderCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.wirelessProviderCombo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.wirelessProviderCombo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.wirelessProviderCombo.ForeColor = System.Drawing.Color.White;
            this.wirelessProviderCombo.FormattingEnabled = true;
            this.wirelessProviderCombo.Location = new System.Drawing.Point(237, 224);
            this.wirelessProviderCombo.Name = "wirelessProviderCombo";
            this.wirelessProviderCombo.Size = new System.Drawing.Size(197, 23);
            this.wirelessProviderCombo.TabIndex = 13;
            // 
            // enableAlertsLabel
            // 
            this.enableAlertsLabel.AutoSize = true;
            this.enableAlertsLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.enableAlertsLabel.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.enableAlertsLabel.Location = new System.Drawing.Point(15, 12);
            this.enableAlertsLabel.Name = "enableAlertsLabel";
            this.enableAlertsLabel.Size = new System.Drawing.Size(131, 26);
            this.enableAlertsLabel.TabIndex = 2;
            this.enableAlertsLabel.Text = "Enable Alerts";
            // 
            // alertsLabel
            // 
            this.alertsLabel.AutoSize = true;
            this.alertsLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.alertsLabel.Font = new System.Drawing.Font("Open Sans", 10F);
            this.alertsLabel.Location = new System.Drawing.Point(6, 68);
            this.alertsLabel.Name = "alertsLabel";
            this.alertsLabel.Size = new System.Drawing.Size(48, 19);
            this.alertsLabel.TabIndex = 2;
            this.alertsLabel.Text = "Alerts";
            // 
            // contactsLabel
            // 
            this.contactsLabel.AutoSize = true;
            this.contactsLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.contactsLabel.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contactsLabel.ForeColor = System.Drawing.Color.White;
            this.contactsLabel.Location = new System.Drawing.Point(13, 55);
            this.contactsLabel.Name = "contactsLabel";
            this.contactsLabel.Size = new System.Drawing.Size(73, 26);
            this.contactsLabel.TabIndex = 7;
            this.contactsLabel.Text = "People";
            // 
            // errorLabel
            // 
            this.errorLabel.AutoSize = true;
            this.errorLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.errorLabel.Font = new System.Drawing.Font("Open Sans", 8F);
            this.errorLabel.ForeColor = System.Drawing.Color.FromArgb(220, 20, 20);
            this.errorLabel.Location = new System.Drawing.Point(1, 435);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new System.Drawing.Size(201, 19);
            this.errorLabel.TabIndex = 23;
            this.errorLabel.Text = "First and last name required";
            this.errorLabel.Visible = false;
            // 
            // emailErrorLabel
            // 
            this.emailErrorLabel.AutoSize = true;
            this.emailErrorLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.emailErrorLabel.Font = new System.Drawing.Font("Open Sans", 8F);
            this.emailErrorLabel.ForeColor = System.Drawing.Color.FromArgb(220, 20, 20);
            this.emailErrorLabel.Location = new System.Drawing.Point(1, 455);
            this.emailErrorLabel.Name = "emailErrorLabel";
            this.emailErrorLabel.Size = new System.Drawing.Size(154, 19);
            this.emailErrorLabel.TabIndex = 22;
            this.emailErrorLabel.Text = "Invalid Email Address";
            this.emailErrorLabel.Visible = false;
            // 
            // SMSProviderLabel
            // 
            this.SMSProviderLabel.AutoSize = true;
            this.SMSProviderLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.SMSProviderLabel.Font = new System.Drawing.Font("Open Sans", 10F);
            this.SMSProviderLabel.ForeColor = System.Drawing.Color.White;
            this.SMSProviderLabel.Location = new System.Drawing.Point(3, 269);
            this.SMSProviderLabel.Name = "SMSProviderLabel";
            this.SMSProviderLabel.Size = new System.Drawing.Size(98, 19);
            this.SMSProviderLabel.TabIndex = 36;
            this.SMSProviderLabel.Text = "SMS Provider";
            // 
            // SMSProviderCombo
            // 
            this.SMSProviderCombo.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.SMSProviderCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SMSProviderCombo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SMSProviderCombo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.SMSProviderCombo.ForeColor = System.Drawing.Color.White;
            this.SMSProviderCombo.FormattingEnabled = true;
            this.SMSProviderCombo.Items.AddRange(new object[] {
            global::MachineMonitoringHub.Properties.Resources.AlertsNoProviderStr,
            "Nexmo",
            "Twilio"});
            this.SMSProviderCombo.Location = new System.Drawing.Point(6, 289);
            this.SMSProviderCombo.Name = "SMSProviderCombo";
            this.SMSProviderCombo.Size = new System.Drawing.Size(101, 23);
            this.SMSProviderCombo.TabIndex = 14;
            this.SMSProviderCombo.SelectedIndexChanged += new System.EventHandler(this.SMSProviderCombo_SelectedIndexChanged);
            // 
            // AuthIDLabel
            // 
            this.AuthIDLabel.AutoSize = true;
            this.AuthIDLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.AuthIDLabel.Font = new System.Drawing.Font("Open Sans", 10F);
            this.AuthIDLabel.ForeColor = System.Drawing.Color.White;
            this.AuthIDLabel.Location = new System.Drawing.Point(71, 318);
            this.AuthIDLabel.Name = "AuthIDLabel";
            this.AuthIDLabel.Size = new System.Drawing.Size(59, 19);
            this.AuthIDLabel.TabIndex = 35;
            this.AuthIDLabel.Text = "Auth ID";
            // 
            // AuthTokenLabel
            // 
            this.AuthTokenLabel.AutoSize = true;
            this.AuthTokenLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.AuthTokenLabel.Font = new System.Drawing.Font("Open Sans", 10F);
            this.AuthTokenLabel.ForeColor = System.Drawing.Color.White;
            this.AuthTokenLabel.Location = new System.Drawing.Point(70, 348);
            this.AuthTokenLabel.Name = "AuthTokenLabel";
            this.AuthTokenLabel.Size = new System.Drawing.Size(85, 19);
            this.AuthTokenLabel.TabIndex = 34;
            this.AuthTokenLabel.Text = "Auth Token";
            // 
            // SMSAuthIDTextBox
            // 
            this.SMSAuthIDTextBox.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.SMSAuthIDTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SMSAuthIDTextBox.Font = new System.Drawing.Font("Open Sans", 10F);
            this.SMSAuthIDTextBox.ForeColor = System.Drawing.Color.White;
            this.SMSAuthIDTextBox.Location = new System.Drawing.Point(230, 315);
            this.SMSAuthIDTextBox.Name = "SMSAuthIDTextBox";
            this.SMSAuthIDTextBox.Size = new System.Drawing.Size(200, 26);
            this.SMSAuthIDTextBox.TabIndex = 16;
            // 
            // SMSAuthTokenTextBox
            // 
            this.SMSAuthTokenTextBox.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.SMSAuthTokenTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SMSAuthTokenTextBox.Font = new System.Drawing.Font("Open Sans", 10F);
            this.SMSAuthTokenTextBox.ForeColor = System.Drawing.Color.White;
            this.SMSAuthTokenTextBox.Location = new System.Drawing.Point(230, 345);
            this.SMSAuthTokenTextBox.Name = "SMSAuthTokenTextBox";
            this.SMSAuthTokenTextBox.Size = new System.Drawing.Size(200, 26);
            this.SMSAuthTokenTextBox.TabIndex = 17;
            // 
            // SMSPhoneNumberTextBox
            // 
            this.SMSPhoneNumberTextBox.BackColor = System.Drawing.Color.FromArgb(32, 81, 92);
            this.SMSPhoneNumberTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SMSPhoneNumberTextBox.Font = new System.Drawing.Font("Open Sans", 10F);
            this.SMSPhoneNumberTextBox.ForeColor = System.Drawing.Color.White;
            this.SMSPhoneNumberTextBox.Location = new System.Drawing.Point(230, 284);
            this.SMSPhoneNumberTextBox.Name = "SMSPhoneNumberTextBox";
            this.SMSPhoneNumberTextBox.Size = new System.Drawing.Size(200, 26);
            this.SMSPhoneNumberTextBox.TabIndex = 15;
            // 
            // SMSPhoneNumberLabel
            // 
            this.SMSPhoneNumberLabel.AutoSize = true;
            this.SMSPhoneNumberLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.SMSPhoneNumberLabel.Font = new System.Drawing.Font("Open Sans", 10F);
            this.SMSPhoneNumberLabel.ForeColor = System.Drawing.Color.White;
            this.SMSPhoneNumberLabel.Location = new System.Drawing.Point(117, 287);
            this.SMSPhoneNumberLabel.Name = "SMSPhoneNumberLabel";
            this.SMSPhoneNumberLabel.Size = new System.Drawing.Size(84, 19);
            this.SMSPhoneNumberLabel.TabIndex = 33;
            this.SMSPhoneNumberLabel.Text = "SMS Phone";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.toggleAlertsButton);
            this.panel1.Controls.Add(this.enableAlertsLabel);
            this.panel1.Controls.Add(this.subscribeButton);
            this.panel1.Controls.Add(this.unsubscribeButton);
            this.panel1.Controls.Add(this.alertsUpButton);
            this.panel1.Controls.Add(this.alertsDownButton);
            this.panel1.Controls.Add(this.contactsLabel);
            this.panel1.Location = new System.Drawing.Point(6, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(387, 496);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(27, 37, 39);
            this.panel3.Controls.Add(this.alertsEntryControl1);
            this.panel3.Location = new System.Drawing.Point(14, 87);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(361, 329);
            this.panel3.TabIndex = 0;
            // 
            // toggleAlertsButton
            // 
            this.toggleAlertsButton.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.toggleAlertsButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.alertsEnabled;
            this.toggleAlertsButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.toggleAlertsButton.FlatAppearance.BorderSize = 0;
            this.toggleAlertsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.toggleAlertsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.toggleAlertsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.toggleAlertsButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toggleAlertsButton.ForeColor = System.Drawing.Color.White;
            this.toggleAlertsButton.Location = new System.Drawing.Point(317, 11);
            this.toggleAlertsButton.Name = "toggleAlertsButton";
            this.toggleAlertsButton.Selected = false;
            this.toggleAlertsButton.Size = new System.Drawing.Size(53, 28);
            this.toggleAlertsButton.TabIndex = 1;
            this.toggleAlertsButton.UseVisualStyleBackColor = false;
            this.toggleAlertsButton.Click += new System.EventHandler(this.toggleAlertsButton_Click);
            // 
            // subscribeButton
            // 
            this.subscribeButton.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.subscribeButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.Add_person_button_unselected;
            this.subscribeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.subscribeButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.subscribeButton.FlatAppearance.BorderSize = 0;
            this.subscribeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.subscribeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.subscribeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.subscribeButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.subscribeButton.ForeColor = System.Drawing.Color.White;
            this.subscribeButton.Location = new System.Drawing.Point(21, 422);
            this.subscribeButton.Name = "subscribeButton";
            this.subscribeButton.Selected = false;
            this.subscribeButton.Size = new System.Drawing.Size(43, 37);
            this.subscribeButton.TabIndex = 3;
            this.subscribeButton.UseVisualStyleBackColor = false;
            this.subscribeButton.Click += new System.EventHandler(this.subscribeButton_Click);
            // 
            // unsubscribeButton
            // 
            this.unsubscribeButton.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.unsubscribeButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.Remove_person_button_unselected;
            this.unsubscribeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.unsubscribeButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.unsubscribeButton.FlatAppearance.BorderSize = 0;
            this.unsubscribeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.unsubscribeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.unsubscribeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.unsubscribeButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.unsubscribeButton.ForeColor = System.Drawing.Color.White;
            this.unsubscribeButton.Location = new System.Drawing.Point(65, 422);
            this.unsubscribeButton.Name = "unsubscribeButton";
            this.unsubscribeButton.Selected = false;
            this.unsubscribeButton.Size = new System.Drawing.Size(43, 37);
            this.unsubscribeButton.TabIndex = 4;
            this.unsubscribeButton.UseVisualStyleBackColor = false;
            this.unsubscribeButton.Click += new System.EventHandler(this.unsubscribeButton_Click);
            // 
            // alertsUpButton
            // 
            this.alertsUpButton.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.alertsUpButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.up_arrow;
            this.alertsUpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.alertsUpButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.alertsUpButton.FlatAppearance.BorderSize = 0;
            this.alertsUpButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.alertsUpButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.alertsUpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.alertsUpButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alertsUpButton.ForeColor = System.Drawing.Color.White;
            this.alertsUpButton.Location = new System.Drawing.Point(276, 426);
            this.alertsUpButton.Name = "alertsUpButton";
            this.alertsUpButton.Selected = false;
            this.alertsUpButton.Size = new System.Drawing.Size(43, 37);
            this.alertsUpButton.TabIndex = 5;
            this.alertsUpButton.UseVisualStyleBackColor = false;
            this.alertsUpButton.Click += new System.EventHandler(this.alertsUpButton_Click);
            // 
            // alertsDownButton
            // 
            this.alertsDownButton.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.alertsDownButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.down_arrow;
            this.alertsDownButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.alertsDownButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.alertsDownButton.FlatAppearance.BorderSize = 0;
            this.alertsDownButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.alertsDownButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.alertsDownButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.alertsDownButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alertsDownButton.ForeColor = System.Drawing.Color.White;
            this.alertsDownButton.Location = new System.Drawing.Point(320, 426);
            this.alertsDownButton.Name = "alertsDownButton";
            this.alertsDownButton.Selected = false;
            this.alertsDownButton.Size = new System.Drawing.Size(43, 37);
            this.alertsDownButton.TabIndex = 6;
            this.alertsDownButton.UseVisualStyleBackColor = false;
            this.alertsDownButton.Click += new System.EventHandler(this.alertsDownButton_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
            this.panel2.Controls.Add(this.firstNameTextbox);
            this.panel2.Controls.Add(this.lastNameTextbox);
            this.panel2.Controls.Add(this.alertsLabel);
            this.panel2.Controls.Add(this.crashCheckButton);
            this.panel2.Controls.Add(this.vibrationCheckButton);
            this.panel2.Controls.Add(this.machineErrorsCheckButton);
            this.panel2.Controls.Add(this.tempCheckButton);
            this.panel2.Controls.Add(this.humidityCheckButton);
            this.panel2.Controls.Add(this.ignoreWarningCheckButton);
            this.panel2.Controls.Add(this.ignoreWarningCheckButtonLabel);
            this.panel2.Controls.Add(this.luminanceCheckButton);
            this.panel2.Controls.Add(this.airPressureCheckButton);
            this.panel2.Controls.Add(this.phoneTextbox);
            this.panel2.Controls.Add(this.wirelessProviderCombo);
            this.panel2.Controls.Add(this.SMSProviderCombo);
            this.panel2.Controls.Add(this.SMSPhoneNumberTextBox);
            this.panel2.Controls.Add(this.SMSAuthIDTextBox);
            this.panel2.Controls.Add(this.SMSAuthTokenTextBox);
            this.panel2.Controls.Add(this.emailTextbox);
            this.panel2.Controls.Add(this.testTextButton);
            this.panel2.Controls.Add(this.editButton);
            this.panel2.Controls.Add(this.emailLabel);
            this.panel2.Controls.Add(this.emailErrorLabel);
            this.panel2.Controls.Add(this.errorLabel);
            this.panel2.Controls.Add(this.firstNameLabel);
            this.panel2.Controls.Add(this.airPressureCheckButtonLabel);
            this.panel2.Controls.Add(this.luminanceCheckButtonLabel);
            this.panel2.Controls.Add(this.tempCheckButtonLabel);
            this.panel2.Controls.Add(this.humidityCheckButtonLabel);
            this.panel2.Controls.Add(this.machineErrorsCheckButtonLabel);
            this.panel2.Controls.Add(this.vibrationCheckButtonLabel);
            this.panel2.Controls.Add(this.crashCheckButtonLabel);
            this.panel2.Controls.Add(this.phoneNumberLabel);
            this.panel2.Controls.Add(this.SMSPhoneNumberLabel);
            this.panel2.Controls.Add(this.AuthTokenLabel);
            this.panel2.Controls.Add(this.AuthIDLabel);
            this.panel2.Controls.Add(this.SMSProviderLabel);
            this.panel2.Controls.Add(this.carrierLabel);
            this.panel2.Controls.Add(this.lastNameLabel);
            this.panel2.Location = new System.Drawing.Point(401, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(442, 496);
            this.panel2.TabIndex = 1;
            // 
            // crashCheckButton
            // 
            this.crashCheckButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("crashCheckButton.BackgroundImage")));
            this.crashCheckButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.crashCheckButton.FlatAppearance.BorderSize = 0;
            this.crashCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.crashCheckButton.ForeColor = System.Drawing.Color.White;
            this.crashCheckButton.Location = new System.Drawing.Point(14, 90);
            this.crashCheckButton.Name = "crashCheckButton";
            this.crashCheckButton.Selected = false;
            this.crashCheckButton.Size = new System.Drawing.Size(18, 18);
            this.crashCheckButton.TabIndex = 3;
            this.crashCheckButton.UseVisualStyleBackColor = true;
            // 
            // vibrationCheckButton
            // 
            this.vibrationCheckButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("vibrationCheckButton.BackgroundImage")));
            this.vibrationCheckButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.vibrationCheckButton.FlatAppearance.BorderSize = 0;
            this.vibrationCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vibrationCheckButton.ForeColor = System.Drawing.Color.White;
            this.vibrationCheckButton.Location = new System.Drawing.Point(198, 90);
            this.vibrationCheckButton.Name = "vibrationCheckButton";
            this.vibrationCheckButton.Selected = false;
            this.vibrationCheckButton.Size = new System.Drawing.Size(18, 18);
            this.vibrationCheckButton.TabIndex = 4;
            this.vibrationCheckButton.UseVisualStyleBackColor = true;
            // 
            // machineErrorsCheckButton
            // 
            this.machineErrorsCheckButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("machineErrorsCheckButton.BackgroundImage")));
            this.machineErrorsCheckButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.machineErrorsCheckButton.FlatAppearance.BorderSize = 0;
            this.machineErrorsCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.machineErrorsCheckButton.ForeColor = System.Drawing.Color.White;
            this.machineErrorsCheckButton.Location = new System.Drawing.Point(14, 162);
            this.machineErrorsCheckButton.Name = "machineErrorsCheckButton";
            this.machineErrorsCheckButton.Selected = false;
            this.machineErrorsCheckButton.Size = new System.Drawing.Size(18, 18);
            this.machineErrorsCheckButton.TabIndex = 5;
            this.machineErrorsCheckButton.UseVisualStyleBackColor = true;
            // 
            // tempCheckButton
            // 
            this.tempCheckButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tempCheckButton.BackgroundImage")));
            this.tempCheckButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.tempCheckButton.FlatAppearance.BorderSize = 0;
            this.tempCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.tempCheckButton.ForeColor = System.Drawing.Color.White;
            this.tempCheckButton.Location = new System.Drawing.Point(14, 115);
            this.tempCheckButton.Name = "tempCheckButton";
            this.tempCheckButton.Selected = false;
            this.tempCheckButton.Size = new System.Drawing.Size(18, 18);
            this.tempCheckButton.TabIndex = 6;
            this.tempCheckButton.UseVisualStyleBackColor = true;
            // 
            // humidityCheckButton
            // 
            this.humidityCheckButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("humidityCheckButton.BackgroundImage")));
            this.humidityCheckButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.humidityCheckButton.FlatAppearance.BorderSize = 0;
            this.humidityCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.humidityCheckButton.ForeColor = System.Drawing.Color.White;
            this.humidityCheckButton.Location = new System.Drawing.Point(198, 115);
            this.humidityCheckButton.Name = "humidityCheckButton";
            this.humidityCheckButton.Selected = false;
            this.humidityCheckButton.Size = new System.Drawing.Size(18, 18);
            this.humidityCheckButton.TabIndex = 7;
            this.humidityCheckButton.UseVisualStyleBackColor = true;
            // 
            // ignoreWarningCheckButton
            // 
            this.ignoreWarningCheckButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ignoreWarningCheckButton.BackgroundImage")));
            this.ignoreWarningCheckButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ignoreWarningCheckButton.FlatAppearance.BorderSize = 0;
            this.ignoreWarningCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ignoreWarningCheckButton.ForeColor = System.Drawing.Color.White;
            this.ignoreWarningCheckButton.Location = new System.Drawing.Point(198, 163);
            this.ignoreWarningCheckButton.Name = "ignoreWarningCheckButton";
            this.ignoreWarningCheckButton.Selected = false;
            this.ignoreWarningCheckButton.Size = new System.Drawing.Size(18, 18);
            this.ignoreWarningCheckButton.TabIndex = 8;
            this.ignoreWarningCheckButton.UseVisualStyleBackColor = true;
            // 
            // ignoreWarningCheckButtonLabel
            // 
            this.ignoreWarningCheckButtonLabel.AutoSize = true;
            this.ignoreWarningCheckButtonLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ignoreWarningCheckButtonLabel.Location = new System.Drawing.Point(219, 163);
            this.ignoreWarningCheckButtonLabel.Name = "ignoreWarningCheckButtonLabel";
            this.ignoreWarningCheckButtonLabel.Size = new System.Drawing.Size(174, 18);
            this.ignoreWarningCheckButtonLabel.TabIndex = 9;
            this.ignoreWarningCheckButtonLabel.Text = "Ignore Warning-level Events";
            // 
            // luminanceCheckButton
            // 
            this.luminanceCheckButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("luminanceCheckButton.BackgroundImage")));
            this.luminanceCheckButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.luminanceCheckButton.FlatAppearance.BorderSize = 0;
            this.luminanceCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.luminanceCheckButton.ForeColor = System.Drawing.Color.White;
            this.luminanceCheckButton.Location = new System.Drawing.Point(14, 140);
            this.luminanceCheckButton.Name = "luminanceCheckButton";
            this.luminanceCheckButton.Selected = false;
            this.luminanceCheckButton.Size = new System.Drawing.Size(18, 18);
            this.luminanceCheckButton.TabIndex = 10;
            this.luminanceCheckButton.UseVisualStyleBackColor = true;
            // 
            // airPressureCheckButton
            // 
            this.airPressureCheckButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("airPressureCheckButton.BackgroundImage")));
            this.airPressureCheckButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.airPressureCheckButton.FlatAppearance.BorderSize = 0;
            this.airPressureCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.airPressureCheckButton.ForeColor = System.Drawing.Color.White;
            this.airPressureCheckButton.Location = new System.Drawing.Point(198, 140);
            this.airPressureCheckButton.Name = "airPressureCheckButton";
            this.airPressureCheckButton.Selected = false;
            this.airPressureCheckButton.Size = new System.Drawing.Size(18, 18);
            this.airPressureCheckButton.TabIndex = 11;
            this.airPressureCheckButton.UseVisualStyleBackColor = true;
            // 
            // testTextButton
            // 
            this.testTextButton.BackColor = System.Drawing.Color.FromArgb(18, 46, 53);
            this.testTextButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.testTextButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.testTextButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.testTextButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.testTextButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.testTextButton.Font = new System.Drawing.Font("Open Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.testTextButton.ForeColor = System.Drawing.Color.White;
            this.testTextButton.Location = new System.Drawing.Point(229, 440);
            this.testTextButton.Name = "testTextButton";
            this.testTextButton.Selected = false;
            this.testTextButton.Size = new System.Drawing.Size(126, 35);
            this.testTextButton.TabIndex = 19;
            this.testTextButton.Text = "Send Text Message";
            this.testTextButton.UseVisualStyleBackColor = false;
            this.testTextButton.Click += new System.EventHandler(this.testTextButton_Click);
            // 
            // editButton
            // 
            this.editButton.BackColor = System.Drawing.Color.FromArgb(0, 151, 186);
            this.editButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.editButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.editButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.editButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.editButton.Font = new System.Drawing.Font("Open Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editButton.ForeColor = System.Drawing.Color.White;
            this.editButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.editButton.Location = new System.Drawing.Point(364, 440);
            this.editButton.Name = "editButton";
            this.editButton.Selected = false;
            this.editButton.Size = new System.Drawing.Size(70, 35);
            this.editButton.TabIndex = 20;
            this.editButton.Text = "Save";
            this.editButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.editButton.UseVisualStyleBackColor = false;
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            // 
            // airPressureCheckButtonLabel
            // 
            this.airPressureCheckButtonLabel.AutoSize = true;
            this.airPressureCheckButtonLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.airPressureCheckButtonLabel.Location = new System.Drawing.Point(219, 140);
            this.airPressureCheckButtonLabel.Name = "airPressureCheckButtonLabel";
            this.airPressureCheckButtonLabel.Size = new System.Drawing.Size(79, 18);
            this.airPressureCheckButtonLabel.TabIndex = 25;
            this.airPressureCheckButtonLabel.Text = "Air Pressure";
            // 
            // luminanceCheckButtonLabel
            // 
            this.luminanceCheckButtonLabel.AutoSize = true;
            this.luminanceCheckButtonLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.luminanceCheckButtonLabel.Location = new System.Drawing.Point(35, 140);
            this.luminanceCheckButtonLabel.Name = "luminanceCheckButtonLabel";
            this.luminanceCheckButtonLabel.Size = new System.Drawing.Size(74, 18);
            this.luminanceCheckButtonLabel.TabIndex = 26;
            this.luminanceCheckButtonLabel.Text = "Luminance";
            // 
            // tempCheckButtonLabel
            // 
            this.tempCheckButtonLabel.AutoSize = true;
            this.tempCheckButtonLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tempCheckButtonLabel.Location = new System.Drawing.Point(35, 115);
            this.tempCheckButtonLabel.Name = "tempCheckButtonLabel";
            this.tempCheckButtonLabel.Size = new System.Drawing.Size(42, 18);
            this.tempCheckButtonLabel.TabIndex = 27;
            this.tempCheckButtonLabel.Text = "Temp";
            // 
            // humidityCheckButtonLabel
            // 
            this.humidityCheckButtonLabel.AutoSize = true;
            this.humidityCheckButtonLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.humidityCheckButtonLabel.Location = new System.Drawing.Point(219, 115);
            this.humidityCheckButtonLabel.Name = "humidityCheckButtonLabel";
            this.humidityCheckButtonLabel.Size = new System.Drawing.Size(64, 18);
            this.humidityCheckButtonLabel.TabIndex = 28;
            this.humidityCheckButtonLabel.Text = "Humidity";
            // 
            // machineErrorsCheckButtonLabel
            // 
            this.machineErrorsCheckButtonLabel.AutoSize = true;
            this.machineErrorsCheckButtonLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.machineErrorsCheckButtonLabel.Location = new System.Drawing.Point(35, 162);
            this.machineErrorsCheckButtonLabel.Name = "machineErrorsCheckButtonLabel";
            this.machineErrorsCheckButtonLabel.Size = new System.Drawing.Size(98, 18);
            this.machineErrorsCheckButtonLabel.TabIndex = 29;
            this.machineErrorsCheckButtonLabel.Text = "Machine Errors";
            // 
            // vibrationCheckButtonLabel
            // 
            this.vibrationCheckButtonLabel.AutoSize = true;
            this.vibrationCheckButtonLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vibrationCheckButtonLabel.Location = new System.Drawing.Point(219, 90);
            this.vibrationCheckButtonLabel.Name = "vibrationCheckButtonLabel";
            this.vibrationCheckButtonLabel.Size = new System.Drawing.Size(63, 18);
            this.vibrationCheckButtonLabel.TabIndex = 30;
            this.vibrationCheckButtonLabel.Text = "Vibration";
            // 
            // crashCheckButtonLabel
            // 
            this.crashCheckButtonLabel.AutoSize = true;
            this.crashCheckButtonLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.crashCheckButtonLabel.Location = new System.Drawing.Point(35, 90);
            this.crashCheckButtonLabel.Name = "crashCheckButtonLabel";
            this.crashCheckButtonLabel.Size = new System.Drawing.Size(42, 18);
            this.crashCheckButtonLabel.TabIndex = 31;
            this.crashCheckButtonLabel.Text = "Crash";
            // 
            // alertsEntryControl1
            // 
            this.alertsEntryControl1.BackColor = System.Drawing.Color.FromArgb(27, 37, 39);
            this.alertsEntryControl1.Location = new System.Drawing.Point(6, 6);
            this.alertsEntryControl1.Name = "alertsEntryControl1";
            this.alertsEntryControl1.Selected = false;
            this.alertsEntryControl1.Size = new System.Drawing.Size(347, 49);
            this.alertsEntryControl1.TabIndex = 0;
            this.alertsEntryControl1.Visible = false;
            // 
            // AlertsPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(18, 46, 53);
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "AlertsPanel";
            this.Size = new System.Drawing.Size(850, 516);
            this.Load += new System.EventHandler(this.AlertsPanel_Load);
            this.VisibleChanged += new System.EventHandler(this.AlertsPanel_VisibleChanged);
            this.Click += new System.EventHandler(this.AlertsPanel_Click);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AlertsPanel_Paint);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private CS_Common_Controls.CustomButton subscribeButton;
        private System.Windows.Forms.TextBox firstNameTextbox;
        private System.Windows.Forms.TextBox lastNameTextbox;
        private System.Windows.Forms.TextBox phoneTextbox;
        private System.Windows.Forms.TextBox emailTextbox;
        private System.Windows.Forms.Label firstNameLabel;
        private System.Windows.Forms.Label lastNameLabel;
        private System.Windows.Forms.Label phoneNumberLabel;
        private System.Windows.Forms.Label emailLabel;
        private CS_Common_Controls.CustomButton unsubscribeButton;
        private System.Windows.Forms.Label carrierLabel;
        private System.Windows.Forms.ComboBox wirelessProviderCombo;
        private System.Windows.Forms.Label enableAlertsLabel;
        private System.Windows.Forms.Label alertsLabel;
        private CS_Common_Controls.CustomButton toggleAlertsButton;
        private CS_Common_Controls.CustomButton editButton;
        private AlertsEntryControl alertsEntryControl1;
        private CS_Common_Controls.CustomButton alertsUpButton;
        private CS_Common_Controls.CustomButton alertsDownButton;
        private System.Windows.Forms.Label contactsLabel;
        private System.Windows.Forms.Label errorLabel;
        private System.Windows.Forms.Label emailErrorLabel;
        private CS_Common_Controls.CustomButton testTextButton;
        private System.Windows.Forms.Label SMSProviderLabel;
        private System.Windows.Forms.ComboBox SMSProviderCombo;
        private System.Windows.Forms.Label AuthIDLabel;
        private System.Windows.Forms.Label AuthTokenLabel;
        private System.Windows.Forms.TextBox SMSAuthIDTextBox;
        private System.Windows.Forms.TextBox SMSAuthTokenTextBox;
        private System.Windows.Forms.TextBox SMSPhoneNumberTextBox;
        private System.Windows.Forms.Label SMSPhoneNumberLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label crashCheckButtonLabel;
        private CS_Common_Controls.CustomCheckBox crashCheckButton;
        private System.Windows.Forms.Label machineErrorsCheckButtonLabel;
        private CS_Common_Controls.CustomCheckBox machineErrorsCheckButton;
        private System.Windows.Forms.Label vibrationCheckButtonLabel;
        private CS_Common_Controls.CustomCheckBox vibrationCheckButton;
        private System.Windows.Forms.Label ignoreWarningCheckButtonLabel;
        private CS_Common_Controls.CustomCheckBox ignoreWarningCheckButton;
        private System.Windows.Forms.Label humidityCheckButtonLabel;
        private CS_Common_Controls.CustomCheckBox humidityCheckButton;
        private System.Windows.Forms.Label tempCheckButtonLabel;
        private CS_Common_Controls.CustomCheckBox tempCheckButton;
        private System.Windows.Forms.Label airPressureCheckButtonLabel;
        private CS_Common_Controls.CustomCheckBox airPressureCheckButton;
        private System.Windows.Forms.Label luminanceCheckButtonLabel;
        private CS_Common_Controls.CustomCheckBox luminanceCheckButton;
    }
}
