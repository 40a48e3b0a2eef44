using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MachineMonitoringHub
{
    /// <summary>
    /// Dashboard user control
    /// </summary>
    public partial class DashboardView : UserControl
    {
        /// <summary>
        /// Handler for selection of a dashboard panel
        /// </summary>
        /// <param name="panel">Selected panel</param>
        public delegate void ActivePanelEventHandler(ActivePanelEnum panel);

        /// <summary>
        /// Raised when a sensor panel is selected
        /// </summary>
        public event ActivePanelEventHandler PanelSelected;

        /// <summary>
        /// Constructor for the dashboard user control
        /// </summary>
        public DashboardView()
        {
            InitializeComponent();

            //Subscribe to the highest-level child events
            statusControl1.OnChildMiniViewToggled += child_OnChildMiniViewToggled;
            // Exit and maximize requests from the status control are only passed on to this view's
            // own events, which are raised with the status control's sender.
            statusControl1.OnChildExit += child_OnChildExit;
            statusControl1.OnChildMaximize += child_OnChildMaximize;
            // A click on a history entry is raised again as OnHistoryLogClicked.
            historyControl1.historyEntryMouseClicked += child_OnHistoryEntryMouseClicked;

            //Bring the history control to the front in the UI, so it does not appear behind the
            //others.
            historyControl1.BringToFront();

            //Force screen refresh
            Refresh();
        }

        /// <summary>
        /// Switch control if it has a subscriber and change the current active panel enum
        /// </summary>
        /// <param name="sender">Sending object</param>
        /// <param name="e">Event arguments</param>
        private void zramControl_MouseClick(object sender, MouseEventArgs e)
        {
            // The active panel is recorded only when PanelSelected has a subscriber. With none, a
            // click changes nothing.
            if (PanelSelected != null)
            {
                DataManager.ActivePanel = ActivePanelEnum.ZRamPanelActive;
                PanelSelected(ActivePanelEnum.ZRamPanelActive);
            }
        }

        /// <summary>
        /// Switch control if it has a subscriber and change the current active panel enum
        /// </summary>
        /// <param name="sender">Sending object</param>
        /// <param name="e">Event arguments</param>
        private void vibrationControl_MouseClick(object sender, MouseEventArgs e)
        {
            if (PanelSelected != null)
            {
                DataManager.ActivePanel = ActivePanelEnum.VibrationPanelActive;
                PanelSelected(ActivePanelEnum.VibrationPanelActive);
            }
        }

        /// <summary>
        /// Switch control if it has a subscriber and change the current active panel enum
        /// </summary>
        /// <param name="sender">Sending object</param>
        /// <param name="e">Event arguments</param>
        private void temperatureControl_MouseClick(object sender, MouseEventArgs e)
        {
            if (PanelSelected != null)
            {
                DataManager.ActivePanel = ActivePanelEnum.TemperaturePanelActive;
                PanelSelected(ActivePanelEnum.TemperaturePanelActive);
            }
        }

        /// <summary>
        /// Switch control if it has a subscriber and change the current active panel enum
        /// </summary>
        /// <param name="sender">Sending object</param>
        /// <param name="e">Event arguments</param>
        private void HumidityControl_MouseClick(object sender, MouseEventArgs e)
        {
            if (PanelSelected != null)
            {
                DataManager.ActivePanel = ActivePanelEnum.HumidityPanelActive;
                PanelSelected(ActivePanelEnum.HumidityPanelActive);
            }
        }

        /// <summary>
        /// Switch control if it has a subscriber and change the current active panel enum
        /// </summary>
        /// <param name="sender">Sending object</param>
        /// <param name="e">Event arguments</param>
        private void AirPressureControl_Click(object sender, EventArgs e)
        {
            // Air pressure and luminance are wired to Click, while the other tiles are wired to
            // MouseClick. That is why these handlers take EventArgs.
            if (PanelSelected != null)
            {
                
                DataManager.ActivePanel = ActivePanelEnum.AirPressurePanelActive;
                PanelSelected(ActivePanelEnum.AirPressurePanelActive);
            }
        }

        /// <summary>
        /// Switch control if it has a subscriber and change the current active panel enum
        /// </summary>
        /// <param name="sender">Sending object</param>
        /// <param name="e">Event arguments</param>
        private void LuminanceControl_Click(object sender, EventArgs e)
        {
            if (PanelSelected != null)
            {
                DataManager.ActivePanel = ActivePanelEnum.LuminancePanelActive;
                PanelSelected(ActivePanelEnum.LuminancePanelActive);
            }
        }

        /// <summary>
        /// Draw the UI in the order chosen on the system settings page
        /// </summary>
        /// <param name="sender">Sending object</param>
        /// <param name="e">Event arguments</param>
        private void DashboardView_Paint(object sender, PaintEventArgs e)
        {

            //Set Width's and Locations for all controls
            //Set default visibilities for selectable controls
            //Determine number of selectable controls for offset calculations 
            int numSensors = 3;
            // Tile visibility is reapplied on every paint from the installed-sensor settings.
            // Vibration, temperature and humidity always show, so numSensors starts at 3 and ends
            // between 3 and 6.
            if (SettingsManager.Settings.System.CrashSensorInstalled == true)
            {
                numSensors++;
                this.zramControl.Visible = true;
            }
            else
            {
                this.zramControl.Visible = false;
            }

            if (SettingsManager.Settings.System.AirPressureSensorInstalled == true)
            {
                numSensors++;
                this.AirPressureControl.Visible = true;
                
            }
            else
            {
                this.AirPressureControl.Visible = false;
            }

            if (SettingsManager.Settings.System.LuminanceSensorInstalled == true)
            {
                numSensors++;
                this.LuminanceControl.Visible = true;
            }
            else
            {
                this.LuminanceControl.Visible = false;
            }

            //Overall vertical offset of panel is 10 below machine status
            int OverallPanelOffset = 10;

            //Default panel width is 134 with a 10 pixel spacing
            int panelWidth = 134;

            //Stretch the panels to extend above the main status control
            if (numSensors == 3)
            {
                // Each width fills about the same row as the status and history controls above
                // (508 + 10 + 335 = 853). Three tiles: 3 × 278 + 2 × 10 = 854. Four: 4 × 206 + 3 ×
                // 10 = 854. Five: 5 × 163 + 4 × 10 = 855. Six keep the default 134: 6 × 134 + 5 ×
                // 10 = 854. Change these together with the spacing, or the row will no longer line
                // up.
                panelWidth = 278;
            }
            else if (numSensors == 4)
            {
                panelWidth = 206;
            }
            else if (numSensors == 5)
            {
                panelWidth = 163;
            }

            //Immediately start with the zram control width
            int controlPanelSpacing = 10;
            // Tiles run left to right as crash, vibration, temperature, humidity, air pressure,
            // luminance. Each tile adds its width plus one 10-pixel gap to the offset, so the next
            // tile starts after that gap.
            int currentHorizontalOffset = 0;
            Size size = this.statusControl1.Size;
            // The row sits 10 pixels below the status control, at 278 + 10 = 288 with the designer
            // size. This replaces the designer locations of the tiles on every paint.
            int verticalStartingPoint = size.Height + OverallPanelOffset;

            // This repeats the installed check from above, so a hidden crash tile takes no room
            // and vibration starts at 0.
            if (SettingsManager.Settings.System.CrashSensorInstalled == true)
            {
                this.zramControl.Location = new Point(currentHorizontalOffset, verticalStartingPoint);
                this.zramControl.Width = panelWidth;
                this.zramControl.Height = this.zramControl.Height;
                currentHorizontalOffset += controlPanelSpacing + panelWidth;
            }

            //Vibration width and leave a gap
            this.vibrationControl.Location = new Point(currentHorizontalOffset, verticalStartingPoint);
            this.vibrationControl.Width = panelWidth;
            currentHorizontalOffset += controlPanelSpacing + panelWidth;

            //Temperature width and gap
            this.temperatureControl.Location = new Point(currentHorizontalOffset, verticalStartingPoint);
            this.temperatureControl.Width = panelWidth;
            currentHorizontalOffset += controlPanelSpacing + panelWidth;

            //Humidity width and gap
            this.HumidityControl.Location = new Point(currentHorizontalOffset, verticalStartingPoint);
            this.HumidityControl.Width = panelWidth;
            currentHorizontalOffset += controlPanelSpacing + panelWidth;

            if (SettingsManager.Settings.System.AirPressureSensorInstalled == true)
            {
                //AirPressure width and gap
                this.AirPressureControl.Location = new Point(currentHorizontalOffset, verticalStartingPoint);
                this.AirPressureControl.Width = panelWidth;
                currentHorizontalOffset += controlPanelSpacing + panelWidth;
            }

            if (SettingsManager.Settings.System.LuminanceSensorInstalled == true)
            {
                //Luminance width
                this.LuminanceControl.Location = new Point(currentHorizontalOffset, verticalStartingPoint);
                this.LuminanceControl.Width = panelWidth;
                currentHorizontalOffset += controlPanelSpacing + panelWidth;
            }
        }

        #region CHILD_EVENTHANLDING
        /// <summary>
        /// The events below pass on the status and history child events unchanged, keeping the
        /// child as sender. Each raise is made without a null check, so it expects a subscriber to
        /// be attached.
        /// </summary>
        public event EventHandler OnChildMiniViewToggled;
        void child_OnChildMiniViewToggled(object sender, EventArgs e)
        {
            OnChildMiniViewToggled(sender, e);
        }

        public event EventHandler OnChildExit;
        void child_OnChildExit(object sender, EventArgs e)
        {
            OnChildExit(sender, e);
        }

        public event EventHandler OnChildMaximize;
        void child_OnChildMaximize(object sender, EventArgs e)
        {
            OnChildMaximize(sender, e);
        }
        public event EventHandler OnHistoryLogClicked;
        protected virtual void child_OnHistoryEntryMouseClicked(object sender, EventArgs e)
        {
            OnHistoryLogClicked(sender, e);
        }

        #endregion

    }
}
