/*
 * Shows one row of the history list: an icon chosen from the event id, the message, a timestamp,
 * and a separator line drawn underneath. The parameterised constructor picks the icon once and
 * puts it in eventIcon. Mouse activity on the row and its child controls is relayed through three
 * public events that carry the row as sender. A parent such as HistoryControl can therefore
 * restyle rows and react to clicks without wiring each child. Each paint refits the message font
 * to the label's width.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Timers;
using CS_PulseEC_Interface;
using CS_Common_Controls;



namespace MachineMonitoringHub
{
    public partial class HistoryEntryControl : UserControl
    {
        /// <summary>
        /// Shared by all rows; the paint handler reassigns fontTime to the timestamp label on every
        /// paint.
        /// </summary>
        private static Font fontMessage = new Font("Open Sans", 12.0f);
        private static Font fontTime = new Font("Open Sans", 10.0f);

        /// <summary>
        /// The parameterless constructor changes this field without touching eventIcon, so that row
        /// still shows the image set in the designer.
        /// </summary>
        private Image _entryIcon = Properties.Resources.Settings_Icon;
        /// <summary>
        /// Stays zero until the parameterised constructor stores the real id; read back through
        /// errorType.
        /// </summary>
        private EcTypes.Event_ID _errorType = 0x00;

        /// <summary>
        /// Placeholder row with fixed sample text.
        /// </summary>
        public HistoryEntryControl()
        {
            this.InitializeComponent();
            this.logLabel.Text = "Empty Log Entry";
            this.timestampLabel.Text = "0000-00-00 00-00-00.000";
            this._entryIcon = Properties.Resources.buttonSettings;
        }

        /// <summary>
        /// t_timestamp must not be null, because ToString is called on it.
        /// </summary>
        public HistoryEntryControl(EcTypes.Event_ID t_log_enum, String t_log, String t_timestamp)
        {

            this.InitializeComponent();
            this.logLabel.Text = t_log;
            this.timestampLabel.Text = t_timestamp.ToString();
            _errorType = t_log_enum;

            // Maps each sensor family and severity to its icon. High and low variants share their
            // family's icon, and so do the one-hour and 24-hour swing cases. Any id not listed
            // falls to the default icon.
            switch (t_log_enum)
            {
                case EcTypes.Event_ID.SensorZRamWarning:
                    _entryIcon = Properties.Resources.Crash_Warning;
                    break;

                case EcTypes.Event_ID.SensorZRamCritical:
                    _entryIcon = Properties.Resources.Crash_Critical;
                    break;

                case EcTypes.Event_ID.SensorBaseWarning:
                    _entryIcon = Properties.Resources.Vibration_Warning;
                    break;

                case EcTypes.Event_ID.SensorBaseCritical:
                    _entryIcon = Properties.Resources.Vibration_Critical;
                    break;

                case EcTypes.Event_ID.SensorTempHighWarning:
                case EcTypes.Event_ID.SensorTempLowWarning:
                    _entryIcon = Properties.Resources.Temperature_Warning;
                    break;

                case EcTypes.Event_ID.SensorTempHighCritical:
                case EcTypes.Event_ID.SensorTempLowCritical:
                case EcTypes.Event_ID.SensorTempSwing1HrCritical:
                case EcTypes.Event_ID.SensorTempSwing24HrCritical:
                    _entryIcon = Properties.Resources.Temperature_Critical;
                    break;

                case EcTypes.Event_ID.SensorHumidityWarning:
                    _entryIcon = Properties.Resources.Humidity_Warning;
                    break;

                case EcTypes.Event_ID.SensorHumidityCritical:
                    _entryIcon = Properties.Resources.Humidity_Critical;
                    break;

                case EcTypes.Event_ID.SensorAirPressureHighWarning:
                case EcTypes.Event_ID.SensorAirPressureLowWarning:
                    _entryIcon = Properties.Resources.AirPressure_Warning;
                    break;

                case EcTypes.Event_ID.SensorAirPressureHighCritical:
                case EcTypes.Event_ID.SensorAirPressureLowCritical:
                    _entryIcon = Properties.Resources.AirPressure_Critical;
                    break;

                case EcTypes.Event_ID.SensorLuminanceLowWarning:
                case EcTypes.Event_ID.SensorLuminanceHighWarning:
                    _entryIcon = Properties.Resources.Luminance_Warning;
                    break;

                case EcTypes.Event_ID.SensorLuminanceLowCritical:
                case EcTypes.Event_ID.SensorLuminanceHighCritical:
                    _entryIcon = Properties.Resources.Luminance_Critical;
                    break;

                case EcTypes.Event_ID.ZRamDisconnected:
                    _entryIcon = Properties.Resources.Crash_Disconnected;
                    break;

                case EcTypes.Event_ID.BaseDisconnected:
                    _entryIcon = Properties.Resources.Vibration_Disconnected;
                    break;

                case EcTypes.Event_ID.TempDisconnected:
                    _entryIcon = Properties.Resources.Temperature_Disconnected;
                    break;

                case EcTypes.Event_ID.HumidityDisconnected:
                    _entryIcon = Properties.Resources.Humidity_Disconnected;
                    break;

                case EcTypes.Event_ID.AirPressureDisconnected:
                    _entryIcon = Properties.Resources.AirPressure_Disconnected;
                    break;

                case EcTypes.Event_ID.LuminanceDisconnected:
                    _entryIcon = Properties.Resources.Luminance_Disconnected;
                    break;


                case EcTypes.Event_ID.I2CLockupError:
                case EcTypes.Event_ID.I2CError:
                    _entryIcon = Properties.Resources.Sensor_bus_status_critical;
                    break;

                // The four part-program events share one resource, converted with ToBitmap so it
                // can be stored as an Image.
                case EcTypes.Event_ID.PartProgramOpened:
                case EcTypes.Event_ID.PartProgramClosed:
                case EcTypes.Event_ID.PartProgramStarted:
                case EcTypes.Event_ID.PartProgramStopped:
                    _entryIcon = Properties.Resources.PCDMIS.ToBitmap();
                    break;

                // A controller error shows the same image as a bus error.
                case EcTypes.Event_ID.PCDMISControllerError:
                    _entryIcon = Properties.Resources.Sensor_bus_status_critical;
                    break;

                default:
                    _entryIcon = Properties.Resources.Settings_Icon;
                    break;
            }

            // This is the only place the chosen icon reaches the screen.
            this.eventIcon.Image = _entryIcon;
        }

        public String EventString
        {
            set
            {
                logLabel.Text = value;
            }
            get
            {
                return logLabel.Text;
            }
        }

        public String EventTimestamp
        {
            set
            {
                timestampLabel.Text = value;
            }
            get
            {
                return timestampLabel.Text;
            }
        }

        /// <summary>
        /// The setter stores the field only. eventIcon keeps the image assigned in the constructor,
        /// so a later set does not change what the row shows.
        /// </summary>
        public Image EntryIcon
        {
            set
            {
                this._entryIcon = value;
            }
            get
            {
                return this._entryIcon;
            }
        }

        /// <summary>
        /// Read-only, and fixed once constructed.
        /// </summary>
        public EcTypes.Event_ID errorType
        {
            get
            {
                return _errorType;
            }
        }

        private void HistoryEntryControl_Paint(object sender, PaintEventArgs e)
        {
            // logLabel's width and text, with 12 and 6 as the bounds, set the message size. A new
            // Font object is built on every paint.
            int fontsize = CommonControlTools.GetFontSizeToFitWidth(e, logLabel.ClientRectangle, "Open Sans", logLabel.Text, 12, 6);
            this.logLabel.Font = new System.Drawing.Font("Open Sans", fontsize);
            this.timestampLabel.Font = HistoryEntryControl.fontTime;

            // The separator is drawn 4 pixels above the bottom edge. At the designer height of 60
            // that is y = 56, running from x 10 to 325.
            Pen bottomBorder = new Pen(Color.FromArgb(27, 61, 68));
            int yPos = this.ClientRectangle.Bottom - 4;
            e.Graphics.DrawLine(bottomBorder, 10, yPos, 325, yPos);
        }


        public event EventHandler historyEntryClicked;

        /// <summary>
        /// The local copy means the null check and the call see the same delegate, even if a
        /// handler is removed in between.
        /// </summary>
        protected virtual void OnHistoryEntryClicked(EventArgs e)
        {
            EventHandler handler = historyEntryClicked;
            if (handler != null)
                handler(this, e);
        }


        /// <summary>
        /// HistoryControl subscribes here and to mouseLeave to recolour all of its rows.
        /// </summary>
        public event EventHandler mouseEntered;

        protected virtual void OnMouseEntered(EventArgs e)
        {
            EventHandler handler = mouseEntered;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Entering the row itself raises mouseEntered, and so does entering logLabel.
        /// </summary>
        private void HistoryEntryControl_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEntered(e);
        }


        public event EventHandler mouseLeave;

        protected virtual void OnMouseLeave(EventArgs e)
        {
            EventHandler handler = mouseLeave;
            if (handler != null)
                handler(this, e);
        }

        private void HistoryEntryControl_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        private void logLabel_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEntered(e);
        }

        private void logLabel_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        private void timestampLabel_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
        }

        private void timestampLabel_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        private void eventIcon_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
        }

        private void eventIcon_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }



        /// <summary>
        /// Clicks on the row or on any of its three children all raise historyEntryClicked, so the
        /// parent needs only one subscription per row.
        /// </summary>
        private void HistoryEntryControl_MouseClick(object sender, MouseEventArgs e)
        {
            OnHistoryEntryClicked(e);
        }

        private void timestampLabel_MouseClick(object sender, MouseEventArgs e)
        {
            OnHistoryEntryClicked(e);
        }

        private void logLabel_MouseClick(object sender, MouseEventArgs e)
        {
            OnHistoryEntryClicked(e);
        }

        private void eventIcon_MouseClick(object sender, MouseEventArgs e)
        {
            OnHistoryEntryClicked(e);
        }
    }
}
