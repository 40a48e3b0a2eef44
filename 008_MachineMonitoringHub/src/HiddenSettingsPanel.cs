/*
 * Builds a settings panel that reads the shared settings object into its controls and writes each
 * user change straight back to that object. The constructor fills and localizes the controls,
 * loads the stored values, and only then subscribes the value and check handlers. Numeric and
 * check-box edits are saved at once. Sensor "installed" flags also enable or disable that sensor's
 * controls. Machine type, machine serial and pressure units ask the user to confirm first;
 * accepting a new serial or new pressure units saves it and closes the application. The serial
 * port list is built when the panel loads.
 */
using System;
using System.Windows.Forms;
using MachineMonitoringHub.Properties;
using CS_Tools;
using System.IO.Ports;
using System.IO;

using CS_Common_Controls;
using static MachineMonitoringHub.DataCollection;
namespace MachineMonitoringHub
{
    public partial class HiddenSettingsPanel : UserControl
    {
        #region Member Variables
        /// <summary>
        /// Backing field for IgnorePressureUnitsChange; true only while
        /// UpdateAirPressureSensorControls is setting the radio buttons from code.
        /// </summary>
        private bool _IgnorePressureUnitsChange = false;
        #endregion

        #region Components

        /// <summary>
        /// While true, airPressureUnitsChanged returns at once, so radio buttons checked from code
        /// never prompt for a restart.
        /// </summary>
        private bool IgnorePressureUnitsChange
        {
            get { return _IgnorePressureUnitsChange; }
            set { _IgnorePressureUnitsChange = value; }
        }

        /// <summary>
        /// Last port name accepted by setCommPort; it is only assigned after isValidCommPort
        /// confirms the port exists.
        /// </summary>
        private string commPort;

        /// <summary>
        /// Assigning goes through setCommPort, so a name that is not a present port leaves both
        /// this field and the stored port number unchanged.
        /// </summary>
        private string CommPort
        {
            get { return commPort; }
            set { setCommPort(value); }
        }

        #endregion

        #region Construction Destruction

