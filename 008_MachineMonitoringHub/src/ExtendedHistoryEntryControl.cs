/*
 * Shows one fixed-size history log row: a message label, a timestamp label, and an event icon that
 * is painted rather than hosted in a control. The icon comes from a static bitmap table indexed by
 * the integer value of the event id, so the int-taking constructor picks both the stored id and
 * the icon from one number. Both constructors call InitializeComponent first, because it creates
 * the labels that the constructors and the string properties write to. The Paint handler draws
 * whatever eventIcon holds at paint time.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using static CS_PulseEC_Interface.EcTypes;

namespace MachineMonitoringHub
{
    public class ExtendedHistoryEntryControl : UserControl
    {
        /// <summary>
        /// Holds a reference to an entry of the static table, not a copy, so every row with the
        /// same event id draws the same Bitmap object.
        /// </summary>
        private Image eventIcon;
        /// <summary>
        /// Only stored and returned through CollectionEventID; changing it later does not change
        /// the icon.
        /// </summary>
        private Event_ID collectionEventId;
        private Label logLabel;
        private Label timestampLabel;
        /// <summary>
        /// InitializeComponent never creates a container, so this stays null and Dispose passes
        /// straight to base.Dispose.
        /// </summary>
        private IContainer components = null;

        public ExtendedHistoryEntryControl()
        {
            // Must run before the label writes below, since the labels do not exist until it
            // returns.
            this.InitializeComponent();
            this.logLabel.Text = "Empty Log Entry";
            // Placeholder text that stays until EventTimestamp is set.
            this.timestampLabel.Text = "0000-00-00 00-00-00.000";
            this.collectionEventId = Event_ID.NoEvent;
            // The default row shows the NoEvent icon, which is the first table entry (index
            // 0).
            this.eventIcon = _EventIdIcons[(int)Event_ID.NoEvent];
        }

        /// <summary>
        /// t_log_enum is used as a raw array index as well as cast to Event_ID. For example, 11
        /// selects table slot 11, the Vibration_Warning bitmap. A negative value or one past the
        /// last slot throws IndexOutOfRangeException before the row exists.
        /// </summary>
        public ExtendedHistoryEntryControl(int t_log_enum, string t_log, string t_timestamp)
        {
            this.InitializeComponent();

            this.logLabel.Text = t_log;
            this.timestampLabel.Text = t_timestamp;

            this.collectionEventId = (Event_ID)t_log_enum;
            this.logLabel.Text = t_log;
            this.eventIcon = _EventIdIcons[t_log_enum];
        }

        /// <summary>
        /// Reads and writes the label directly; because the label is AutoSize, its width follows
        /// the text.
        /// </summary>
        public string EventString
        {
            get { return this.logLabel.Text; }
            set { this.logLabel.Text = value; }
        }
        /// <summary>
        /// The setter only stores the image and does not invalidate the control, so a new icon
        /// appears only on the next repaint.
        /// </summary>
        public Image EventIcon
        {
            get { return this.eventIcon; }
            set { this.eventIcon = value; }
        }
        public string EventTimestamp
        {
            get { return this.timestampLabel.Text; }
            set { this.timestampLabel.Text = value; }
        }
        /// <summary>
        /// Setting this does not touch eventIcon; id and icon stay matched only when both come from
        /// the int constructor.
        /// </summary>
        public Event_ID CollectionEventID
        {
            get { return this.collectionEventId; }
            set { this.collectionEventId = value; }
        }

        /// <summary>
        /// Standard dispose pattern: managed components are released only when disposing is true,
        /// and the base control is always disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region | Privates |

        /// <summary>
        /// Draws the icon at (13,13), scaled to 24x23, which keeps it left of logLabel at x=45. A
        /// null eventIcon, possible through the EventIcon setter, makes DrawImage throw.
        /// </summary>
        private void ExtendedHistoryEntryControl_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(this.eventIcon, 13, 13, 24, 23);
        }

        /// <summary>
        /// AutoScaleMode.None keeps these pixel positions fixed regardless of DPI: a 793x39 row
        /// with the message at x=45 and the timestamp at x=578. DoubleBuffered reduces flicker from
        /// the custom icon paint, and the Paint handler is attached here, so every instance gets
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            this.logLabel = new Label();
            this.timestampLabel = new Label();
            this.SuspendLayout();
            // 
            // logLabel
            // 
            this.logLabel.AutoSize = true;
            this.logLabel.Font = new Font("Open Sans", 13F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.logLabel.ForeColor = Color.White;
            this.logLabel.Location = new Point(45, 8);
            this.logLabel.Name = "logLabel";
            this.logLabel.Size = new Size(61, 24);
            this.logLabel.TabIndex = 0;
            this.logLabel.Text = "label1";
            // 
            // timestampLabel
            // 
            this.timestampLabel.AutoSize = true;
            this.timestampLabel.Font = new Font("Open Sans", 13F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.timestampLabel.ForeColor = Color.White;
            this.timestampLabel.Location = new Point(578, 8);
            this.timestampLabel.Name = "timestampLabel";
            this.timestampLabel.Size = new Size(61, 24);
            this.timestampLabel.TabIndex = 1;
            this.timestampLabel.Text = "label2";
            // 
            // ExtendedHistoryEntryControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(18, 46, 53);
            this.Controls.Add(this.timestampLabel);
            this.Controls.Add(this.logLabel);
            this.DoubleBuffered = true;
            this.ForeColor = Color.LightCoral;
            this.Name = "ExtendedHistoryEntryControl";
            this.Size = new Size(793, 39);
            this.Paint += new PaintEventHandler(this.ExtendedHistoryEntryControl_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Built once for the type and shared by all rows. Slot i is the icon for event value i, so
        /// the order must follow the Event_ID numbering; inserting or removing an entry shifts
        /// every later icon. Resources used in several slots still get a separate Bitmap copy per
        /// slot, and one resource is converted with ToBitmap before copying.
        /// </summary>
        static Bitmap[] _EventIdIcons =
        {
            new Bitmap(MachineMonitoringHub.Properties.Resources.Settings),          // HUB_APP_INFO,               
            new Bitmap(MachineMonitoringHub.Properties.Resources.Settings),          // HUB_APP_ERROR,              
            new Bitmap(MachineMonitoringHub.Properties.Resources.Settings),          // HARDWARE_MANAGER_INFO,      
            new Bitmap(MachineMonitoringHub.Properties.Resources.Settings),          //HARDWARE_MANAGER_WARNING_0,
            new Bitmap(MachineMonitoringHub.Properties.Resources.Settings),          //HARDWARE_MANAGER_ERROR_0,  
            new Bitmap(MachineMonitoringHub.Properties.Resources.PCDMIS.ToBitmap()),            //PROBE_MANAGER_INFO,       
            new Bitmap(MachineMonitoringHub.Properties.Resources.PCDMIS.ToBitmap()),            //PROBE_MANAGER_WARNING_0,   
            new Bitmap(MachineMonitoringHub.Properties.Resources.PCDMIS.ToBitmap()),             //PROBE_MANAGER_ERROR_0,     
            new Bitmap(MachineMonitoringHub.Properties.Resources.PCDMIS.ToBitmap()),             //PROBE_MANAGER_ERROR_1,     
            new Bitmap(MachineMonitoringHub.Properties.Resources.Settings),          //COMMAND_MANAGER_INFO,     
            new Bitmap(MachineMonitoringHub.Properties.Resources.Crash_Warning),     // COMMAND_MANAGER_WARNING_0,  
            new Bitmap(MachineMonitoringHub.Properties.Resources.Vibration_Warning), // COMMAND_MANAGER_WARNING_1,   
            new Bitmap(MachineMonitoringHub.Properties.Resources.Temperature_Warning), // COMMAND_MANAGER_WARNING_2, 
            new Bitmap(MachineMonitoringHub.Properties.Resources.Temperature_Warning), // COMMAND_MANAGER_WARNING_3, 
            new Bitmap(MachineMonitoringHub.Properties.Resources.Humidity_Warning),  // COMMAND_MANAGER_WARNING_4,  
            new Bitmap(MachineMonitoringHub.Properties.Resources.Settings),          // COMMAND_MANAGER_ERROR_0,  
            new Bitmap(MachineMonitoringHub.Properties.Resources.Sensor_bus_status_critical),  // COMMAND_MANAGER_ERROR_1,   
            new Bitmap(MachineMonitoringHub.Properties.Resources.Sensor_bus_status_critical),  // COMMAND_MANAGER_ERROR_2,   
            new Bitmap(MachineMonitoringHub.Properties.Resources.Humidity_Critical), // COMMAND_MANAGER_ERROR_3,     
            new Bitmap(MachineMonitoringHub.Properties.Resources.Temperature_Critical), // COMMAND_MANAGER_ERROR_4,   
            new Bitmap(MachineMonitoringHub.Properties.Resources.Temperature_Critical), // COMMAND_MANAGER_ERROR_5,    
            new Bitmap(MachineMonitoringHub.Properties.Resources.Temperature_Critical), // COMMAND_MANAGER_ERROR_6,    
            new Bitmap(MachineMonitoringHub.Properties.Resources.Temperature_Critical), // COMMAND_MANAGER_ERROR_7,   
            new Bitmap(MachineMonitoringHub.Properties.Resources.Vibration_Critical), // COMMAND_MANAGER_ERROR_8,   
            new Bitmap(MachineMonitoringHub.Properties.Resources.Crash_Critical),    // COMMAND_MANAGER_ERROR_9,     
            new Bitmap(MachineMonitoringHub.Properties.Resources.Settings),          // SERIAL_COMMAND_INFO,        
            new Bitmap(MachineMonitoringHub.Properties.Resources.Settings),          // SERIAL_COMMAND_ERROR,       
            new Bitmap(MachineMonitoringHub.Properties.Resources.Crash_Disconnected), // SERIAL_CRASH_COMMAND_SUCCESS,  
            new Bitmap(MachineMonitoringHub.Properties.Resources.Vibration_Disconnected), // SERIAL_VIBRATION_COMMAND_SUCCESS,
            new Bitmap(MachineMonitoringHub.Properties.Resources.Temperature_Disconnected), // SERIAL_TEMPERATURE_COMMAND_SUCCESS,
            new Bitmap(MachineMonitoringHub.Properties.Resources.Humidity_Disconnected), // SERIAL_HUMIDITY_COMMAND_SUCCESS,
            new Bitmap(MachineMonitoringHub.Properties.Resources.Settings),          // REST_API_COMMAND_INFO,      
            new Bitmap(MachineMonitoringHub.Properties.Resources.Settings),          // REST_API_COMMAND_ERROR,     
            new Bitmap(MachineMonitoringHub.Properties.Resources.Settings),          // REST_API_COMMAND_SUCCESS,   
            new Bitmap(MachineMonitoringHub.Properties.Resources.AirPressure_Warning),  // COMMAND_MANAGER_WARNING_10, 
            new Bitmap(MachineMonitoringHub.Properties.Resources.AirPressure_Critical), // COMMAND_MANAGER_ERROR_10, 
            new Bitmap(MachineMonitoringHub.Properties.Resources.AirPressure_Warning),  // COMMAND_MANAGER_WARNING_11, 
            new Bitmap(MachineMonitoringHub.Properties.Resources.AirPressure_Critical), // COMMAND_MANAGER_ERROR_11, 
            new Bitmap(MachineMonitoringHub.Properties.Resources.AirPressure_Disconnected),          // SERIAL_AIR_PRESSURE_COMMAND_SUCCESS,  
            new Bitmap(MachineMonitoringHub.Properties.Resources.Settings),  // COMMND_MANAGER_INFO_1       
            new Bitmap(MachineMonitoringHub.Properties.Resources.Luminance_Warning),    // COMMAND_MANAGER_WARNING_12, 
            new Bitmap(MachineMonitoringHub.Properties.Resources.Luminance_Critical), // COMMAND_MANAGER_ERROR_12, 
            new Bitmap(MachineMonitoringHub.Properties.Resources.Luminance_Warning),  // COMMAND_MANAGER_WARNING_13, 
            new Bitmap(MachineMonitoringHub.Properties.Resources.Luminance_Critical), // COMMAND_MANAGER_ERROR_13, 
            new Bitmap(MachineMonitoringHub.Properties.Resources.Luminance_Disconnected),          // SERIAL_LUMINANCE_COMMAND_SUCCESS,
            new Bitmap(MachineMonitoringHub.Properties.Resources.Settings),          // CSM_INFO_2
            new Bitmap(MachineMonitoringHub.Properties.Resources.Settings),          // CSM_INFO_3
            new Bitmap(MachineMonitoringHub.Properties.Resources.Sensor_bus_status_critical),            // CAPABILITY_RESET
        };

        #endregion
    }
}
