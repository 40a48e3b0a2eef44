/*
 * Draws a status panel for one machine: its type, location and part number, an overall health icon
 * with a label, and, on the mini view instance, a row of per-sensor buttons. Each paint reads the
 * overall health from DataManager and polls every sensor's status into static latches. These
 * latches are shared by all instances and keep the worst warning or critical level, and the time
 * it was first seen, until reset_mini_status clears them. A click on a sensor button uses that
 * latched time to request a history window around the event, then raises the matching maximize
 * event for the host. Host code subscribes to the OnChild events and calls this_is_miniview on the
 * instance that should show the sensor buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CS_Common_Controls;
using DataCollectionWrapper;

namespace MachineMonitoringHub
{
    public partial class StatusControl : UserControl
    {
        /// <summary>
        /// Puts the mini and max view buttons on the same spot, 10 px in from the right edge and at
        /// the exit button's height (x = 508 - 40 - 10 = 458 at the designed size). Paint then
        /// shows only one of them, chosen by miniview_toggle. The exit button starts hidden.
        /// </summary>
        public StatusControl()
        {
            InitializeComponent();
            miniviewButton.Location = new System.Drawing.Point(this.Width - exitButton.Width - 10, exitButton.Location.Y);
            maxviewButton.Location = new System.Drawing.Point(this.Width - exitButton.Width - 10, exitButton.Location.Y);
            exitButton.Visible = false;
            // This grey brush draws the small captions above each identity field in Paint.
            detailsBrush = new SolidBrush(System.Drawing.Color.FromArgb(255,155,156,156));
        }
        private void StatusControl_Paint(object sender, PaintEventArgs e)
        {
            #region Machine ID
            // formatStatus is static, so every instance shares it, and this method changes it
            // again further down. Its settings must therefore be reset here on each paint so the
            // identity fields draw left-aligned on a single line.
            formatStatus.Alignment = StringAlignment.Near;
            formatStatus.LineAlignment = StringAlignment.Center;
            formatStatus.Trimming = StringTrimming.Character;
            formatStatus.FormatFlags = StringFormatFlags.NoWrap;

            // The three fields share x = 235 and a width of 240, with tops at 30, 93 and 155. That
            // leaves room above each one for the captions drawn later at y 16, 80 and 145.
            Rectangle serialNumBox = new Rectangle(fieldStartX, 30, fieldWidth, fieldHeight);
            Rectangle machineLocationBox = new Rectangle(fieldStartX, 30 + fieldHeight + 13, fieldWidth, fieldHeight);
            Rectangle machineNameBox = new Rectangle(fieldStartX, 30 + fieldHeight + fieldHeight + 25, fieldWidth, fieldHeight);
            Font noneFont = new Font("Open Sans", 10);

            // Each size comes from GetFontSizeToFitWidth between the 14 and 6 point bounds passed
            // here. serialNumBox is the measuring box for all three texts, since the boxes are the
            // same width.
            int fontSize = CommonControlTools.GetFontSizeToFitWidth(e, serialNumBox, "Open Sans", DataManager.MachineType, 14, 6);
            Font fontSerialNumStatus = new Font("Open Sans", fontSize);

            fontSize = CommonControlTools.GetFontSizeToFitWidth(e, serialNumBox, "Open Sans", DataManager.Location, 14, 6);
            Font fontMachineLocationStatus = new Font("Open Sans", fontSize);

            fontSize = CommonControlTools.GetFontSizeToFitWidth(e, serialNumBox, "Open Sans", DataManager.PartNumber, 14, 6);
            // This assigns the static fontPartNumStatus, so the size computed on this paint is
            // shared with every other instance.
            fontPartNumStatus = new Font("Open Sans", fontSize);

            e.Graphics.DrawString(DataManager.MachineType, fontSerialNumStatus, Brushes.White, serialNumBox, formatStatus);
            e.Graphics.DrawString(DataManager.Location, fontMachineLocationStatus, Brushes.White, machineLocationBox, formatStatus);
            e.Graphics.DrawString(DataManager.PartNumber, fontPartNumStatus, Brushes.White, machineNameBox, formatStatus);
            #endregion

            #region Machine Status
            // centerX is the same 50 px used as both x and y of the health icon below. The label
            // box built from it therefore lines up under the icon.
            int centerX = fieldHeight;

            Rectangle rect = new Rectangle(16, 12, 215, fieldHeight);
            fontSize = CommonControlTools.GetFontSizeToFitWidth(e, serialNumBox, "Open Sans", MachineMonitoringHub.Properties.Resources.StatusMachineStr, 18, 6);

            Font fontMachineStatus = new Font("Open Sans", fontSize);
            e.Graphics.DrawString(MachineMonitoringHub.Properties.Resources.StatusMachineStr, fontMachineStatus, Brushes.White, rect);
            #endregion

            // Polling on every paint keeps the static latches current. The results are only shown
            // through the sensor buttons when this control is the mini view.
            update_mini_status();
            // icons and statusLables each hold seven entries in the same order and are indexed by
            // the integer value of the health status. Index 0 pairs the disconnected icon with the
            // lost-connection text. Indices 2 and 5 share the warning image and text, and 3 and 6
            // share the error ones.
            e.Graphics.DrawImage(icons[(int)DataManager.SystemHealthStatus], fieldHeight, fieldHeight);
            e.Graphics.DrawString(MachineMonitoringHub.Properties.Resources.StatusTypeStr, noneFont, detailsBrush, new PointF(fieldStartX, 16));
            e.Graphics.DrawString(MachineMonitoringHub.Properties.Resources.StatusLocationStr, noneFont, detailsBrush, new PointF(fieldStartX, 80));
            e.Graphics.DrawString(MachineMonitoringHub.Properties.Resources.StatusPartNameStr, noneFont, detailsBrush, new PointF(fieldStartX, 145));


            // fontStatus is static, so a size set here carries over to later paints and other
            // instances. This method only lowers it: to 16 for an unknown status, then to 14 when
            // the language is neither en nor en-US. The language check runs second and so takes
            // precedence.
            if (DataManager.SystemHealthStatus == SystemHealth.HealthStatus.HealthUnknown)
            {
                fontStatus = new System.Drawing.Font("Open Sans", 16);
            }
            
            if(SettingsManager.Settings.Advanced.Language != "en" && SettingsManager.Settings.Advanced.Language != "en-US")
            {
                // Set status to a smaller font type
                fontStatus = new System.Drawing.Font("Open Sans", 14);
            }

            // The label box starts 20 px left of the icon and is 40 px wider than it, centring the
            // text under the icon at y = 205. Wrapping is switched back on so a longer label can
            // break onto a second line within the 50 px height.
            Rectangle statusBox = new Rectangle(centerX-20, 205, icons[(int)DataManager.SystemHealthStatus].Width + 40, fieldHeight);
            formatStatus.Alignment = StringAlignment.Center;
            formatStatus.LineAlignment = StringAlignment.Near;
            formatStatus.FormatFlags &= ~StringFormatFlags.NoWrap;
            e.Graphics.DrawString(statusLables[(int)DataManager.SystemHealthStatus], fontStatus, Brushes.White, statusBox, formatStatus);

            // miniview_toggle is public and set from outside. True shows the maximize button;
            // false shows the mini view button in the same place.
            if (miniview_toggle)
            {
                maxviewButton.Visible = true;
                miniviewButton.Visible = false;
            }
            else
            {
                maxviewButton.Visible = false;
                miniviewButton.Visible = true;
            }
            // Sensor buttons are placed right to left from x = 443 at a 44 px pitch (40 px button
            // plus 4 px gap), skipping optional sensors that are not installed. With all six
            // installed, luminance, pressure, humidity, temperature, vibration and crash sit at
            // 443, 399, 355, 311, 267 and 223. With no optional sensors, humidity takes 443,
            // temperature 399 and vibration 355.
            if(this_is_the_miniview_status_control)
            {
                int right_most_x_loc = 443;
                int status_button_ypos = 200;
                int status_button_width = 40;
                int status_button_padding = 4;
                int status_button_pitch = status_button_width + status_button_padding;

                if (SettingsManager.Settings.System.LuminanceSensorInstalled)
                {
                    luminButton.Location = new Point(right_most_x_loc, status_button_ypos);
                    right_most_x_loc = right_most_x_loc - status_button_pitch;

                    // A lost connection overrides the latched level and shows image 3, the
                    // disconnected picture. Otherwise the latched value 0, 1 or 2 picks the
                    // normal, warning or critical picture; the same rule applies to every sensor
                    // below.
                    if (lumin_mini_connection == 1)
                    {
                        luminButton.BackgroundImage = lumin_status_image[3];
                    }
                    else
                    {
                        luminButton.BackgroundImage = lumin_status_image[lumin_mini_status];
                    }
                }
                
                if (SettingsManager.Settings.System.AirPressureSensorInstalled)
                {
                    pressureButton.Location = new Point(right_most_x_loc, status_button_ypos);
                    right_most_x_loc = right_most_x_loc - status_button_pitch;

                    if (pres_mini_connection == 1)
                    {
                        pressureButton.BackgroundImage = pres_status_image[3];
                    }
                    else
                    {
                        pressureButton.BackgroundImage = pres_status_image[pres_mini_status];
                    }
                }

                humidButton.Location = new Point(right_most_x_loc, status_button_ypos);
                right_most_x_loc = right_most_x_loc - status_button_pitch;

                if (humid_mini_connection == 1)
                {
                    humidButton.BackgroundImage = humid_status_image[3];
                }
                else
                {
                    humidButton.BackgroundImage = humid_status_image[humid_mini_status];
                }

                tempButton.Location = new Point(right_most_x_loc, status_button_ypos);
                right_most_x_loc = right_most_x_loc - status_button_pitch;

                if (temp_mini_connection == 1)
                {
                    tempButton.BackgroundImage = temp_status_image[3];
                }
                else
                {
                    tempButton.BackgroundImage = temp_status_image[temp_mini_status];
                }
                
                vibeButton.Location = new Point(right_most_x_loc, status_button_ypos);
                right_most_x_loc = right_most_x_loc - status_button_pitch;

                if (base_mini_connection == 1)
                {
                    vibeButton.BackgroundImage = base_status_image[3];
                }
                else
                {
                    vibeButton.BackgroundImage = base_status_image[base_mini_status];
                }

                if (SettingsManager.Settings.System.CrashSensorInstalled)
                {
                    zramButton.Location = new Point(right_most_x_loc, status_button_ypos);
                    right_most_x_loc = right_most_x_loc - status_button_pitch;

                    if (zram_mini_connection == 1)
                    {
                        zramButton.BackgroundImage = zram_status_image[3];
                    }
                    else
                    {
                        zramButton.BackgroundImage = zram_status_image[zram_mini_status];
                    }
                }

                // Visibility follows the installed flags, so a button for an uninstalled sensor is
                // hidden while keeping whatever position it last had.
                zramButton.Visible      = SettingsManager.Settings.System.CrashSensorInstalled;
                pressureButton.Visible  = SettingsManager.Settings.System.AirPressureSensorInstalled;
                luminButton.Visible     = SettingsManager.Settings.System.LuminanceSensorInstalled;
                vibeButton.Visible      = true;
                tempButton.Visible      = true;
                humidButton.Visible     = true;
            }
            else
            {
                // Only the instance marked by this_is_miniview ever shows the sensor buttons.
                zramButton.Visible          = false;
                vibeButton.Visible          = false;
                tempButton.Visible          = false;
                humidButton.Visible         = false;
                pressureButton.Visible      = false;
                luminButton.Visible         = false;
            }
        }

        public event EventHandler OnChildMiniViewToggled;

        /// <summary>
        /// After the host is notified, every sensor latch is cleared and re-polled, and Refresh
        /// repaints the control immediately with that fresh state.
        /// </summary>
        private void miniviewButton_Click(object sender, EventArgs e)
        {
            if (OnChildMiniViewToggled != null)
            {
                OnChildMiniViewToggled(sender, e);
            }
            reset_mini_status();
            this.Refresh();
        }

        public event EventHandler OnChildExit;

        private void exitButton_Click(object sender, EventArgs e)
        {
            if (OnChildExit != null)
            {
                OnChildExit(sender, e);
            }
            return;
        }

        public event EventHandler OnChildMaximize;
        private void maxviewButton_Click(object sender, EventArgs e)
        {
            if (OnChildMaximize != null)
            {
                OnChildMaximize(sender, e);
            }
            this.Refresh();
            return;
        }

        public event MouseEventHandler OnChildDrag;
        /// <summary>
        /// Passes presses on the control's own surface to OnChildDrag. Presses on the child buttons
        /// go to those buttons instead and do not reach this handler.
        /// </summary>
        private void StatusControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (OnChildDrag != null)
            {
                OnChildDrag(sender, e);
            }
        }

        private void StatusControl_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Sets the flag Paint checks before laying out and showing the sensor buttons. Nothing in
        /// this class clears it again.
        /// </summary>
        public void this_is_miniview()
        {
            this_is_the_miniview_status_control = true;
        }

        /// <summary>
        /// Latches the worst level seen for one sensor. Critical always sets 2, while Warning sets
        /// 1 only from 0, so a critical latch is never lowered. The event time is stamped only on
        /// the first escalation after a reset: a warning at 10:00 followed by critical at 10:05
        /// keeps 10:00. Unlike the level, the connection flag is recomputed on every call and
        /// clears as soon as the status is anything but LostConnection.
        /// </summary>
        private static void update_sensor_data(DataCollection.StatusEnum t_status_enum, ref int t_mini_status, ref DateTime t_event_time, ref int t_mini_connection)
        {
            if (t_status_enum == DataCollection.StatusEnum.Critical)
            {
                t_mini_status = 2;
                set_date_time(ref t_event_time);
            }
            else if (t_mini_status == 0 && t_status_enum == DataCollection.StatusEnum.Warning)
            {
                t_mini_status = 1;
                set_date_time(ref t_event_time);
            }
            if (t_status_enum == DataCollection.StatusEnum.LostConnection)
            {
                t_mini_connection = 1;
            }
            else
            {
                t_mini_connection = 0;
            }
        }

        /// <summary>
        /// Reads each sensor's current status from DataManager and passes it to update_sensor_data.
        /// The crash, air pressure and luminance sensors are read only when installed; otherwise
        /// their latches keep their previous values. Because all of this is static, paints from
        /// every instance update the same state.
        /// </summary>
        private static void update_mini_status()
        {
            base_status_enum = DataManager.getDataCollection(DataCollection.SensorType.ACCEL_BASE).Status;
            temp_status_enum = DataManager.getDataCollection(DataCollection.SensorType.TEMPERATURE).Status;
            humid_status_enum = DataManager.getDataCollection(DataCollection.SensorType.HUMIDITY).Status;

            if (SettingsManager.Settings.System.CrashSensorInstalled)
            {
                zram_status_enum = DataManager.getDataCollection(DataCollection.SensorType.ACCEL_RAM).Status;
                update_sensor_data(zram_status_enum, ref zram_mini_status, ref zram_event_time, ref zram_mini_connection);
            }

            update_sensor_data(base_status_enum, ref base_mini_status, ref base_event_time, ref base_mini_connection);
            update_sensor_data(temp_status_enum, ref temp_mini_status, ref temp_event_time, ref temp_mini_connection);
            update_sensor_data(humid_status_enum, ref humid_mini_status, ref humid_event_time, ref humid_mini_connection);


            if (SettingsManager.Settings.System.AirPressureSensorInstalled)
            {
                pres_status_enum = DataManager.getDataCollection(DataCollection.SensorType.AIRPRESSURE).Status;
                update_sensor_data(pres_status_enum, ref pres_mini_status, ref pres_event_time, ref pres_mini_connection);
            }

            if (SettingsManager.Settings.System.LuminanceSensorInstalled)
            {
                lumin_status_enum = DataManager.getDataCollection(DataCollection.SensorType.LUMINANCE).Status;
                update_sensor_data(lumin_status_enum, ref lumin_mini_status, ref lumin_event_time, ref lumin_mini_connection);
            }
        }

        /// <summary>
        /// DateTime.MinValue means no event yet, so the first stamp stays until reset_mini_status
        /// restores MinValue.
        /// </summary>
        private static void set_date_time(ref DateTime t_datetime)
        {
            if (t_datetime == DateTime.MinValue)
            {
                t_datetime = DateTime.Now;
            }
        }

        /// <summary>
        /// Clears levels and event times but not the connection flags, then polls at once. Any
        /// sensor still in warning or critical therefore re-latches immediately, stamped with the
        /// current time.
        /// </summary>
        public static void reset_mini_status()
        {
            zram_mini_status = 0;
            base_mini_status = 0;
            temp_mini_status = 0;
            humid_mini_status = 0;
            pres_mini_status = 0;
            lumin_mini_status = 0;

            zram_event_time = DateTime.MinValue;
            base_event_time = DateTime.MinValue;
            temp_event_time = DateTime.MinValue;
            humid_event_time = DateTime.MinValue;
            pres_event_time = DateTime.MinValue;
            lumin_event_time = DateTime.MinValue;
            update_mini_status();
        }

        /// <summary>
        /// Builds a one-hour window centred on the event: an event at 14:20:00 gives 13:50:00 to
        /// 14:50:00, each preceded by its date. Escaping the separators keeps the colons literal
        /// instead of using the culture's time separator.
        /// </summary>
        private static void set_history_time_range(ref DateTime t_datetime, ref string t_start_time, ref string t_end_time)
        {
            t_start_time = t_datetime.AddMinutes(-30).ToString("yyyy\\-MM\\-dd HH\\:mm\\:ss");
            t_end_time = t_datetime.AddMinutes(30).ToString("yyyy\\-MM\\-dd HH\\:mm\\:ss");
        }

        public event EventHandler OnChildMaximizeToCrash;
        /// <summary>
        /// History is requested only if a crash event has been latched, for the window around it.
        /// It uses the accelerometer collection with 1u as the second argument, where the vibration
        /// button passes 0u. The maximize event is raised and the control repainted either way.
        /// </summary>
        private void zramButton_Click(object sender, EventArgs e)
        {
            if (zram_event_time != DateTime.MinValue)
            {
                string start = "", end = "";
                set_history_time_range(ref zram_event_time, ref start, ref end);
                DataCollectionWrapperInterface.setHistoryReadRange(
                    SettingsManager.Settings.System.MachineSerial,
                    1u,
                    Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS, start, end,
                    Enum_DataManager_Wrapper_Density.HEX_1_SECOND_CS);
            }
            if (OnChildMaximizeToCrash != null)
            {
                OnChildMaximizeToCrash(sender, e);
            }
            this.Refresh();
        }

        public event EventHandler OnChildMaximizeToVibe;
        /// <summary>
        /// Follows the same flow as the crash button, but for the vibration latch with 0u.
        /// </summary>
        private void vibeButton_Click(object sender, EventArgs e)
        {
            if (base_event_time != DateTime.MinValue)
            {
                string start = "", end = "";
                set_history_time_range(ref base_event_time, ref start, ref end);
                DataCollectionWrapperInterface.setHistoryReadRange(
                    SettingsManager.Settings.System.MachineSerial,
                    0u,
                    Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS, start, end,
                    Enum_DataManager_Wrapper_Density.HEX_1_SECOND_CS);
            }
            if (OnChildMaximizeToVibe != null)
            {
                OnChildMaximizeToVibe(sender, e);
            }
            this.Refresh();
        }

        public event EventHandler OnChildMaximizeToTemp;
        private void tempButton_Click(object sender, EventArgs e)
        {
            if (temp_event_time != DateTime.MinValue)
            {
                string start = "", end = "";
                set_history_time_range(ref temp_event_time, ref start, ref end);
                DataCollectionWrapperInterface.setHistoryReadRange(
                    SettingsManager.Settings.System.MachineSerial,
                    0u,
                    Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS, start, end,
                    Enum_DataManager_Wrapper_Density.HEX_1_SECOND_CS);
            }
            if (OnChildMaximizeToTemp != null)
            {
                OnChildMaximizeToTemp(sender, e);
            }
            this.Refresh();
        }

        public event EventHandler OnChildMaximizeToHumid;
        /// <summary>
        /// Besides setting the read range, the humidity, pressure and luminance buttons switch the
        /// wrapper to history mode and set Tools.StreamingSeconds to 3000 (50 × 60). The crash,
        /// vibration and temperature buttons leave both settings untouched.
        /// </summary>
        private void humidButton_Click(object sender, EventArgs e)
        {
            if (humid_event_time != DateTime.MinValue)
            {
                string start = "", end = "";
                set_history_time_range(ref humid_event_time, ref start, ref end);
                DataCollectionWrapperInterface.setHistoryReadRange(
                    SettingsManager.Settings.System.MachineSerial,
                    0u,
                    Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS, start, end,
                    Enum_DataManager_Wrapper_Density.HEX_1_SECOND_CS);
                DataCollectionWrapperInterface.dataMode = DataCollectionWrapperInterface.Data_Mode.HISTORY_DATA_MODE;
                Tools.StreamingSeconds = 50 * 60;
            }
            if (OnChildMaximizeToHumid != null)
            {
                OnChildMaximizeToHumid(sender, e);
            }
            this.Refresh();
        }

        public event EventHandler OnChildMaximizeToPressure;
        /// <summary>
        /// Reads the pressure latch, which update_mini_status fills only when the air pressure
        /// sensor is installed.
        /// </summary>
        private void pressureButton_Click(object sender, EventArgs e)
        {
            if (pres_event_time != DateTime.MinValue)
            {
                string start = "", end = "";
                set_history_time_range(ref pres_event_time, ref start, ref end);
                DataCollectionWrapperInterface.setHistoryReadRange(
                    SettingsManager.Settings.System.MachineSerial,
                    0u,
                    Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS, start, end,
                    Enum_DataManager_Wrapper_Density.HEX_1_SECOND_CS);
                DataCollectionWrapperInterface.dataMode = DataCollectionWrapperInterface.Data_Mode.HISTORY_DATA_MODE;
                Tools.StreamingSeconds = 50 * 60;
            }
            if (OnChildMaximizeToPressure != null)
            {
                OnChildMaximizeToPressure(sender, e);
            }
            this.Refresh();
        }

        public event EventHandler OnChildMaximizeToLumin;
        /// <summary>
        /// Reads the luminance latch, which update_mini_status fills only when the luminance sensor
        /// is installed.
        /// </summary>
        private void luminButton_Click(object sender, EventArgs e)
        {
            if (lumin_event_time != DateTime.MinValue)
            {
                string start = "", end = "";
                set_history_time_range(ref lumin_event_time, ref start, ref end);
                DataCollectionWrapperInterface.setHistoryReadRange(
                    SettingsManager.Settings.System.MachineSerial,
                    0u,
                    Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS, start, end,
                    Enum_DataManager_Wrapper_Density.HEX_1_SECOND_CS);
                DataCollectionWrapperInterface.dataMode = DataCollectionWrapperInterface.Data_Mode.HISTORY_DATA_MODE;
                Tools.StreamingSeconds = 50 * 60;
            }
            if (OnChildMaximizeToLumin != null)
            {
                OnChildMaximizeToLumin(sender, e);
            }
            this.Refresh();
        }
    }
}