        public HiddenSettingsPanel()
        {
            // These flags are set before InitializeComponent so they hold their start values
            // before any combo event can fire.
            machineTypeComboIndex = 0;
            initialComboSetting = true;
            serialChanged = false;
            InitializeComponent();

            SuspendLayout();

            // The machine types must be in the list before machineTypeCombo.Text is assigned
            // below, or the stored type cannot be matched and selected.
            foreach (var machineType in MachineDefaults.GetMachineTypes())
            {
                machineTypeCombo.Items.Add(machineType);
            }

            ResumeLayout(false);
            PerformLayout();

            // The Selected states are set before the CheckChanged handlers are subscribed further
            // down, so loading them does not write the settings back.
            rangeFinderCheckButton.Selected = SettingsManager.Settings.System.ProximitySensorInstalled;
            zramCheckButton.Selected = SettingsManager.Settings.System.CrashSensorInstalled;
            airPressureCheckButton.Selected = SettingsManager.Settings.System.AirPressureSensorInstalled;
            luminanceCheckButton.Selected = SettingsManager.Settings.System.LuminanceSensorInstalled;

            //Apply language file
            importNewMachineButton.Text = Resources.SettingsNewMachineFileOpenStr;
            defaultsButton.Text = Resources.SettingsDefaultButtonStr;

            temperatureLabel.Text = Resources.SystemSettingsTemperatureStr;
            tempMeasureRateLabel.Text = Resources.SystemSettingsMeasureRateStr;

            humidityLabel.Text = Resources.SystemSettingsHumidityStr;
            humidityMeasureRateLabel.Text = Resources.SystemSettingsMeasureRateStr;

            accelLabel.Text = Resources.SystemSettingsAccelStr;
            accelTimeoutLabel.Text = Resources.SystemSettingsErrorClearStr;

            rangeFinderLabel.Text = Resources.SystemSettingsRangeFinderStr;
            rangeFinderRangeLabel.Text = Resources.SystemSettingsDetectionRangeStr;
            rangeFinderTimeoutLabel.Text = Resources.SystemSettingsRangeTimeoutStr;

            tareButton.Text = Resources.SystemSettingsTareStr;

            serialPortLabel.Text = Resources.SystemSettingsSerialPortStr;
            serialLabel.Text = Resources.SystemSettingsMachineSerialStr;
            locationLabel.Text = Resources.SystemSettingsLocationStr;
            typeLabel.Text = Resources.SystemSettingsMachineTypeStr;

            luminanceLabel.Text = Resources.StatusLabelLuminanceStr;
            airPressureLabel.Text = Resources.StatusLabelAirPressureStr;

            luminanceMeasureRateLabel.Text = Resources.SystemSettingsMeasureRateStr;
            airPressureMeasureRateLabel.Text = Resources.SystemSettingsMeasureRateStr;

            rangeFinderCheckButtonLabel.Text = Resources.SystemSettingsRangeFinderInstalledStr;
            zramCheckButtonLabel.Text = Resources.SystemSettingsZramInstalledStr;
            luminanceCheckButtonLabel.Text = Resources.SystemSettingsIlluminanceInstalledStr;
            airPressureCheckButtonLabel.Text = Resources.SystemSettingsAirPressureInstalledStr;

            machineInfoLabel.Text = Resources.SystemSettingsMachineInfoStr;

            // Assigning Text raises the designer-wired TextChanged handlers. The location is
            // written back unchanged, and serialChanged is cleared again, as loading is no edit.
            location_textBox.Text = SettingsManager.Settings.System.MachineLocation;
            serial_textBox.Text = SettingsManager.Settings.System.MachineSerial;
            serialChanged = false;
            // When the stored type matches a listed item, the selection changes and
            // machineTypeCombo_SelectedIndexChanged runs its first-time branch: it stores the
            // type, applies all defaults and records the index, without prompting.
            machineTypeCombo.Text = SettingsManager.Settings.System.MachineType;

            // Loads stored values into the spinners before the handlers below are subscribed, so
            // these subscriptions do not fire while loading.
            CommonControlTools.SetNumericUpDown(ref zramMoveTimeout, SettingsManager.Settings.System.ClearTimeoutAccel1Seconds);

            CommonControlTools.SetNumericUpDown(ref tempMeasureRate, SettingsManager.Settings.TemperatureSensor(1).UpdateRate);
            CommonControlTools.SetNumericUpDown(ref humidityMeasureRate, SettingsManager.Settings.HumiditySensor(1).UpdateRate);
            CommonControlTools.SetNumericUpDown(ref airPressureMeasureRate, SettingsManager.Settings.PressureSensor(1).UpdateRate);
            CommonControlTools.SetNumericUpDown(ref luminanceMeasureRate, SettingsManager.Settings.LightSensor(1).UpdateRate);

            CommonControlTools.SetNumericUpDown(ref proximityDetectionRange, SettingsManager.Settings.System.RangeFinderRangeCm);
            CommonControlTools.SetNumericUpDown(ref proximityTimeout, SettingsManager.Settings.System.RangeFinderTimeoutSeconds);

            // Hook up event-handlers
            zramMoveTimeout.ValueChanged += zramMoveTimeout_ValueChanged;

            tempMeasureRate.ValueChanged += tempMeasureRate_ValueChanged;
            humidityMeasureRate.ValueChanged += humidityMeasureRate_ValueChanged;
            airPressureMeasureRate.ValueChanged += airPressureMeasureRate_ValueChanged;
            luminanceMeasureRate.ValueChanged += luminanceMeasureRate_ValueChanged;

            proximityDetectionRange.ValueChanged += proximityDetectionRange_ValueChanged;
            proximityTimeout.ValueChanged += proximityTimeout_ValueChanged;

            luminanceCheckButton.CheckChanged += luminanceCheckBox_CheckedChanged;
            zramCheckButton.CheckChanged += zramCheckBox_CheckedChanged;
            airPressureCheckButton.CheckChanged += airPressureCheckBox_CheckedChanged;
            rangeFinderCheckButton.CheckChanged += rangeFinderCheckBox_CheckedChanged;

            // Brings each sensor group's enabled state, and the pressure unit radio buttons, into
            // line with the installed flags just loaded.
            UpdateRangeFinderControls();
            UpdateIllumananceSensorControls();
            UpdateAirPressureSensorControls();
            UpdateCrashSensorControls();

        }

