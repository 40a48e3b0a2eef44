/*
 * Shows a history graph for one sensor at a time, chosen by the shared DataManager.ActivePanel
 * value. Sensor tiles only write that value; when DataManager.ActivePanelUpdated fires,
 * activePanelUpdated moves onto the UI thread, and setActivePanel retargets the graph and marks
 * the matching tile Active. The time-scale buttons set Tools.StreamingSeconds, the graph density
 * and its TimeScaleSelected. selectTimeScale keeps a single button Selected, and currentButton
 * tracks which background image to swap. On every paint, DetailsView_Paint lays out the tiles
 * again from the installed-sensor settings and places the navigation and scale buttons relative to
 * the graph.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CS_Common_Controls;
using DataCollectionWrapper;

namespace MachineMonitoringHub
{
    public partial class DetailsView : UserControl
    {
        /// <summary>
        /// Delegate with no arguments, so setActivePanel can re-enter itself through BeginInvoke
        /// when called off the UI thread.
        /// </summary>
        private delegate void setActivePanelCallback();
        /// <summary>
        /// Background for scale and navigation buttons that are neither selected nor hovered; the
        /// mouse-leave handler restores it too.
        /// </summary>
        private Image notSelectedButton = Properties.Resources.Now_Box;
        private Image selectedButton = Properties.Resources.Now_Selected_Box;
        /// <summary>
        /// Shown only while the pointer is over a button whose Selected flag is false.
        /// </summary>
        private Image hoverButton = Properties.Resources.Now_Hover_Box;
        /// <summary>
        /// The scale button whose Selected flag is on. It is null until the first selectTimeScale
        /// call, which the constructor makes.
        /// </summary>
        private CustomButton selectedTimeScale = null;

        /// <summary>
        /// InitializeComponent must run first, because every later step dereferences
        /// designer-created controls.
        /// </summary>
        public DetailsView()
        {
            InitializeComponent();
            // Hides this view when the air-pressure tile raises OnStatusSelected; no other tile is
            // wired to that event here.
            this.detailsAirpressureControl.OnStatusSelected += new EventHandler(child_OnStatusSelected);

            //Set Strings from Resources
            scale1m.Text = Properties.Resources.TimeScaleLiveStr;
            scale1h.Text = Properties.Resources.TimeScale1HrStr;
            scale12h.Text = Properties.Resources.TimeScale12HrStr;
            scale1d.Text = Properties.Resources.TimeScaleDayStr;
            scaleWeek.Text = Properties.Resources.TimeScaleWeekStr;
            nowButton.Text = Properties.Resources.TimeNavNowStr;

            // The built-in hover effect is turned off because hover is handled by swapping
            // background images in detailsButton_MouseEnter and detailsButton_MouseLeave.
            scale1m.EnableHoverEffect = false;
            scale1h.EnableHoverEffect = false;
            scale12h.EnableHoverEffect = false;
            scale1d.EnableHoverEffect = false;
            scaleWeek.EnableHoverEffect = false;
            nowButton.EnableHoverEffect = false;
            graph_left_Button.EnableHoverEffect = false;
            graph_right_Button.EnableHoverEffect = false;

            // Every button shares the same two handlers. They cast sender to CustomButton, so only
            // CustomButton controls may be attached.
            scale1m.MouseEnter += new EventHandler(detailsButton_MouseEnter);
            scale1m.MouseLeave += new EventHandler(detailsButton_MouseLeave);
            scale1h.MouseEnter += new EventHandler(detailsButton_MouseEnter);
            scale1h.MouseLeave += new EventHandler(detailsButton_MouseLeave);
            scale12h.MouseEnter += new EventHandler(detailsButton_MouseEnter);
            scale12h.MouseLeave += new EventHandler(detailsButton_MouseLeave);
            scale1d.MouseEnter += new EventHandler(detailsButton_MouseEnter);
            scale1d.MouseLeave += new EventHandler(detailsButton_MouseLeave);
            scaleWeek.MouseEnter += new EventHandler(detailsButton_MouseEnter);
            scaleWeek.MouseLeave += new EventHandler(detailsButton_MouseLeave);

            nowButton.MouseEnter += new EventHandler(detailsButton_MouseEnter);
            nowButton.MouseLeave += new EventHandler(detailsButton_MouseLeave);
            graph_left_Button.MouseEnter += new EventHandler(detailsButton_MouseEnter);
            graph_left_Button.MouseLeave += new EventHandler(detailsButton_MouseLeave);
            graph_right_Button.MouseEnter += new EventHandler(detailsButton_MouseEnter);
            graph_right_Button.MouseLeave += new EventHandler(detailsButton_MouseLeave);


            // The view starts in Live mode, which has no time navigation. This matches the scale1m
            // selection made below.
            disable_nav_buttons();

            hubPanels = new UserControl[] { sensorGraph1 };
            detailsButtons = new DetailsControl[] { detailsZRamControl, detailsTemperatureControl, detailsHumidityControl, detailsVibrationControl, detailsAirpressureControl, detailsLuminanceControl };

            // currentButton must be non-null before any scale click, because each click handler
            // writes currentButton.BackgroundImage first.
            selectTimeScale(scale1m);
            scale1m.Selected = true;
            currentButton = scale1m;
            // Same density that scale1m_Click sets. Tools.StreamingSeconds is not touched here.
            sensorGraph1.set_scale_density(Enum_DataManager_Wrapper_Density.HEX_ALL_CS);

            // Applies the ActivePanel value present at creation before subscribing, so the view
            // starts out consistent with it.
            setActivePanel();
            // The handler may be raised from any thread; activePanelUpdated handles that through
            // InvokeRequired.
            DataManager.ActivePanelUpdated += new DataManager.ActivePanelUpdatedEventHandler(activePanelUpdated);
        }

        /// <summary>
        /// Runs when the active panel changes. It retargets the graph, reloads its data and
        /// schedules a repaint.
        /// </summary>
        public void activePanelUpdated(ActivePanelEnum value)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke posts the call to the UI thread and returns at once. The value
                // argument is only carried along, because setActivePanel reads
                // DataManager.ActivePanel itself.
                this.BeginInvoke(new Action<ActivePanelEnum>(activePanelUpdated), value);
                return;
            }
            // Order matters: setActivePanel sets the graph's CollectionType and units before
            // update_graph reloads data for them.
            this.setActivePanel();
            sensorGraph1.update_graph();
            this.Invalidate();
        }

        /// <summary>
        /// Maps the button to a graph time scale by reference. Any button that is not one of the
        /// first four falls through to SCALE_1w; for example, scale12h yields SCALE_12h.
        /// </summary>
        private void selectTimeScale(CustomButton button)
        {
            // selectedTimeScale is null only on the first call, from the constructor.
            if (selectedTimeScale != null)
            {
                selectedTimeScale.Selected = false;
            }
            selectedTimeScale = button;

            if (selectedTimeScale == scale1m)
            {
                sensorGraph1.TimeScaleSelected = HistoryGraphZed.TimeScale.SCALE_1m;
            }
            else if (selectedTimeScale == scale1h)
            {
                sensorGraph1.TimeScaleSelected = HistoryGraphZed.TimeScale.SCALE_1h;
            }
            else if (selectedTimeScale == scale12h)
            {
                sensorGraph1.TimeScaleSelected = HistoryGraphZed.TimeScale.SCALE_12h;
            }
            else if (selectedTimeScale == scale1d)
            {
                sensorGraph1.TimeScaleSelected = HistoryGraphZed.TimeScale.SCALE_1d;
            }
            else
            {
                sensorGraph1.TimeScaleSelected = HistoryGraphZed.TimeScale.SCALE_1w;
            }

            // The previous button is cleared before this one is set. Passing the same button twice
            // therefore leaves it selected.
            selectedTimeScale.Selected = true;
        }

        /// <summary>
        /// Configures the graph and tiles for DataManager.ActivePanel. The six checks are
        /// independent ifs, but each compares against a different value, so at most one matches and
        /// every other tile gets Active = false.
        /// </summary>
        public void setActivePanel()
        {
            if (this.InvokeRequired)
            {
                // Returns without the Refresh below; the queued call performs it on the UI thread.
                this.BeginInvoke(new setActivePanelCallback(setActivePanel));
                return;
            }
            else
            {
                // Becomes true only if the active panel is one of the six sensor panels. Otherwise
                // the graph and its controls are hidden below.
                bool validPanel = false;

                if (DataManager.ActivePanel == ActivePanelEnum.ZRamPanelActive)
                {
                    validPanel = true;
                    sensorGraph1.Visible = true;
                    sensorGraph1.CollectionType = DataCollection.SensorType.ACCEL_RAM;
                    // Crash and vibration both use MILLIMETERS, replacing the VELOCITY default set
                    // in the designer.
                    sensorGraph1.DisplayUnits = HistoryGraphZed.UnitType.MILLIMETERS;
                    sensorGraph1.Title = Properties.Resources.DetailsTabCrash;
                    // The graph title, its table name and the breadcrumb label all receive the
                    // same resource string.
                    sensorGraph1.tableName.Text = Properties.Resources.DetailsTabCrash;
                    currentGraphLabel.Text = Properties.Resources.DetailsTabCrash;

                    // Each tile access is null-checked, although the unconditional Visible writes
                    // below assume every tile exists.
                    if (detailsZRamControl != null)
                    {
                        detailsZRamControl.Active = true;
                    }
                }
                else
                {
                    if (detailsZRamControl != null)
                    {
                        detailsZRamControl.Active = false;
                    }
                }

                if (DataManager.ActivePanel == ActivePanelEnum.VibrationPanelActive)
                {
                    validPanel = true;
                    sensorGraph1.Visible = true;
                    sensorGraph1.CollectionType = DataCollection.SensorType.ACCEL_BASE;
                    sensorGraph1.DisplayUnits = HistoryGraphZed.UnitType.MILLIMETERS;
                    sensorGraph1.Title = Properties.Resources.DetailsTabVibration;
                    sensorGraph1.tableName.Text = Properties.Resources.DetailsTabVibration;
                    currentGraphLabel.Text = Properties.Resources.DetailsTabVibration;

                    if (detailsVibrationControl != null)
                    {
                        detailsVibrationControl.Active = true;
                    }
                }
                else
                {
                    if (detailsVibrationControl != null)
                    {
                        detailsVibrationControl.Active = false;
                    }
                }

                if (DataManager.ActivePanel == ActivePanelEnum.TemperaturePanelActive)
                {
                    validPanel = true;
                    sensorGraph1.Visible = true;
                    sensorGraph1.CollectionType = DataCollection.SensorType.TEMPERATURE;
                    sensorGraph1.DisplayUnits = HistoryGraphZed.UnitType.CELCIUS;
                    sensorGraph1.Title = Properties.Resources.DetailsTabTemperature;
                    sensorGraph1.tableName.Text = Properties.Resources.DetailsTabTemperature;
                    currentGraphLabel.Text = Properties.Resources.DetailsTabTemperature;

                    if (detailsTemperatureControl != null)
                    {
                        detailsTemperatureControl.Active = true;
                    }
                }
                else
                {
                    if (detailsTemperatureControl != null)
                    {
                        detailsTemperatureControl.Active = false;
                    }
                }

                if (DataManager.ActivePanel == ActivePanelEnum.HumidityPanelActive)
                {
                    validPanel = true;
                    sensorGraph1.Visible = true;
                    sensorGraph1.CollectionType = DataCollection.SensorType.HUMIDITY;
                    sensorGraph1.DisplayUnits = HistoryGraphZed.UnitType.HUMIDITY;
                    sensorGraph1.Title = Properties.Resources.DetailsTabHumidity;
                    sensorGraph1.tableName.Text = Properties.Resources.DetailsTabHumidity;
                    currentGraphLabel.Text = Properties.Resources.DetailsTabHumidity;

                    if (detailsHumidityControl != null)
                    {
                        detailsHumidityControl.Active = true;
                    }
                }
                else
                {
                    if (detailsHumidityControl != null)
                    {
                        detailsHumidityControl.Active = false;
                    }
                }

                if (DataManager.ActivePanel == ActivePanelEnum.AirPressurePanelActive)
                {
                    validPanel = true;
                    sensorGraph1.Visible = true;
                    sensorGraph1.CollectionType = DataCollection.SensorType.AIRPRESSURE;
                    sensorGraph1.DisplayUnits = HistoryGraphZed.UnitType.PRESSURE;
                    sensorGraph1.Title = Properties.Resources.DetailsTabAirPressure;
                    sensorGraph1.tableName.Text = Properties.Resources.DetailsTabAirPressure;
                    currentGraphLabel.Text = Properties.Resources.DetailsTabAirPressure;

                    if (detailsAirpressureControl != null)
                    {
                        detailsAirpressureControl.Active = true;
                    }
                }
                else
                {
                    if (detailsAirpressureControl != null)
                    {
                        detailsAirpressureControl.Active = false;
                    }
                }

                if (DataManager.ActivePanel == ActivePanelEnum.LuminancePanelActive)
                {
                    validPanel = true;
                    sensorGraph1.Visible = true;
                    sensorGraph1.CollectionType = DataCollection.SensorType.LUMINANCE;
                    sensorGraph1.DisplayUnits = HistoryGraphZed.UnitType.LUMEN;
                    sensorGraph1.Title = Properties.Resources.DetailsTabLuminance;
                    sensorGraph1.tableName.Text = Properties.Resources.DetailsTabLuminance;
                    currentGraphLabel.Text = Properties.Resources.DetailsTabLuminance;

                    if (detailsLuminanceControl != null)
                    {
                        detailsLuminanceControl.Active = true;
                    }
                }
                else
                {
                    if (detailsLuminanceControl != null)
                    {
                        detailsLuminanceControl.Active = false;
                    }
                }

                if (validPanel)
                {
                    // Makes every tile visible, including luminance, which the designer hides.
                    // DetailsView_Paint then hides tiles for sensors the settings mark as not
                    // installed.
                    detailsHumidityControl.Visible = true;
                    detailsAirpressureControl.Visible = true;
                    detailsTemperatureControl.Visible = true;
                    detailsVibrationControl.Visible = true;
                    detailsZRamControl.Visible = true;
                    detailsAirpressureControl.Visible = true;
                    detailsLuminanceControl.Visible = true;
                    graph_left_Button.Visible = true;
                    graph_right_Button.Visible = true;
                    nowButton.Visible = true;

                }
                else
                {
                    // Reached for non-sensor values such as the settings panels: the graph, tiles
                    // and navigation buttons are all hidden.
                    sensorGraph1.Visible = false;
                    detailsHumidityControl.Visible = false;
                    detailsAirpressureControl.Visible = false;
                    detailsTemperatureControl.Visible = false;
                    detailsVibrationControl.Visible = false;
                    detailsZRamControl.Visible = false;
                    detailsAirpressureControl.Visible = false;
                    detailsLuminanceControl.Visible = false;
                    detailsLuminanceControl.Visible = false;
                    graph_left_Button.Visible = false;
                    graph_right_Button.Visible = false;
                    nowButton.Visible = false;
                }
            }


            // Refresh repaints synchronously, which runs DetailsView_Paint and re-lays out the
            // tiles and buttons.
            this.Refresh();
        }

        /// <summary>
        /// Hides the whole details view.
        /// </summary>
        private void liveViewButton_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void child_OnStatusSelected(object sender, EventArgs e)
        {
            this.Hide();
        }




        /// <summary>
        /// Tile clicks only write DataManager.ActivePanel; the graph changes when
        /// ActivePanelUpdated reaches activePanelUpdated.
        /// </summary>
        private void detailsZRamControl_MouseClick(object sender, MouseEventArgs e)
        {
            DataManager.ActivePanel = ActivePanelEnum.ZRamPanelActive;
        }

        private void detailsVibrationControl_MouseClick(object sender, MouseEventArgs e)
        {
            DataManager.ActivePanel = ActivePanelEnum.VibrationPanelActive;
        }

        private void detailsTemperatureControl_MouseClick(object sender, MouseEventArgs e)
        {
            DataManager.ActivePanel = ActivePanelEnum.TemperaturePanelActive;
        }

        private void detailsHumidityControl_MouseClick(object sender, MouseEventArgs e)
        {
            DataManager.ActivePanel = ActivePanelEnum.HumidityPanelActive;
        }

        /// <summary>
        /// The air-pressure and luminance tiles are wired to Click, while the other tiles use
        /// MouseClick.
        /// </summary>
        private void detailsAirpressureControl_Click(object sender, EventArgs e)
        {
            DataManager.ActivePanel = ActivePanelEnum.AirPressurePanelActive;
        }

        private void detailsLuminanceControl_Click(object sender, EventArgs e)
        {
            DataManager.ActivePanel = ActivePanelEnum.LuminancePanelActive;
        }

        /// <summary>
        /// HiddenSettingsActive matches no sensor in setActivePanel, so the graph is hidden.
        /// DetailsView_Paint also hides the scale buttons for it.
        /// </summary>
        private void hiddenButton_Click(object sender, EventArgs e)
        {
            DataManager.ActivePanel = ActivePanelEnum.HiddenSettingsActive;
        }

        /// <summary>
        /// Live scale uses a 300-second window (5 minutes) at full density. It skips
        /// check_live_switch and disables the back, forward and now buttons.
        /// </summary>
        private void scale1m_Click(object sender, EventArgs e)
        {
            Tools.StreamingSeconds = 300;
            sensorGraph1.set_scale_density(Enum_DataManager_Wrapper_Density.HEX_ALL_CS);
            selectTimeScale(scale1m);
            sensorGraph1.update_graph();
            disable_nav_buttons();

            // The old button is reset before currentButton moves. When the same button is clicked
            // again, old and new are the same control, so it still ends with the selected image.
            currentButton.BackgroundImage = notSelectedButton;
            currentButton = scale1m;
            this.scale1m.BackgroundImage = selectedButton;
            this.Refresh();
        }

        private void scale1h_Click(object sender, EventArgs e)
        {
            // 3600 s = 1 hour at one-second density. check_live_switch runs before update_graph so
            // the reload uses its result.
            Tools.StreamingSeconds = 3600;
            sensorGraph1.set_scale_density(Enum_DataManager_Wrapper_Density.HEX_1_SECOND_CS);
            selectTimeScale(scale1h);
            sensorGraph1.check_live_switch();
            sensorGraph1.update_graph();
            enable_nav_buttons();

            currentButton.BackgroundImage = notSelectedButton;
            currentButton = scale1h;
            this.scale1h.BackgroundImage = selectedButton;
            this.Refresh();
        }

        private void scale12h_Click(object sender, EventArgs e)
        {
            // 43200 s = 12 × 3600, at one-minute density.
            Tools.StreamingSeconds = 43200;
            sensorGraph1.set_scale_density(Enum_DataManager_Wrapper_Density.HEX_1_MINUTE_CS);
            selectTimeScale(scale12h);
            sensorGraph1.check_live_switch();
            sensorGraph1.update_graph();
            enable_nav_buttons();

            currentButton.BackgroundImage = notSelectedButton;
            currentButton = scale12h;
            this.scale12h.BackgroundImage = selectedButton;
            this.Refresh();
        }

        private void scale1d_Click(object sender, EventArgs e)
        {
            // 86400 s = 24 × 3600, at five-minute density.
            Tools.StreamingSeconds = 86400;
            sensorGraph1.set_scale_density(Enum_DataManager_Wrapper_Density.HEX_5_MINUTES_CS);
            selectTimeScale(scale1d);
            sensorGraph1.check_live_switch();
            sensorGraph1.update_graph();
            enable_nav_buttons();

            currentButton.BackgroundImage = notSelectedButton;
            currentButton = scale1d;
            this.scale1d.BackgroundImage = selectedButton;
            this.Refresh();
        }

        private void scaleWeek_Click(object sender, EventArgs e)
        {
            // 604800 s = 7 × 86400, at thirty-minute density.
            Tools.StreamingSeconds = 604800;
            sensorGraph1.set_scale_density(Enum_DataManager_Wrapper_Density.HEX_30_MINUTES_CS);
            selectTimeScale(scaleWeek);
            sensorGraph1.check_live_switch();
            sensorGraph1.update_graph();
            enable_nav_buttons();

            currentButton.BackgroundImage = notSelectedButton;
            currentButton = scaleWeek;
            this.scaleWeek.BackgroundImage = selectedButton;
            this.Refresh();
        }

        /// <summary>
        /// Public entry that puts the view into the one-hour history scale with exactly the same
        /// steps as scale1h_Click.
        /// </summary>
        public void set_history_mode()
        {
            Tools.StreamingSeconds = 3600;
            sensorGraph1.set_scale_density(Enum_DataManager_Wrapper_Density.HEX_1_SECOND_CS);
            selectTimeScale(scale1h);
            sensorGraph1.check_live_switch();
            sensorGraph1.update_graph();
            enable_nav_buttons();

            currentButton.BackgroundImage = notSelectedButton;
            currentButton = scale1h;
            this.scale1h.BackgroundImage = selectedButton;
            this.Refresh();
        }

        /// <summary>
        /// Used for Live mode. A gray border marks the navigation buttons as unavailable.
        /// </summary>
        private void disable_nav_buttons()
        {

            graph_left_Button.Enabled = false;
            graph_right_Button.Enabled = false;
            nowButton.Enabled = false;
            graph_left_Button.FlatAppearance.BorderColor = Color.Gray;
            graph_right_Button.FlatAppearance.BorderColor = Color.Gray;
            nowButton.FlatAppearance.BorderColor = Color.Gray;
        }

        /// <summary>
        /// Restores the blue border colour (24, 151, 187) that the designer gives these buttons.
        /// </summary>
        private void enable_nav_buttons()
        {

            graph_left_Button.Enabled = true;
            graph_right_Button.Enabled = true;
            nowButton.Enabled = true;
            graph_left_Button.FlatAppearance.BorderColor = Color.FromArgb(24, 151, 187);
            graph_right_Button.FlatAppearance.BorderColor = Color.FromArgb(24, 151, 187);
            nowButton.FlatAppearance.BorderColor = Color.FromArgb(24, 151, 187);
        }



        /// <summary>
        /// Re-lays out the tiles on every paint, so a change to the installed-sensor settings shows
        /// up at the next repaint. Setting Location or Visible here can itself request more
        /// painting.
        /// </summary>
        private void DetailsView_Paint(object sender, PaintEventArgs e)
        {

            // Tiles start at a fifth of the height; at the designer height of 588 that is 117.
            int curY = this.Height / 5;

            if (SettingsManager.Settings.System.CrashSensorInstalled)
            {
                detailsZRamControl.Location = new System.Drawing.Point(0, curY);
                // Step of 63 is the 57-pixel tile height plus a 6-pixel gap. At height 588 with
                // every sensor installed, the tiles sit at 117, 180, 243, 306, 369 and 432.
                curY += 63;
                detailsZRamControl.Visible = true;
            }
            else
            {
                detailsZRamControl.Visible = false;
            }

            detailsVibrationControl.Location = new System.Drawing.Point(0, curY);
            curY += 63;
            detailsTemperatureControl.Location = new System.Drawing.Point(0, curY);
            curY += 63;
            // Humidity does not advance curY; each optional tile advances it before placing
            // itself. Without the crash sensor, vibration starts at 117 instead.
            detailsHumidityControl.Location = new System.Drawing.Point(0, curY);

            if (SettingsManager.Settings.System.AirPressureSensorInstalled)
            {
                curY += 63;
                detailsAirpressureControl.Location = new System.Drawing.Point(0, curY);
                detailsAirpressureControl.Visible = true;
            }
            else
            {
                detailsAirpressureControl.Visible = false;
            }

            if (SettingsManager.Settings.System.LuminanceSensorInstalled)
            {
                curY += 63;
                detailsLuminanceControl.Location = new System.Drawing.Point(0, curY);
                detailsLuminanceControl.Visible = true;
            }
            else
            {
                detailsLuminanceControl.Visible = false;
            }


            // Integer division runs first: at 1290 × 588 the graph becomes 972 wide (1290 − 318)
            // and 421 tall (147 × 3 − 20).
            sensorGraph1.Size = new Size(this.Width - 168 - 150, this.Height / 4 * 3 - 20);

            curY = sensorGraph1.Location.Y + (sensorGraph1.Height/2) - 20;
            // The navigation row is built right to left: the forward button sits 30 px inside the
            // graph's right edge and 75 px below its top, and "now" and "back" follow with 3 px
            // gaps. With the designer location (221, 62) and width 972, the X positions are 1135,
            // 1043 and 1012, all at Y 137.
            graph_right_Button.Location = new System.Drawing.Point(sensorGraph1.Location.X + sensorGraph1.Width - graph_right_Button.Width - 30, sensorGraph1.Location.Y + 75);
            nowButton.Location = new System.Drawing.Point(graph_right_Button.Location.X - nowButton.Width - 3, graph_right_Button.Location.Y);
            graph_left_Button.Location = new System.Drawing.Point(nowButton.Location.X - graph_left_Button.Width - 3, graph_right_Button.Location.Y);


            // The scale buttons are hidden on either settings panel and shown for every other
            // value.
            if (DataManager.ActivePanel == ActivePanelEnum.HiddenSettingsActive ||
                DataManager.ActivePanel == ActivePanelEnum.SettingsPanelActive)
            {
                scale1m.Visible = false;
                scale1h.Visible = false;
                scale12h.Visible = false;
                scale1d.Visible = false;
                scaleWeek.Visible = false;
            }
            else
            {
                scale1m.Visible = true;
                scale1h.Visible = true;
                scale12h.Visible = true;
                scale1d.Visible = true;
                scaleWeek.Visible = true;

                // The scale buttons start 30 px inside the graph's left edge on the navigation
                // row, stepping 93 px (90 + 3). At X 221 they land at 251, 344, 437, 530 and 623.
                int x = sensorGraph1.Location.X + 30;
                int y = graph_right_Button.Location.Y;
                int buttonWidth = scale1m.Width + 3;
                scale1m.Location = new System.Drawing.Point(x, y);
                x += buttonWidth;
                scale1h.Location = new System.Drawing.Point(x, y);
                x += buttonWidth;
                scale12h.Location = new System.Drawing.Point(x, y);
                x += buttonWidth;
                scale1d.Location = new System.Drawing.Point(x, y);
                x += buttonWidth;
                scaleWeek.Location = new System.Drawing.Point(x, y);
            }

        }

        private void graph_right_Button_Click(object sender, EventArgs e)
        {
            // These three handlers only act when enable_nav_buttons has enabled the buttons, which
            // happens in every scale except Live.
            sensorGraph1.shift_graph_forward();
        }

        private void graph_left_Button_Click(object sender, EventArgs e)
        {
            sensorGraph1.shift_graph_back();
        }

        private void nowButton_Click(object sender, EventArgs e)
        {
            sensorGraph1.shift_graph_now();
        }

        private void customButton1_Click(object sender, EventArgs e)
        {
            this.Hide();
        }


        //hover
        private void detailsButton_MouseEnter(Object sender, EventArgs e)
        {
            // A selected button keeps its selected image; only unselected buttons switch to the
            // hover image.
            CustomButton thisButton = (CustomButton)sender;
            if (!thisButton.Selected)
            {
                thisButton.BackgroundImage = hoverButton;
                this.Refresh();
            }
        }
        //mouse leave
        private void detailsButton_MouseLeave(Object sender, EventArgs e)
        {
            // Restores the plain image only when the button is not selected, so the active scale
            // keeps its highlight after the pointer leaves.
            CustomButton thisButton = (CustomButton)sender;
            if (!thisButton.Selected)
            {
                thisButton.BackgroundImage = notSelectedButton;
                this.Refresh();
            }
        }
    }
}
