/*
 * Provides a settings panel with two day counters for the system settings' database retention
 * values: databaseFilteringPeriod maps to DatabaseMgmtCompressDays and databaseCleaningPeriod maps
 * to DatabaseMgmtDeleteDays. The counters are registered with shared limits taken from the
 * overridden range properties. Settings is then bound to SettingsManager.Settings.System with a
 * change handler attached, and values are copied between that object and the counters in either
 * direction, with fixed defaults available as a reset. The constructor replaces the designer's
 * header font and English captions with resource strings before FinalizeConstructor runs.
 */
namespace MachineMonitoringHub
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using CS_Tools;
    using CS_Common_Controls;

    /// <summary>
    /// This class controls the database management settings.
    /// </summary>
    public class SettingsDatabaseControl : SettingsBaseUserControl<SystemSettingsManager>
    {
        #region Variables (8)

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The database management label.
        /// </summary>
        private Label databaseManagementLabel;

        /// <summary>
        /// The database filter label.
        /// </summary>
        private Label databaseFilterLabel;

        /// <summary>
        /// The database cleaning label.
        /// </summary>
        private Label databaseCleaningLabel;

        /// <summary>
        /// The database filtering period.
        /// </summary>
        private CustomNumericUpDown databaseFilteringPeriod;

        /// <summary>
        /// The units days label.
        /// </summary>
        private Label unitsDaysLabel;

        /// <summary>
        /// The database cleaning period.
        /// </summary>
        private CustomNumericUpDown databaseCleaningPeriod;

        /// <summary>
        /// The units days label 2.
        /// </summary>
        private Label unitsDaysLabel2;

        #endregion Variables

        #region Properties (7)
        
        /// <summary>
        /// Gets the sensor ID
        /// </summary>
        public override int SensorID
        { 
            get { return -1; }
        }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        public override decimal DefaultValue
        { get { return 1; } }

        /// <summary>
        /// Gets the decimal places.
        /// </summary>
        public override int DecimalPlaces
        { get { return 0; } }

        /// <summary>
        /// Gets the increment.
        /// </summary>
        public override decimal Increment
        { get { return 1; } }

        /// <summary>
        /// Gets the maximum.
        /// </summary>
        public override decimal Maximum
        { get { return 365; } }

        /// <summary>
        /// Gets the minimum.
        /// </summary>
        public override decimal Minimum 
        { get { return 0; } }

        /// <summary>
        /// Gets the boundry.
        /// </summary>
        public override decimal Boundry
        { get { return 0; } }

        #endregion Properties

        // -------------------------------------------------------

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsDatabaseControl"/> class.
        /// </summary>
        public SettingsDatabaseControl()
        {
            // InitializeComponent must run first because the lines after it assign to the labels
            // it creates. The 12 pt font then replaces the designer's 14.25 pt, and the resource
            // strings replace the designer's fixed captions.
            InitializeComponent();
            databaseManagementLabel.Font = new Font("Open Sans", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            databaseManagementLabel.Text = Properties.Resources.AdvancedDatabaseMgmtStr;
            databaseCleaningLabel.Text = Properties.Resources.SystemSettingsDeleteDataStr;
            databaseFilterLabel.Text = Properties.Resources.SystemSettingsFilterDataStr;
            unitsDaysLabel.Text = Properties.Resources.SystemSettingsLabelDaysStr;
            unitsDaysLabel2.Text = Properties.Resources.SystemSettingsLabelDaysStr;
            FinalizeConstructor();
        }

        #endregion Constructors

        #region Methods (7)

        // Protected Methods (6) 

        /// <summary>
        /// Set the default settings values.
        /// </summary>
        protected override void doInitializeControls()
        {
            // Both counters get identical limits from the properties above: a range of 0 to 365,
            // step 1, no decimal places, default 1, and Boundry 0 for both boundary arguments. A
            // false return from Add is only logged with the control's name, and setup continues
            // with the other counter.
            if (!this._LinkedNumericControls.Add(this.databaseCleaningPeriod, Boundry, Boundry, DefaultValue, Maximum, Minimum, Increment, DecimalPlaces))
            {
                Log.Global.DevErr("databaseCleaningPeriod");
            }
            if (!this._LinkedNumericControls.Add(this.databaseFilteringPeriod, Boundry, Boundry, DefaultValue, Maximum, Minimum, Increment, DecimalPlaces))
            {
                Log.Global.DevErr("databaseFilteringPeriod");
            }
        }

        /// <summary>
        /// Apply the system settings to the local settings variable
        /// </summary>
        protected override bool doAssignSettings()
        {
            // Any exception while reading the manager or subscribing is logged and reported as
            // false instead of propagating to the caller.
            try
            {
                Settings = SettingsManager.Settings.System;
                // The handler is attached after the assignment so it listens to the object now
                // held in Settings.
                Settings.PropertyChanged += Settings_PropertyChanged;
                return true;
            }
            catch(Exception exc)
            {
                Log.Global.StdDevErr(exc, "Failed because: ");
                return false;
            }
        }

        /// <summary>
        /// Store the current control value to the settings variable
        /// </summary>
        protected override void doControlsToSettings()
        {
            // The cast to int drops any fraction of the decimal counter value. With zero decimal
            // places the counters hold whole numbers, so 60 stays 60.
            Settings.DatabaseMgmtCompressDays = (int)databaseFilteringPeriod.Value;
            Settings.DatabaseMgmtDeleteDays = (int)databaseCleaningPeriod.Value;
        }

        /// <summary>
        /// Set the current control based on the settings variable
        /// </summary>
        protected override void doSettingsToControls()
        {
            // This is the reverse of doControlsToSettings with the same pairing: the compress days
            // go to the filtering counter, and the delete days go to the cleaning counter.
            CommonControlTools.SetNumericUpDown(ref databaseFilteringPeriod, Settings.DatabaseMgmtCompressDays);
            CommonControlTools.SetNumericUpDown(ref databaseCleaningPeriod, Settings.DatabaseMgmtDeleteDays);
        }

        /// <summary>
        /// Set the defaults to the settings variable
        /// </summary>
        protected override void doSetDefaults()
        {
            // These defaults of 60 and 90 lie within the 0 to 365 range. They differ from the
            // counters' DefaultValue of 1 and from the designer's initial values of 14 and 30.
            Settings.DatabaseMgmtCompressDays = 60;
            Settings.DatabaseMgmtDeleteDays = 90;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this check skips the call unless
            // something else sets it. base.Dispose runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.databaseManagementLabel = new System.Windows.Forms.Label();
            this.databaseFilteringPeriod = new CS_Common_Controls.CustomNumericUpDown();
            this.unitsDaysLabel = new System.Windows.Forms.Label();
            this.databaseCleaningPeriod = new CS_Common_Controls.CustomNumericUpDown();
            this.unitsDaysLabel2 = new System.Windows.Forms.Label();
            this.databaseFilterLabel = new System.Windows.Forms.Label();
            this.databaseCleaningLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.databaseFilteringPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseCleaningPeriod)).BeginInit();
            this.SuspendLayout();
            // 
            // databaseManagementLabel
            // 
            this.databaseManagementLabel.AutoSize = true;
            this.databaseManagementLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.databaseManagementLabel.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.databaseManagementLabel.ForeColor = System.Drawing.Color.White;
            this.databaseManagementLabel.Location = new System.Drawing.Point(3, 4);
            this.databaseManagementLabel.Name = "databaseManagementLabel";
            this.databaseManagementLabel.Size = new System.Drawing.Size(160, 26);
            this.databaseManagementLabel.TabIndex = 38;
            this.databaseManagementLabel.Text = "Database Mgmt.";
            // 
            // databaseFilteringPeriod
            // 
            this.databaseFilteringPeriod.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(81)))), ((int)(((byte)(92)))));
            this.databaseFilteringPeriod.DecimalPlaces = 0;
            this.databaseFilteringPeriod.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.databaseFilteringPeriod.Location = new System.Drawing.Point(17, 79);
            this.databaseFilteringPeriod.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this.databaseFilteringPeriod.Name = "databaseFilteringPeriod";
            this.databaseFilteringPeriod.Size = new System.Drawing.Size(63, 25);
            this.databaseFilteringPeriod.TabIndex = 39;
            this.databaseFilteringPeriod.Value = new decimal(new int[] {
            14,
            0,
            0,
            0});
            // 
            // unitsDaysLabel
            // 
            this.unitsDaysLabel.AutoSize = true;
            this.unitsDaysLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.unitsDaysLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.unitsDaysLabel.ForeColor = System.Drawing.Color.White;
            this.unitsDaysLabel.Location = new System.Drawing.Point(93, 82);
            this.unitsDaysLabel.Margin = new System.Windows.Forms.Padding(0);
            this.unitsDaysLabel.Name = "unitsDaysLabel";
            this.unitsDaysLabel.Size = new System.Drawing.Size(37, 18);
            this.unitsDaysLabel.TabIndex = 47;
            this.unitsDaysLabel.Text = "Days";
            // 
            // databaseCleaningPeriod
            // 
            this.databaseCleaningPeriod.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(81)))), ((int)(((byte)(92)))));
            this.databaseCleaningPeriod.DecimalPlaces = 0;
            this.databaseCleaningPeriod.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.databaseCleaningPeriod.Location = new System.Drawing.Point(17, 139);
            this.databaseCleaningPeriod.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this.databaseCleaningPeriod.Name = "databaseCleaningPeriod";
            this.databaseCleaningPeriod.Size = new System.Drawing.Size(63, 25);
            this.databaseCleaningPeriod.TabIndex = 40;
            this.databaseCleaningPeriod.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // unitsDaysLabel2
            // 
            this.unitsDaysLabel2.AutoSize = true;
            this.unitsDaysLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.unitsDaysLabel2.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.unitsDaysLabel2.ForeColor = System.Drawing.Color.White;
            this.unitsDaysLabel2.Location = new System.Drawing.Point(93, 141);
            this.unitsDaysLabel2.Margin = new System.Windows.Forms.Padding(0);
            this.unitsDaysLabel2.Name = "unitsDaysLabel2";
            this.unitsDaysLabel2.Size = new System.Drawing.Size(37, 18);
            this.unitsDaysLabel2.TabIndex = 46;
            this.unitsDaysLabel2.Text = "Days";
            // 
            // databaseFilterLabel
            // 
            this.databaseFilterLabel.AutoSize = true;
            this.databaseFilterLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.databaseFilterLabel.Font = new System.Drawing.Font("Open Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.databaseFilterLabel.ForeColor = System.Drawing.Color.White;
            this.databaseFilterLabel.Location = new System.Drawing.Point(14, 45);
            this.databaseFilterLabel.Margin = new System.Windows.Forms.Padding(0);
            this.databaseFilterLabel.Name = "databaseFilterLabel";
            this.databaseFilterLabel.Size = new System.Drawing.Size(111, 30);
            this.databaseFilterLabel.TabIndex = 41;
            this.databaseFilterLabel.Text = "Compress data after\r\nthis period";
            // 
            // databaseCleaningLabel
            // 
            this.databaseCleaningLabel.AutoSize = true;
            this.databaseCleaningLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.databaseCleaningLabel.Font = new System.Drawing.Font("Open Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.databaseCleaningLabel.ForeColor = System.Drawing.Color.White;
            this.databaseCleaningLabel.Location = new System.Drawing.Point(14, 105);
            this.databaseCleaningLabel.Margin = new System.Windows.Forms.Padding(0);
            this.databaseCleaningLabel.Name = "databaseCleaningLabel";
            this.databaseCleaningLabel.Size = new System.Drawing.Size(93, 30);
            this.databaseCleaningLabel.TabIndex = 42;
            this.databaseCleaningLabel.Text = "Delete data after\r\nthis period";
            // 
            // SettingsDatabaseMngmtControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.Controls.Add(this.databaseManagementLabel);
            this.Controls.Add(this.databaseFilteringPeriod);
            this.Controls.Add(this.unitsDaysLabel);
            this.Controls.Add(this.databaseCleaningLabel);
            this.Controls.Add(this.databaseCleaningPeriod);
            this.Controls.Add(this.databaseFilterLabel);
            this.Controls.Add(this.unitsDaysLabel2);
            this.Name = "SettingsDatabaseMngmtControl";
            this.Size = new System.Drawing.Size(206, 193);
            ((System.ComponentModel.ISupportInitialize)(this.databaseFilteringPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseCleaningPeriod)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Methods
    }
}