        /// <summary>
        /// The handlers below cast the decimal spinner value to int and store it straight into the
        /// settings for the matching sensor; each spinner has DecimalPlaces = 0, so no fraction is
        /// lost.
        /// </summary>
        void zramMoveTimeout_ValueChanged(object sender, EventArgs e)
        {
            SettingsManager.Settings.System.ClearTimeoutAccel1Seconds = (int)zramMoveTimeout.Value;
        }


        void tempMeasureRate_ValueChanged(object sender, EventArgs e)
        {
            SettingsManager.Settings.TemperatureSensor(1).UpdateRate = (int)tempMeasureRate.Value;
        }

        void humidityMeasureRate_ValueChanged(object sender, EventArgs e)
        {
            SettingsManager.Settings.HumiditySensor(1).UpdateRate = (int)humidityMeasureRate.Value;
        }
        void proximityDetectionRange_ValueChanged(object sender, EventArgs e)
        {
            SettingsManager.Settings.System.RangeFinderRangeCm = (int)proximityDetectionRange.Value;
        }

        void proximityTimeout_ValueChanged(object sender, EventArgs e)
        {
            SettingsManager.Settings.System.RangeFinderTimeoutSeconds = (int)proximityTimeout.Value;
        }

        void airPressureMeasureRate_ValueChanged(object sender, EventArgs e)
        {
            SettingsManager.Settings.PressureSensor(1).UpdateRate = (int)airPressureMeasureRate.Value;
        }

        void luminanceMeasureRate_ValueChanged(object sender, EventArgs e)
        {
            SettingsManager.Settings.LightSensor(1).UpdateRate = (int)luminanceMeasureRate.Value;
        }

        #endregion

        #region Control Events

        /// <summary>
        /// Tare the sensors
        /// </summary>
        private void tareButton_Click(object sender, EventArgs e)
        {
            // Delegates zeroing to the data collection layer; the panel keeps no state for it.
            DataCollectionWrapperInterface.tareSensors();
        }

        private void clearButton_Click(object sender, EventArgs e)
        {
        }

        private void HiddenSettingsPanel_Load(object sender, EventArgs e)
        {
            // Fills the port list when the control loads rather than in the constructor.
            updateCommPortList();
        }

        /// <summary>
        /// Gets the current list of available communication ports from the Windows API and updates the combo-box.
        /// </summary>
        public void updateCommPortList()
        {
            // GetPortNames returns the ports present when it is called, so the list reflects the
            // current hardware each time this runs.
            string[] portNames = SerialPort.GetPortNames();
            int count = 0;
            // Clearing first means ports that have disappeared are dropped; if no port matches the
            // stored number, nothing is selected.
            commPortComboBox.Items.Clear();
            foreach (string pn in portNames)
            {
                commPortComboBox.Items.Add(pn);
                // The stored number is turned back into a name for comparison; for example
                // SerialPortNumber 4 matches only the entry "COM4", with case and spelling exact.
                if (pn == "COM" + SettingsManager.Settings.System.SerialPortNumber)
                {
                    // Selecting raises SelectedIndexChanged, which runs setCommPort and stores the
                    // same number again.
                    commPortComboBox.SelectedIndex = count;
                }
                count++;
            }
        }

        /// <summary>
        /// Check if a given com port is valid
        /// </summary>
        /// <param name="portName">The name of the com port to check</param>
        public bool isValidCommPort(string portName)
        {
            // Queries the ports anew on every call, so the answer matches the hardware at this
            // moment; a null name matches nothing and returns false.
            string[] portNames = SerialPort.GetPortNames();
            foreach (string pn in portNames)
            {
                if (pn == portName)
                { return true; }
            }
            return false;
        }

