/*
 * A Windows Forms row control that shows one alert recipient's full name and six icons, one for
 * each alert category, lit when that category is enabled. It also declares the serializable
 * recipient data class and a mobile carrier record. The recipient data comes from the constructor,
 * or a default entry is built in Load if none was given. Paint picks the background from the
 * selection flag and swaps each icon's image to match its flag. Clicks on any icon are passed on
 * as clicks on the row, which marks it selected, raises OnChildSelected and repaints.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MachineMonitoringHub
{
    public class AlertsEntryControl : UserControl
    {
        /// <summary>
        /// Paint reads this without a null check, so it must be set, by the constructor or by Load,
        /// before the first paint.
        /// </summary>
        private AlertsEntryData m_alerts_entry_data;
        public AlertsEntryData alertsDataEntry { get { return m_alerts_entry_data; } }

        private bool _selected = false;
        /// <summary>
        /// The setter only stores the flag and does not repaint, so a new value shows on the next
        /// paint. This code only ever sets it to true itself, so clearing it is left to callers.
        /// </summary>
        public Boolean Selected { get { return _selected; } set { _selected = value; } }

        private PictureBox crashPictureBox;
        private PictureBox VibrationPictureBox;
        private PictureBox TempPictureBox;
        private PictureBox HumidityPictureBox;
        private PictureBox airPressurePictureBox;
        private PictureBox luminancePictureBox;
        private IContainer components = null;

        /// <summary>
        /// Each on/off pair is loaded once per instance, and Paint picks one image from the pair
        /// according to the matching boolean in the data.
        /// </summary>
        Image zramOn = Properties.Resources.UserIcon_Crash_on;
        Image zramOff = Properties.Resources.UserIcon_Crash_off;
        Image vibrationOn = Properties.Resources.UserIcon_Vib_on;
        Image vibrationOff = Properties.Resources.UserIcon_Vib_off;
        Image temperatureOn = Properties.Resources.UserIcon_Temp_on;
        Image temperatureOff = Properties.Resources.UserIcon_Temp_off;
        Image humidityOn = Properties.Resources.UserIcon_Humid_on;
        Image humidityOff = Properties.Resources.UserIcon_Humid_off;
        Image airPressureOn = Properties.Resources.UserIcon_Pressure_on;
        Image airPressureOff = Properties.Resources.UserIcon_Pressure_off;
        Image luminanceOn = Properties.Resources.UserIcon_Luminance_on;
        Image luminanceOff = Properties.Resources.UserIcon_Luminance_off;

        public AlertsEntryControl() { InitializeComponent(); }
        public AlertsEntryControl(AlertsEntryData t_alerts_entry_data)
        {
            InitializeComponent();
            m_alerts_entry_data = t_alerts_entry_data;
        }
        /// <summary>
        /// Builds a placeholder entry when the parameterless constructor was used, so that Paint
        /// always has data to draw.
        /// </summary>
        private void AlertsEntryControl_Load(object sender, EventArgs e)
        {
            if (m_alerts_entry_data == null)
            {
                m_alerts_entry_data = new AlertsEntryData();
                m_alerts_entry_data.firstName = Properties.Resources.AlertsPanelNewEntry1Str;
                m_alerts_entry_data.lastName = Properties.Resources.AlertsPanelNewEntry2Str;
            }

            // These values replace the 354x50 size set in InitializeComponent.
            Width = 347;
            Height = 49;

            // Without this, clicks landing on an icon would reach only the PictureBox and would
            // never select the row.
            crashPictureBox.Click += new System.EventHandler(child_Click);
            VibrationPictureBox.Click += new System.EventHandler(child_Click);
            TempPictureBox.Click += new System.EventHandler(child_Click);
            HumidityPictureBox.Click += new System.EventHandler(child_Click);
            airPressurePictureBox.Click += new System.EventHandler(child_Click);
            luminancePictureBox.Click += new System.EventHandler(child_Click);
        }

        /// <summary>
        /// These are static, so every row shares one format object and both fonts. Only
        /// fontLongStatus is used in drawing.
        /// </summary>
        private static StringFormat formatStatus = new StringFormat();
        private static Font fontStatus = new Font("Open Sans", 26);
        private static Font fontLongStatus = new Font("Open Sans", 16);

        #region EVENTS
        private EventHandler OnChildSelectedEvent;
        public event EventHandler OnChildSelected
        {
            // This is a lock-free add: it reads the current delegate, combines it with the new
            // handler and publishes the result only if the field is unchanged. Otherwise it
            // retries with the newer value. The remove accessor below follows the same pattern.
            add { EventHandler handler = OnChildSelectedEvent; EventHandler OnChildSelectedIfNotNull; do { OnChildSelectedIfNotNull = handler; EventHandler desired = (EventHandler)Delegate.Combine(OnChildSelectedIfNotNull, value); handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref OnChildSelectedEvent, desired, OnChildSelectedIfNotNull); } while (handler != OnChildSelectedIfNotNull); }
            remove { EventHandler handler = OnChildSelectedEvent; EventHandler OnChildSelectedIfNotNull; do { OnChildSelectedIfNotNull = handler; EventHandler desired = (EventHandler)Delegate.Remove(OnChildSelectedIfNotNull, value); handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref OnChildSelectedEvent, desired, OnChildSelectedIfNotNull); } while (handler != OnChildSelectedIfNotNull); }
        }


        private void AlertsEntryControl_Click(object sender, EventArgs e)
        {
            _selected = true;
            // Subscribers receive this control as the sender, so a parent can tell which row was
            // chosen.
            if (OnChildSelectedEvent != null) OnChildSelectedEvent(this, e);
            // Refresh repaints at once, so the new background color appears immediately.
            Refresh();
        }
        #endregion

        private void AlertsEntryControl_Paint(object sender, PaintEventArgs e)
        {
            // The background is chosen on every paint, so setting Selected and invalidating the
            // row is enough to change its look.
            if (_selected) BackColor = Color.FromArgb(67, 77, 79);
            else BackColor = Color.FromArgb(27, 37, 39);

            Rectangle full = new Rectangle(6, 12, 200, 26);

            // String concatenation treats null as empty, so a first name of "Ann" with a null last
            // name draws as "Ann ".
            String name = m_alerts_entry_data.firstName + " " + m_alerts_entry_data.lastName;
            e.Graphics.DrawString(name, fontLongStatus, Brushes.White, full, formatStatus);

            // Only the six alert flags affect the row's look. Contact, SMS and event fields are
            // never drawn.
            if (m_alerts_entry_data.crashAlerts)
            {
                crashPictureBox.BackgroundImage = zramOn;
            }
            else
            {
                crashPictureBox.BackgroundImage = zramOff;
            }
            if (m_alerts_entry_data.vibrationAlerts)
            {
                VibrationPictureBox.BackgroundImage = vibrationOn;
            }
            else
            {
                VibrationPictureBox.BackgroundImage = vibrationOff;
            }
            if (m_alerts_entry_data.tempAlerts)
            {
                TempPictureBox.BackgroundImage = temperatureOn;
            }
            else
            {
                TempPictureBox.BackgroundImage = temperatureOff;
            }
            if (m_alerts_entry_data.humidityAlerts)
            {
                HumidityPictureBox.BackgroundImage = humidityOn;
            }
            else
            {
                HumidityPictureBox.BackgroundImage = humidityOff;
            }
            if (m_alerts_entry_data.airPressureAlerts)
            {
                airPressurePictureBox.BackgroundImage = airPressureOn;
            }
            else
            {
                airPressurePictureBox.BackgroundImage = airPressureOff;
            }

            if (m_alerts_entry_data.luminanceAlerts)
            {
                luminancePictureBox.BackgroundImage = luminanceOn;
            }
            else
            {
                luminancePictureBox.BackgroundImage = luminanceOff;
            }
        }

        /// <summary>
        /// OnClick raises this control's Click event, which runs AlertsEntryControl_Click just as a
        /// click on the background does.
        /// </summary>
        private void child_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

        /// <summary>
        /// This disposes only the components container, which InitializeComponent never fills.
        /// Child controls are released by base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            crashPictureBox = new PictureBox();
            VibrationPictureBox = new PictureBox();
            TempPictureBox = new PictureBox();
            HumidityPictureBox = new PictureBox();
            airPressurePictureBox = new PictureBox();
            luminancePictureBox = new PictureBox();
            ((ISupportInitialize)crashPictureBox).BeginInit();
            ((ISupportInitialize)VibrationPictureBox).BeginInit();
            ((ISupportInitialize)TempPictureBox).BeginInit();
            ((ISupportInitialize)HumidityPictureBox).BeginInit();
            ((ISupportInitialize)airPressurePictureBox).BeginInit();
            ((ISupportInitialize)luminancePictureBox).BeginInit();
            SuspendLayout();
            // 
            // crashPictureBox
            // 
            crashPictureBox.BackgroundImage = Properties.Resources.UserIcon_Crash_off;
            crashPictureBox.BackgroundImageLayout = ImageLayout.Center;
            crashPictureBox.Location = new Point(171, 12);
            crashPictureBox.Name = "crashPictureBox";
            crashPictureBox.Size = new Size(27, 24);
            crashPictureBox.TabIndex = 1;
            crashPictureBox.TabStop = false;
            // 
            // VibrationPictureBox
            // 
            VibrationPictureBox.BackgroundImage = Properties.Resources.UserIcon_Vib_off;
            VibrationPictureBox.BackgroundImageLayout = ImageLayout.Center;
            VibrationPictureBox.Location = new Point(201, 12);
            VibrationPictureBox.Name = "VibrationPictureBox";
            VibrationPictureBox.Size = new Size(27, 24);
            VibrationPictureBox.TabIndex = 2;
            VibrationPictureBox.TabStop = false;
            // 
            // TempPictureBox
            // 
            TempPictureBox.BackgroundImage = Properties.Resources.UserIcon_Temp_off;
            TempPictureBox.BackgroundImageLayout = ImageLayout.Center;
            TempPictureBox.Location = new Point(231, 12);
            TempPictureBox.Name = "TempPictureBox";
            TempPictureBox.Size = new Size(27, 24);
            TempPictureBox.TabIndex = 3;
            TempPictureBox.TabStop = false;
            // 
            // HumidityPictureBox
            // 
            HumidityPictureBox.BackgroundImage = Properties.Resources.UserIcon_Humid_off;
            HumidityPictureBox.BackgroundImageLayout = ImageLayout.Center;
            HumidityPictureBox.Location = new Point(261, 12);
            HumidityPictureBox.Name = "HumidityPictureBox";
            HumidityPictureBox.Size = new Size(27, 24);
            HumidityPictureBox.TabIndex = 4;
            HumidityPictureBox.TabStop = false;
            // 
            // airPressurePictureBox
            // 
            airPressurePictureBox.BackgroundImage = Properties.Resources.UserIcon_Pressure_off;
            airPressurePictureBox.BackgroundImageLayout = ImageLayout.Center;
            airPressurePictureBox.Location = new Point(291, 12);
            airPressurePictureBox.Name = "airPressurePictureBox";
            airPressurePictureBox.Size = new Size(27, 24);
            airPressurePictureBox.TabIndex = 5;
            airPressurePictureBox.TabStop = false;
            // 
            // luminancePictureBox
            // 
            luminancePictureBox.BackgroundImage = Properties.Resources.UserIcon_Luminance_off;
            luminancePictureBox.BackgroundImageLayout = ImageLayout.Center;
            luminancePictureBox.Location = new Point(321, 12);
            luminancePictureBox.Name = "luminancePictureBox";
            luminancePictureBox.Size = new Size(27, 24);
            luminancePictureBox.TabIndex = 6;
            luminancePictureBox.TabStop = false;
            // 
            // AlertsEntryControl
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(27, 37, 39);
            Controls.Add(luminancePictureBox);
            Controls.Add(airPressurePictureBox);
            Controls.Add(HumidityPictureBox);
            Controls.Add(TempPictureBox);
            Controls.Add(VibrationPictureBox);
            Controls.Add(crashPictureBox);
            Name = "AlertsEntryControl";
            Size = new Size(354, 50);
            Load += new System.EventHandler(AlertsEntryControl_Load);
            Click += new System.EventHandler(AlertsEntryControl_Click);
            Paint += new PaintEventHandler(AlertsEntryControl_Paint);
            ((ISupportInitialize)crashPictureBox).EndInit();
            ((ISupportInitialize)VibrationPictureBox).EndInit();
            ((ISupportInitialize)TempPictureBox).EndInit();
            ((ISupportInitialize)HumidityPictureBox).EndInit();
            ((ISupportInitialize)airPressurePictureBox).EndInit();
            ((ISupportInitialize)luminancePictureBox).EndInit();
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// Public fields and the Serializable attribute let the whole entry be persisted as a plain
    /// record. The six *Alerts flags drive the icons in AlertsEntryControl.
    /// </summary>
    [Serializable]
    public class AlertsEntryData
    {
        public String firstName;
        public String lastName;
        public String phoneNumber;
        public String carrier;
        public String email;
        public bool crashAlerts;
        public bool vibrationAlerts;
        public bool tempAlerts;
        public bool humidityAlerts;
        public bool airPressureAlerts;
        public bool luminanceAlerts;

        public bool ignoreWarningEvents;
        public bool machineEvents;


        //Custom SMS Messaging Providers
        public String SMSProvider;
        public String SMSAuthIdNexmo;
        public String SMSAuthTokenNexmo;
        public String SMSPhoneNumberNexmo;

        public String SMSAuthIdTwilio;
        public String SMSAuthTokenTwilio;
        public String SMSPhoneNumberTwilio;

    }


    /// <summary>
    /// A carrier record holding an email value, the expected digit count of a phone number and a
    /// format string for it. Nothing in the control above reads this class.
    /// </summary>
    [Serializable]
    public class AlertsMobileProviders
    {
        public String carrier;
        public String email;
        public int phoneNumberLength;
        public String phoneNumberFormat;
    }
}