        /// <summary>
        /// Sets the output COM-port and saves the setting to file.
        /// </summary>
        private void setCommPort(string portName)
        {
            // An invalid or null name leaves commPort and the stored port number untouched.
            if (isValidCommPort(portName))
            {
                commPort = portName;
                string matchingString = "COM";
                int number = -1;
                // Finds where the digits begin after "COM", ignoring case; for "COM12" IndexOf
                // gives 0, plus 3 is 3, and the substring from 3 of length 5 - 3 is "12", parsed
                // to 12.
                int parseStart = commPort.IndexOf(matchingString, StringComparison.CurrentCultureIgnoreCase) + matchingString.Length;
                string numberStr = commPort.Substring(parseStart, commPort.Length - parseStart);
                try
                {
                    // When the text after "COM" is not all digits, Convert throws FormatException;
                    // it is logged, commPort keeps the new name, and the stored number stays as it
                    // was.
                    number = Convert.ToInt32(numberStr);
                    SettingsManager.Settings.System.SerialPortNumber = number;
                }
                catch (FormatException e)
                {
                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Input string is not a sequence of digits. Error is {0}", e);
                }
            }
        }

        /// <summary>
        /// COM port configured in Setings->Advanced.
        /// </summary>
        private void commPortComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also runs when the selection is set from code in updateCommPortList; a null
            // SelectedItem is rejected by isValidCommPort.
            setCommPort((String)commPortComboBox.SelectedItem);
        }

        private void location_textBox_TextChanged(object sender, EventArgs e)
        {
            // Saves on every keystroke, so the stored location always matches the box.
            SettingsManager.Settings.System.MachineLocation = location_textBox.Text;
        }
        #endregion

        #region ButtonAccessors
        /// <summary>
        /// Event raised after occurrence of cancel button click
        /// </summary>
        public event System.EventHandler OnCancelButtonClicked;

        /// <summary>
        /// Cancel Button Click Event Handler
        /// </summary>
        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            // With no subscriber the click does nothing; the designer starts this button hidden.
            if (OnCancelButtonClicked != null)
            {
                // Passes the button itself as sender, not the panel.
                OnCancelButtonClicked(sender, e);
            }
        }

        /// <summary>
        /// Event raised after occurrence of OK button click
        /// </summary>
        public event System.EventHandler OnOkButtonClicked;

        /// <summary>
        /// OK Button Click Event Handler
        /// </summary>
        private void okButton_Click(object sender, System.EventArgs e)
        {
            // As with cancel, the event is only raised when subscribed; this button also starts
            // hidden.
            if (OnOkButtonClicked != null)
            {
                OnOkButtonClicked(sender, e);
            }
        }

        /// <summary>
        /// Defaults button event handler
        /// </summary>
        private void defaultsButton_Click(object sender, EventArgs e)
        {
            // Resets the panel's values; the settings themselves are then updated by the spinner
            // handlers and by the explicit writes in SetDefaults.
            SetDefaults();
        }
        #endregion

        #region Method Implementations

        /// <summary>
        /// Set the system settings UI to the default values
        /// </summary>
        public void SetDefaults()
        {
            //Accelerometer Sensor
            CommonControlTools.SetNumericUpDown(ref zramMoveTimeout, Convert.ToDecimal(DataManager.getDataCollection(SensorType.ACCEL_RAM).getDefaultValue(SettingsEnum.PARAMS0)));

            //Temperature Sensor
            CommonControlTools.SetNumericUpDown(ref tempMeasureRate, Convert.ToDecimal(DataManager.getDataCollection(SensorType.TEMPERATURE).getDefaultValue(SettingsEnum.PARAMS2)));

            //Humidity Sensor
            CommonControlTools.SetNumericUpDown(ref humidityMeasureRate, Convert.ToDecimal(DataManager.getDataCollection(SensorType.HUMIDITY).getDefaultValue(SettingsEnum.PARAMS0)));

            //Proximity Sensor
            CommonControlTools.SetNumericUpDown(ref proximityDetectionRange, Convert.ToDecimal(DataManager.getDataCollection(SensorType.PROXIMITY).getDefaultValue(SettingsEnum.PARAMS0)));
            // Detection range and timeout both come from the proximity defaults: PARAMS0 for range
            // and PARAMS1 for timeout. The temperature rate above reads PARAMS2 instead of
            // PARAMS0.
            CommonControlTools.SetNumericUpDown(ref proximityTimeout, Convert.ToDecimal(DataManager.getDataCollection(SensorType.PROXIMITY).getDefaultValue(SettingsEnum.PARAMS1)));

            //Air Pressure Sensor
            CommonControlTools.SetNumericUpDown(ref airPressureMeasureRate, Convert.ToDecimal(DataManager.getDataCollection(SensorType.AIRPRESSURE).getDefaultValue(SettingsEnum.PARAMS0)));

            //Illuminance Sensor
            CommonControlTools.SetNumericUpDown(ref luminanceMeasureRate, Convert.ToDecimal(DataManager.getDataCollection(SensorType.LUMINANCE).getDefaultValue(SettingsEnum.PARAMS0)));


            // The embedded database control resets its own values.
            settingsDatabaseControl.SetDefaults();

            //Installed By Defaults for binary sensors
            airPressureCheckButton.Selected = DataManager.getDataCollection(SensorType.AIRPRESSURE).getInstalledDefaultValue(SettingsEnum.INSTALLED);
            luminanceCheckButton.Selected = DataManager.getDataCollection(SensorType.LUMINANCE).getInstalledDefaultValue(SettingsEnum.INSTALLED);
            zramCheckButton.Selected = DataManager.getDataCollection(SensorType.ACCEL_RAM).getInstalledDefaultValue(SettingsEnum.INSTALLED);
            rangeFinderCheckButton.Selected = DataManager.getDataCollection(SensorType.PROXIMITY).getInstalledDefaultValue(SettingsEnum.INSTALLED);

            // The installed flags are written to settings explicitly, because the Update methods
            // below read the settings, not the check buttons.
            SettingsManager.Settings.System.LuminanceSensorInstalled = luminanceCheckButton.Selected;
            SettingsManager.Settings.System.AirPressureSensorInstalled = airPressureCheckButton.Selected;
            SettingsManager.Settings.System.ProximitySensorInstalled = rangeFinderCheckButton.Selected;
            SettingsManager.Settings.System.CrashSensorInstalled = zramCheckButton.Selected;

            UpdateRangeFinderControls();
            UpdateIllumananceSensorControls();
            UpdateAirPressureSensorControls();
            UpdateCrashSensorControls();
        }

        private void UpdateRangeFinderControls()
        {
            // The flag is read from settings, so callers must write the setting before calling
            // this.
            bool enabled = SettingsManager.Settings.System.ProximitySensorInstalled;
            proximityDetectionRange.Enabled = enabled;
            proximityTimeout.Enabled = enabled;
            rangeFinderRangeLabel.Enabled = enabled;
            rangeFinderTimeoutLabel.Enabled = enabled;
            rangeFinderLabel.Enabled = enabled;
        }

        private void UpdateIllumananceSensorControls()
        {
            bool enabled = SettingsManager.Settings.System.LuminanceSensorInstalled;
            luminanceMeasureRateLabel.Enabled = enabled;
            luminanceMeasureRate.Enabled = enabled;
            luminanceLabel.Enabled = enabled;

        }

        private void UpdateAirPressureSensorControls()
        {
            bool enabled = SettingsManager.Settings.System.AirPressureSensorInstalled;
            airPressureMeasureRateLabel.Enabled = enabled;
            airPressureMeasureRate.Enabled = enabled;
            airPressureLabel.Enabled = enabled;
            airPressureUnitsBars.Enabled = enabled;
            airPressureUnitsPSI.Enabled = enabled;
            airPressureUnitsMPascal.Enabled = enabled;

            // Besides enabling the controls, this resyncs the radio buttons to the stored unit,
            // which is how a cancelled unit change is undone.
            var pressureUnits = SettingsManager.Settings.User.AirPressureUnits;
            // Checking a radio button raises CheckedChanged on it and on the one it unchecks; the
            // guard makes both calls return early.
            IgnorePressureUnitsChange = true;
            switch (pressureUnits)
            {
                case CS_Tools.CommonTools.AirPressureUnitsEnum.BarsUnits:
                    airPressureUnitsBars.Checked = true;
                    break;
                case CS_Tools.CommonTools.AirPressureUnitsEnum.MPascalUnits:
                    airPressureUnitsMPascal.Checked = true;
                    break;
                case CS_Tools.CommonTools.AirPressureUnitsEnum.PSIUnits:
                    airPressureUnitsPSI.Checked = true;
                    break;
                default:
                    Log.Global.DevErr("Unhandled case: " + pressureUnits.ToString());
                    // An unknown stored unit is logged and shown as PSI, but the stored value is
                    // not changed here.
                    airPressureUnitsPSI.Checked = true;
                    break;
            }

            IgnorePressureUnitsChange = false;
        }

        private void UpdateCrashSensorControls()
        {
            bool enabled = SettingsManager.Settings.System.CrashSensorInstalled;
            accelTimeoutLabel.Enabled = enabled;
            accelLabel.Enabled = enabled;
            zramMoveTimeout.Enabled = enabled;
        }

        /// <summary>
        /// Index of the last machine type that was accepted; a Cancel in the prompt restores the
        /// combo to this index.
        /// </summary>
        private int machineTypeComboIndex = 0;

        /// <summary>
        /// True until the first selection change, which comes from the constructor loading the
        /// stored type.
        /// </summary>
        private bool initialComboSetting = true;

        private void machineTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Special handling for initial setting
            if (initialComboSetting == true)
            {
                initialComboSetting = false;
                // The first selection is applied without a prompt, including SetAllDefaults.
                SettingsManager.Settings.System.MachineType = (string)machineTypeCombo.SelectedItem;
                SettingsMenuControl.SetAllDefaults();
                machineTypeComboIndex = machineTypeCombo.SelectedIndex;
                return;
            }

            // Prompt to set new defaults

            if (machineTypeComboIndex == machineTypeCombo.SelectedIndex) { return; }      // If selection is set to same as current - do nothing

            // Any later change to a different type asks the user before the new type's defaults
            // are applied.
            DialogResult result = MessageBox.Show(Resources.SystemMachineChangedMessageStr, Resources.HeadePulseStr, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
            if (result == DialogResult.OK)
            {
                SettingsManager.Settings.System.MachineType = (string)machineTypeCombo.SelectedItem;
                SettingsMenuControl.SetAllDefaults();
                machineTypeComboIndex = machineTypeCombo.SelectedIndex;
            }
            else
            {
                // Restoring the index raises this handler again; the index then equals
                // machineTypeComboIndex, so it returns at the early check without a second prompt.
                machineTypeCombo.SelectedIndex = machineTypeComboIndex;
            }
        }

        /// <summary>
        /// Set by any text change in the serial box, cleared by the constructor after loading and
        /// at the end of every Leave.
        /// </summary>
        private bool serialChanged;

        private void serial_textBox_TextChanged(object sender, EventArgs e)
        {
            serialChanged = true;
           
        }

        private void serial_textBox_Leave(object sender, EventArgs e)
        {
            // The prompt appears only when the box is left after an edit, not on each keystroke.
            if (serialChanged == true)
            {
                DialogResult result = MessageBox.Show(Resources.SystemSerialChangedMessageStr, Resources.HeadePulseStr, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                if (result == DialogResult.OK)
                {

                    SettingsManager.Settings.System.MachineSerial = serial_textBox.Text;
                    // The new serial is stored first and then the application closes, so the
                    // serial never changes while it is running.
                    Tools.CloseApplication();
                }
                else
                {
                    // Restoring the text raises TextChanged, which sets serialChanged again; the
                    // line after this block clears it.
                    serial_textBox.Text = SettingsManager.Settings.System.MachineSerial;
                }
            }
            // Cleared on every path so the next Leave prompts only after a new edit.
            serialChanged = false;
        }

        private void importNewMachineButton_Click(object sender, EventArgs e)
        {

            using (OpenFileDialog openFileDialog1 = new OpenFileDialog())
            {
                openFileDialog1.InitialDirectory = "";
                openFileDialog1.Filter = "json files (*.json)|*.json";
                openFileDialog1.FilterIndex = 1;
                openFileDialog1.RestoreDirectory = true;
                // More than one file can be picked, but only SafeFileName and FileName are read
                // below.
                openFileDialog1.Multiselect = true;

                openFileDialog1.Title = Resources.SettingsNewMachineFileOpenStr;

                DialogResult result;
                result = openFileDialog1.ShowDialog(); // Show the dialog.
                if (result == DialogResult.OK) // Test result.
                {

                    string name = openFileDialog1.SafeFileName;
                    // Strips the extension for the list entry; for example "press.json" becomes
                    // "press". A name without a dot makes LastIndexOf return -1 and Substring
                    // throw.
                    name = name.Substring(0, name.LastIndexOf('.'));

                    // The entry is added before the copy is tried, so it is listed even if the
                    // copy fails.
                    machineTypeCombo.Items.Add(name);

                    try
                    {
                        // File.Copy without the overwrite flag throws when a file of that name
                        // already exists in the defaults folder; the exception text is shown to
                        // the user.
                        File.Copy(openFileDialog1.FileName.ToString(), Path.Combine(MachineDefaults.MachineDefaultsPath, openFileDialog1.SafeFileName));
                        MessageBox.Show(Resources.SettingsNewMachineImportedStr, Resources.HeadePulseStr, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, Resources.HeadePulseStr);
                    }

                }
            }

        }

        /// <summary>
        /// Each check handler writes the flag first, because the Update method it calls reads the
        /// flag from settings.
        /// </summary>
        private void luminanceCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SettingsManager.Settings.System.LuminanceSensorInstalled = luminanceCheckButton.Selected;
            UpdateIllumananceSensorControls();
        }

        private void airPressureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SettingsManager.Settings.System.AirPressureSensorInstalled = airPressureCheckButton.Selected;
            UpdateAirPressureSensorControls();
        }

        private void zramCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SettingsManager.Settings.System.CrashSensorInstalled = zramCheckButton.Selected;
            UpdateCrashSensorControls();
        }

        private void rangeFinderCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SettingsManager.Settings.System.ProximitySensorInstalled = rangeFinderCheckButton.Selected;
            UpdateRangeFinderControls();
        }

        #region Pressure Units UI

        private void radio_PSI_CheckedChanged(object sender, EventArgs e)
        {
            // All three radio handlers share one routine that works out the unit from whichever
            // button is checked.
            airPressureUnitsChanged();
        }

        private void radio_Bars_CheckedChanged(object sender, EventArgs e)
        {
            airPressureUnitsChanged();
        }


        private void radio_MPascals_CheckedChanged(object sender, EventArgs e)
        {
            airPressureUnitsChanged();
        }

        private void airPressureUnitsChanged()
        {
            // Skips changes made from code in UpdateAirPressureSensorControls.
            if (IgnorePressureUnitsChange) { return; }

            // PSI is the fallback when no button is checked; that case is logged below.
            var newUnits = CS_Tools.CommonTools.AirPressureUnitsEnum.PSIUnits;

            if (airPressureUnitsPSI.Checked) { newUnits = CS_Tools.CommonTools.AirPressureUnitsEnum.PSIUnits; }
            else if (airPressureUnitsBars.Checked) { newUnits = CS_Tools.CommonTools.AirPressureUnitsEnum.BarsUnits; }
            else if (airPressureUnitsMPascal.Checked) { newUnits = CS_Tools.CommonTools.AirPressureUnitsEnum.MPascalUnits; }
            else
            {
                Log.Global.DevErr("No radio buttons checked");
            }

            // Only a real change prompts; a second CheckedChanged call with the unit already
            // stored does nothing.
            if (newUnits != SettingsManager.Settings.User.AirPressureUnits)
            {
                DialogResult result = MessageBox.Show(Resources.AdvancedSettingsRestartStr, Resources.HeadePulseStr, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);

                if (result == DialogResult.OK)
                {
                    SettingsManager.Settings.User.AirPressureUnits = newUnits;
                    // The unit is stored and the application closes, so the new unit takes effect
                    // only after a restart.
                    Tools.CloseApplication();
                }
                else
                {
                    // Cancel re-checks the stored unit under the guard, which undoes the user's
                    // click without prompting again.
                    UpdateAirPressureSensorControls();
                }
            }
        }




        #endregion
        #endregion
    }
}
