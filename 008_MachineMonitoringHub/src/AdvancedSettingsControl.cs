/*
 * A settings page loads the advanced options from SettingsManager.Settings.Advanced into its
 * controls when it is built, and each change handler writes its edited value straight back into
 * that shared settings object. The page also sends a firmware tar file to the hub over SFTP using
 * the Rebex client, and queues a reset command to restart the hub. After that reset, a 250 ms
 * timer and two flags track the hub going offline and then coming back, and the timer stops once
 * it reconnects.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using MachineMonitoringHub.Properties;

namespace MachineMonitoringHub
{
	/// <summary>
	/// The layout comes from InitializeComponent. The constructor fills in the resource strings and
	/// the stored values, and the handlers below keep the settings in sync with the controls.
	/// </summary>
	public class AdvancedSettingsControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// InitializeComponent must run first, because every statement after it uses controls that
		/// it creates.
		/// </summary>
		public AdvancedSettingsControl()
		{
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();
 
			folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			folderBrowserDialog1.ShowNewFolderButton = true;
 
			labelMainAppLogZones.Text  = Properties.Resources.AdvancedLogZonesStr;
				
			// The firmware version is read-only here, and the timer, the reboot handler and
			// VisibleChanged refresh it from the settings.
			firmwareVersiontextBox.Text = SettingsManager.Settings.Advanced.FirmwareVersion;
			firmwareVersiontextBox.Enabled = false;

			debugLogLabel.Text = Properties.Resources.AdvancedDebugLoggingStr;
			loggingCheckButtonLabel.Text = Properties.Resources.AdvancedLoggingToggleStr;

			firmwareLabel.Text = Properties.Resources.AdvancedFirmwareStr;
			firmwareVersionLabel.Text = Properties.Resources.AdvancedFirmwareVersionStr;
			firmwareUpdateButton.Text = Properties.Resources.AdvancedFirmwareUpdateStr;

			notificationSetupLabel.Text = Properties.Resources.AdvancedNotificationSetupStr;
			smtpServerLabel.Text = Properties.Resources.AdvancedSmtpServerStr;
			portLabel.Text = Properties.Resources.AdvancedSmtpServerPortStr;
			emailAddressLabel.Text = Properties.Resources.AdvancedEmailAddressStr;
			emailPasswordLabel.Text = Properties.Resources.AdvancedEmailPasswordStr;
			passwordButton.Text = Properties.Resources.AdvancedChangePasswordStr;

			miscLabel.Text = Properties.Resources.AdvancedMiscStr;
			miniViewAutoPopupEnableLabel.Text = Properties.Resources.AdvancedMiniviewPopupEnableStr;
			splashCheckButtonLabel.Text = Properties.Resources.AdvancedSplashCheckBoxStr;
			autoLogoutCheckButtonLabel.Text = Properties.Resources.AdvancedAutoLogoutCheckBoxStr;
			languageLabel.Text = Properties.Resources.AdvancedLanguageLabelStr;

			// These handlers are subscribed before the stored values are assigned further down. If
			// those assignments raise CheckChanged, the handlers only write the loaded values back
			// unchanged.
			loggingCheckButton.CheckChanged += new EventHandler(loggingCheckBox_CheckedChanged);
			splashCheckButton.CheckChanged += new EventHandler(splashCheckBox_CheckedChanged);
			pcdmisLoggingCheckButton.CheckChanged += new EventHandler(pcdmisLoggingCheckBox_Click);
			miniViewAutoPopupEnableCheckButton.CheckChanged += new EventHandler(miniViewAutoPopupEnableCheckBox_CheckedChanged);
			 
			// Both status labels stay hidden until a firmware upload or a reboot shows them.
			updateFwStatusLabel.Text = Properties.Resources.AdvancedUpdateFwStatusConnectingStr;
			updateFwStatusLabel.Visible = false;
			rebootHUBLabel.Text = Properties.Resources.AdvancedUpdateFwStatusRebootStr;
			rebootHUBLabel.Visible = false;
			rebootHubButton.Text = Properties.Resources.AdvancedUpdateFwStatusRebootButtonStr;
			rebootHubButton.Visible = true;
			 
			// The child password control raises this event when it is done, and the handler hides
			// the overlay again.
			changePasswordControl1.OnPasswordChange += new System.EventHandler(child_OnPasswordChange);
 
			loggingCheckButton.Selected = SettingsManager.Settings.Advanced.EnableDebugLogging;
			splashCheckButton.Selected = SettingsManager.Settings.Advanced.EnableSplashScreen;
			miniViewAutoPopupEnableCheckButton.Selected = SettingsManager.Settings.Advanced.EnableMiniviewPopup;
		 
			pcdmisLoggingCheckButton.Selected = SettingsManager.Settings.Advanced.EnablePcdmisAutomation;
			pcdmisLoggingCheckButtonLabel.Text = Properties.Resources.AdvancedPcdmisLoggingStr;
			 
			emailServerTextBox.Text = SettingsManager.Settings.Advanced.NotificationSmtpServer;
			emailAddressTextBox.Text = SettingsManager.Settings.Advanced.NotificationEmailAddress;
			emailPasswordTextBox.Text = SettingsManager.Settings.Advanced.NotificationEmailPassword;			 
			// The port is stored as an int, but the numeric control works in decimals.
			// smtpPortNumericUpDown_ValueChanged converts it back with Decimal.ToInt32.
			CS_Common_Controls.CommonControlTools.SetNumericUpDown(ref smtpPortNumericUpDown, Convert.ToDecimal(SettingsManager.Settings.Advanced.NotificationSmtpServerPort));

			// set up the log zone textbox
			textBoxMainAppLogZone.Text = SettingsManager.Settings.Advanced.ApplicationLogZones.ToString("X4");

			// set up language control
			languageCombo.Items.Add("English");
			// The order of these items fixes the indexes used just below (English 0, Deutsch 1,
			// Español 2, Français 3, Italiano 4), so reordering them needs both blocks changed.
			languageCombo.Items.Add("Deutsch");
			languageCombo.Items.Add("Español");
			languageCombo.Items.Add("Français");
			languageCombo.Items.Add("Italiano");
			// The combo starts with no selection, so each branch here changes the index and fires
			// SelectedIndexChanged exactly once. initialIndexChange swallows that first message
			// box. A stored "en-US" selects index 0, and the handler then rewrites the setting as
			// "en".
			if (SettingsManager.Settings.Advanced.Language.Equals("en") || SettingsManager.Settings.Advanced.Language.Equals("en-US"))
			{
				languageCombo.SelectedIndex = 0;
			}
			else if (SettingsManager.Settings.Advanced.Language.Equals("de"))
			{
				languageCombo.SelectedIndex = 1;
			}
			else if (SettingsManager.Settings.Advanced.Language.Equals("es"))
			{
				languageCombo.SelectedIndex = 2;
			}
			else if (SettingsManager.Settings.Advanced.Language.Equals("fr"))
			{
				languageCombo.SelectedIndex = 3;
			}
			else if (SettingsManager.Settings.Advanced.Language.Equals("it"))
			{
				languageCombo.SelectedIndex = 4;
			}
			else languageCombo.SelectedIndex = 0;

			this.Refresh();
		}

		/// <summary>
		/// This is set by rebootHubButton_Click and means the reset was sent but the hub has not
		/// yet been seen offline.
		/// </summary>
		private bool m_HubRebooted = false;
		/// <summary>
		/// This is set by the timer once the hub has gone offline after a reset, and cleared when
		/// it is connected again.
		/// </summary>
		private bool m_WaitingForReconnect = false;
		/// <summary>
		/// This is true only until the first SelectedIndexChanged, which is the one raised by the
		/// constructor.
		/// </summary>
		private bool initialIndexChange = true;
		/// <summary>
		/// The timer runs every 250 ms, started by the reboot button. The first phase waits for
		/// HubConnected to go false, so a hub that has not yet dropped is not mistaken for one that
		/// has already restarted. The second phase waits for it to go true again, then shows the
		/// completion text and stops the timer.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			if(m_HubRebooted)
			{
				if(!Tools.SystemHealthStatus.HubConnected)
				{
					m_WaitingForReconnect = true;
					m_HubRebooted = false;
				}
			}
			if(m_WaitingForReconnect)
			{
				if(Tools.SystemHealthStatus.HubConnected)
				{
					Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_STATUS_INFO, "Reconnected after reboot!");
					m_WaitingForReconnect = false;
					rebootHUBLabel.Text = Properties.Resources.AdvancedUpdateFwStatusRebootComplete;
					updateFwStatusLabel.Visible = false;
					timer_advanced_control.Stop();
				}
			}
			// The version text is refreshed on every tick, so a value updated elsewhere after the
			// reconnect shows up while the timer is still running.
			firmwareVersiontextBox.Text = SettingsManager.Settings.Advanced.FirmwareVersion;
		}

		/// <summary>
		/// This runs entirely on the UI thread. It checks the hub, asks for a .tar file, uploads it
		/// as root to /usr/local on Tools.HubAddress, then shows success or error and prompts for a
		/// reboot on success.
		/// </summary>
		private void firmwareUpdateButton_Click(object sender, EventArgs e)
		{
			string errorString;
 
			if(!DataCollectionWrapperInterface.isHubReady(5))
			{
				errorString = Properties.Resources.AdvancedUpdateFWStatusHUBNotConnectedStr;
				System.Windows.Forms.MessageBox.Show(errorString, null,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}
			 
			string user = "root";
			string host = Tools.HubAddress;
			System.Windows.Forms.OpenFileDialog OpenDlg = new System.Windows.Forms.OpenFileDialog();
			OpenDlg.Filter = "tar files (*.tar)|*.tar";
			OpenDlg.FilterIndex = 1;
			String source = "";			 
			 
			// This clears any earlier reboot state, so the timer cannot act on a stale flag from
			// before this upload.
			m_HubRebooted = false;
			 
			if (OpenDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				source = OpenDlg.FileName;
			}
			// A cancelled dialog leaves source empty and ends the click with nothing sent.
			if (source == "")
			{
				return;
			}
			// SafeFileName has no folder part, so picking C:\fw\hub.tar gives the destination
			// /usr/local/hub.tar.
			String filename = OpenDlg.SafeFileName;
			String destination = "/usr/local/" + filename;
			 
			Rebex.Net.Sftp Client = new Rebex.Net.Sftp();
			if (Client != null)
			{
				updateFwStatusLabel.Text = Properties.Resources.AdvancedUpdateFwStatusConnectingStr;
				updateFwStatusLabel.Visible = true;
				 
				// The upload blocks the UI thread, so explicit refreshes are the only way the
				// status text is repainted between steps.
				this.Refresh();
				try
				{
					Client.Connect(host);
					Client.Login(user, "");
					updateFwStatusLabel.Text = Properties.Resources.AdvancedUpdateFwStatusCopyingStr;
					this.Refresh();
					long result = Client.PutFile(source,destination);
					Client.Disconnect();
					// A nonzero result from PutFile counts as success. Zero shows the error text
					// and no reboot prompt.
					if (result != 0)
					{
						updateFwStatusLabel.Text = Properties.Resources.AdvancedUpdateFwStatusCompleteSuccessStr;
						rebootHUBLabel.Text = Properties.Resources.AdvancedUpdateFwStatusRebootStr;
						// The reboot prompt becomes visible here. The actual restart waits for the
						// user to press the reboot button.
						rebootHUBLabel.Visible = true;
					}
					else 
					{
						updateFwStatusLabel.Text = Properties.Resources.AdvancedUpdateFwStatusErrorStr;
					}
					this.Refresh();
				}
				catch (Exception Ex)
				{
					string errorMessage = Ex.Message;
					// Any exception from connect, login or transfer is logged, shown on the status
					// label and in a message box. The session is closed only if it is still
					// connected.
					Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "FW Upgrade Error {0}", errorMessage );
					updateFwStatusLabel.Text = Properties.Resources.AdvancedUpdateFwStatusErrorStr;
					errorString = "FW Upgrade Error: " + errorMessage;
					System.Windows.Forms.MessageBox.Show(errorString, null,
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error);
					this.Refresh();
					if (Client.IsConnected) Client.Disconnect();
				}        
			}
		}

		private void loggingCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			SettingsManager.Settings.Advanced.EnableDebugLogging = loggingCheckButton.Selected;
		}
		
		private void emailServerTextBox_TextChanged(object sender, EventArgs e)
		{
			SettingsManager.Settings.Advanced.NotificationSmtpServer = emailServerTextBox.Text;
		}

		private void emailAddressTextBox_TextChanged(object sender, EventArgs e)
		{
			SettingsManager.Settings.Advanced.NotificationEmailAddress = emailAddressTextBox.Text;
		}

		private void emailPasswordTextBox_TextChanged(object sender, EventArgs e)
		{
			SettingsManager.Settings.Advanced.NotificationEmailPassword = emailPasswordTextBox.Text;
		}

		/// <summary>
		/// This stretches the password child control over the whole page at the origin and clears
		/// its fields. BringToFront keeps it above the three panels.
		/// </summary>
		private void passwordButton_Click(object sender, EventArgs e)
		{
			changePasswordControl1.BringToFront();
			changePasswordControl1.Location = new Point(0,0);
			changePasswordControl1.Size = new Size(897,430);
			changePasswordControl1.Visible = true;
			changePasswordControl1.reset_control();
			changePasswordControl1.Invalidate();

			this.Refresh();

		}

		public void child_OnPasswordChange(Object sender, EventArgs e)
		{
			changePasswordControl1.Visible = false;
			this.Refresh();
		}
		
		/// <summary>
		/// This runs on both show and hide. It closes the password overlay and hides the status
		/// labels, but keeps the reboot label visible while a reboot is still being tracked by the
		/// flags.
		/// </summary>
		private void AdvancedSettingsControl_VisibleChanged(object sender, EventArgs e)
		{
			changePasswordControl1.Visible = false;
			updateFwStatusLabel.Visible = false;
			rebootHUBLabel.Visible = false;
			if(m_WaitingForReconnect || m_HubRebooted)rebootHUBLabel.Visible = true;
			firmwareVersiontextBox.Text = SettingsManager.Settings.Advanced.FirmwareVersion;
			this.Refresh();
		}

		/// <summary>
		/// The hub must be ready, or no reset is queued. The 500 ms sleep blocks the UI before the
		/// flags are set.
		/// </summary>
		private void rebootHubButton_Click(object sender, EventArgs e)
		{
			if(!DataCollectionWrapperInterface.isHubReady(5))
			{
				String errorString = Properties.Resources.AdvancedUpdateFWStatusHUBRebootNotConnectedStr;
				System.Windows.Forms.MessageBox.Show(errorString, null,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}
			rebootHUBLabel.Text = Properties.Resources.AdvancedUpdateFwStatusWaitingHubOnline;
			this.Refresh();
			DataCollectionWrapperInterface.QueueCommand(DataCollectionWrapperInterface.COMMAND_TYPE.PROTOCOL_COMMAND,
				DataCollectionWrapperInterface.PROTOCOL_COMMAND_ID.RESET_CMD,
				CS_PulseEC_Interface.EcTypes.Event_ID.NoEvent,
				"", "", "", "");
			System.Threading.Thread.Sleep(500);
			// The order matters: m_HubRebooted is set and m_WaitingForReconnect cleared before the
			// timer starts, so its first tick looks for the disconnect, not the reconnect.
			m_HubRebooted = true;
			m_WaitingForReconnect = false;
			rebootHUBLabel.Visible = true;
			updateFwStatusLabel.Visible = false;
			timer_advanced_control.Start();
			firmwareVersiontextBox.Text = SettingsManager.Settings.Advanced.FirmwareVersion;
		}

		private void AdvancedSettingsControl_Paint(object sender, PaintEventArgs e)
		{
			// The header font is recalculated on every paint, so a longer translated string still
			// fits inside the label's client rectangle.
			int fontSize = CS_Common_Controls.CommonControlTools.GetFontSizeToFitWidth(e, this.notificationSetupLabel.ClientRectangle, "Open Sans", this.notificationSetupLabel.Text, 15, 6);
			this.notificationSetupLabel.Font = new Font("Open Sans", fontSize, FontStyle.Regular);
		}

		private void splashCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			SettingsManager.Settings.Advanced.EnableSplashScreen = splashCheckButton.Selected;
		}

		private void miniViewAutoPopupEnableCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			SettingsManager.Settings.Advanced.EnableMiniviewPopup = miniViewAutoPopupEnableCheckButton.Selected;
		}

		private void smtpPortNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			// Decimal.ToInt32 is safe for any value here, because the designer limits the control
			// to 0 through 99999.
			SettingsManager.Settings.Advanced.NotificationSmtpServerPort = Decimal.ToInt32(smtpPortNumericUpDown.Value);
		}

		/// <summary>
		/// The text is parsed as hex without a "0x" prefix, so "00FF" stores 255. Empty or non-hex
		/// text throws, and the stored value is written back, so the box can never stay empty.
		/// </summary>
		private void textBoxMainAppLogZone_TextChanged(object sender, EventArgs e)
		{
			int testZones = 0;
			try
			{
				testZones = Int32.Parse(textBoxMainAppLogZone.Text, System.Globalization.NumberStyles.HexNumber);
			}
			catch(Exception)
			{
				// restore the original value and quit if we fail
				textBoxMainAppLogZone.Text = SettingsManager.Settings.Advanced.ApplicationLogZones.ToString("X4");
				return;
			}
			// if it succeeds, update the setting to be the new value
			if (testZones >= 0x0000 && testZones <= 0xFFFF)
			{
				SettingsManager.Settings.Advanced.ApplicationLogZones = testZones;
			}
			else
			{
				// invalid so reset the textbox value to current
				textBoxMainAppLogZone.Text = SettingsManager.Settings.Advanced.ApplicationLogZones.ToString("X4");
			}
		}

		/// <summary>
		/// Every toggle stores the new value and shows the restart notice, including toggles that
		/// come from code.
		/// </summary>
		private void pcdmisLoggingCheckBox_Click(object sender, EventArgs e)
		{
			SettingsManager.Settings.Advanced.EnablePcdmisAutomation = pcdmisLoggingCheckButton.Selected;
			MessageBox.Show(MachineMonitoringHub.Properties.Resources.AdvancedSettingsRestartStr,
				MachineMonitoringHub.Properties.Resources.HeadePulseStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// The setting is chosen by the item text, not its index. Any text not matched here falls
		/// back to "en".
		/// </summary>
		private void languageCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch ((String)languageCombo.SelectedItem)
			{
				case "English":
				SettingsManager.Settings.Advanced.Language = "en";
				break;
				case "Deutsch":
				SettingsManager.Settings.Advanced.Language = "de";
				break;
				case "Italiano":
				SettingsManager.Settings.Advanced.Language = "it";
				break;
				case "Español":
				SettingsManager.Settings.Advanced.Language = "es";
				break;
				case "Français":
				SettingsManager.Settings.Advanced.Language = "fr";
				break;
				case "简体中文":
				SettingsManager.Settings.Advanced.Language = "zh";
				break;
                default:
				SettingsManager.Settings.Advanced.Language = "en";
				break;
			}
			// if the index change was because we just loaded settings files, don't bother the user
			if (initialIndexChange) initialIndexChange = false;
			else
			{
				MessageBox.Show(MachineMonitoringHub.Properties.Resources.AdvancedLanguageChangeStr,
					MachineMonitoringHub.Properties.Resources.HeadePulseStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer container owns the timer, so disposing components also stops and
			// releases it.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// This creates and lays out every child control and sets the timer to 250 ms. It also
		/// wires the text box, numeric, combo, button, VisibleChanged and Paint handlers, while the
		/// check-box handlers are added in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedSettingsControl));
			this.timer_advanced_control = new System.Windows.Forms.Timer(this.components);
			this.debugLogLabel = new System.Windows.Forms.Label();
			this.firmwareLabel = new System.Windows.Forms.Label();
			this.notificationSetupLabel = new System.Windows.Forms.Label();
			this.firmwareVersionLabel = new System.Windows.Forms.Label();
			this.smtpServerLabel = new System.Windows.Forms.Label();
			this.emailAddressLabel = new System.Windows.Forms.Label();
			this.emailPasswordLabel = new System.Windows.Forms.Label();
			this.firmwareVersiontextBox = new System.Windows.Forms.TextBox();
			this.emailServerTextBox = new System.Windows.Forms.TextBox();
			this.emailAddressTextBox = new System.Windows.Forms.TextBox();
			this.emailPasswordTextBox = new System.Windows.Forms.TextBox();
			this.updateFwStatusLabel = new System.Windows.Forms.Label();
			this.rebootHUBLabel = new System.Windows.Forms.Label();
			this.miscLabel = new System.Windows.Forms.Label();
			this.textBoxMainAppLogZone = new System.Windows.Forms.TextBox();
			this.labelMainAppLogZones = new System.Windows.Forms.Label();
			this.languageCombo = new System.Windows.Forms.ComboBox();
			this.languageLabel = new System.Windows.Forms.Label();
			this.portLabel = new System.Windows.Forms.Label();
			this.smtpPortNumericUpDown = new CS_Common_Controls.CustomNumericUpDown();
			this.panel1 = new System.Windows.Forms.Panel();
			this.miniViewAutoPopupEnableLabel = new System.Windows.Forms.Label();
			this.miniViewAutoPopupEnableCheckButton = new CS_Common_Controls.CustomCheckBox();
			this.pcdmisLoggingCheckButtonLabel = new System.Windows.Forms.Label();
			this.pcdmisLoggingCheckButton = new CS_Common_Controls.CustomCheckBox();
			this.splashCheckButtonLabel = new System.Windows.Forms.Label();
			this.splashCheckButton = new CS_Common_Controls.CustomCheckBox();
			this.loggingCheckButtonLabel = new System.Windows.Forms.Label();
			this.loggingCheckButton = new CS_Common_Controls.CustomCheckBox();
			this.autoLogoutCheckButtonLabel = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.rebootHubButton = new CS_Common_Controls.CustomButton();
			this.panel3 = new System.Windows.Forms.Panel();
			this.passwordButton = new CS_Common_Controls.CustomButton();
			this.firmwareUpdateButton = new CS_Common_Controls.CustomButton();
			this.autoLogoutCheckButton = new CS_Common_Controls.CustomCheckBox();
			this.changePasswordControl1 = new ChangePasswordControl();
			((System.ComponentModel.ISupportInitialize)(this.smtpPortNumericUpDown)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// timer_advanced_control
			// 
			this.timer_advanced_control.Interval = 250;
			this.timer_advanced_control.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// debugLogLabel
			// 
			this.debugLogLabel.AutoSize = true;
			this.debugLogLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
			this.debugLogLabel.Font = new System.Drawing.Font("Open Sans", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.debugLogLabel.ForeColor = System.Drawing.Color.White;
			this.debugLogLabel.Location = new System.Drawing.Point(3, 4);
			this.debugLogLabel.Name = "debugLogLabel";
			this.debugLogLabel.Size = new System.Drawing.Size(160, 28);
			this.debugLogLabel.TabIndex = 0;
			this.debugLogLabel.Text = "Debug Logging";
			// 
			// firmwareLabel
			// 
			this.firmwareLabel.AutoSize = true;
			this.firmwareLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
			this.firmwareLabel.Font = new System.Drawing.Font("Open Sans", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.firmwareLabel.ForeColor = System.Drawing.Color.White;
			this.firmwareLabel.Location = new System.Drawing.Point(312, 24);
			this.firmwareLabel.Name = "firmwareLabel";
			this.firmwareLabel.Size = new System.Drawing.Size(106, 28);
			this.firmwareLabel.TabIndex = 1;
			this.firmwareLabel.Text = "Firmware";
			// 
			// notificationSetupLabel
			// 
			this.notificationSetupLabel.AutoSize = true;
			this.notificationSetupLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
			this.notificationSetupLabel.Font = new System.Drawing.Font("Open Sans", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.notificationSetupLabel.ForeColor = System.Drawing.Color.White;
			this.notificationSetupLabel.Location = new System.Drawing.Point(3, 4);
			this.notificationSetupLabel.Name = "notificationSetupLabel";
			this.notificationSetupLabel.Size = new System.Drawing.Size(187, 28);
			this.notificationSetupLabel.TabIndex = 2;
			this.notificationSetupLabel.Text = "Notification Setup";
			// 
			// firmwareVersionLabel
			// 
			this.firmwareVersionLabel.AutoSize = true;
			this.firmwareVersionLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
			this.firmwareVersionLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.firmwareVersionLabel.ForeColor = System.Drawing.Color.White;
			this.firmwareVersionLabel.Location = new System.Drawing.Point(317, 55);
			this.firmwareVersionLabel.Name = "firmwareVersionLabel";
			this.firmwareVersionLabel.Size = new System.Drawing.Size(165, 18);
			this.firmwareVersionLabel.TabIndex = 7;
			this.firmwareVersionLabel.Text = "Firmware Version Number";
			// 
			// smtpServerLabel
			// 
			this.smtpServerLabel.AutoSize = true;
			this.smtpServerLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
			this.smtpServerLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.smtpServerLabel.ForeColor = System.Drawing.Color.White;
			this.smtpServerLabel.Location = new System.Drawing.Point(18, 48);
			this.smtpServerLabel.Name = "smtpServerLabel";
			this.smtpServerLabel.Size = new System.Drawing.Size(118, 18);
			this.smtpServerLabel.TabIndex = 8;
			this.smtpServerLabel.Text = "SMTP Email Server";
			// 
			// emailAddressLabel
			// 
			this.emailAddressLabel.AutoSize = true;
			this.emailAddressLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
			this.emailAddressLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.emailAddressLabel.ForeColor = System.Drawing.Color.White;
			this.emailAddressLabel.Location = new System.Drawing.Point(18, 145);
			this.emailAddressLabel.Name = "emailAddressLabel";
			this.emailAddressLabel.Size = new System.Drawing.Size(165, 18);
			this.emailAddressLabel.TabIndex = 9;
			this.emailAddressLabel.Text = "Notification Email Address";
			// 
			// emailPasswordLabel
			// 
			this.emailPasswordLabel.AutoSize = true;
			this.emailPasswordLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
			this.emailPasswordLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.emailPasswordLabel.ForeColor = System.Drawing.Color.White;
			this.emailPasswordLabel.Location = new System.Drawing.Point(18, 201);
			this.emailPasswordLabel.Name = "emailPasswordLabel";
			this.emailPasswordLabel.Size = new System.Drawing.Size(175, 18);
			this.emailPasswordLabel.TabIndex = 10;
			this.emailPasswordLabel.Text = "Notification Email Password";
			// 
			// firmwareVersiontextBox
			// 
			this.firmwareVersiontextBox.BackColor = System.Drawing.Color.FromArgb(7, 74, 88);
			this.firmwareVersiontextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.firmwareVersiontextBox.Font = new System.Drawing.Font("Open Sans", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.firmwareVersiontextBox.ForeColor = System.Drawing.Color.White;
			this.firmwareVersiontextBox.Location = new System.Drawing.Point(317, 76);
			this.firmwareVersiontextBox.Name = "firmwareVersiontextBox";
			this.firmwareVersiontextBox.ReadOnly = true;
			this.firmwareVersiontextBox.Size = new System.Drawing.Size(227, 29);
			this.firmwareVersiontextBox.TabIndex = 14;
			// 
			// emailServerTextBox
			// 
			this.emailServerTextBox.BackColor = System.Drawing.Color.FromArgb(43, 110, 124);
			this.emailServerTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.emailServerTextBox.Font = new System.Drawing.Font("Open Sans", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.emailServerTextBox.ForeColor = System.Drawing.Color.White;
			this.emailServerTextBox.Location = new System.Drawing.Point(18, 68);
			this.emailServerTextBox.Name = "emailServerTextBox";
			this.emailServerTextBox.Size = new System.Drawing.Size(235, 29);
			this.emailServerTextBox.TabIndex = 15;
			this.emailServerTextBox.TextChanged += new System.EventHandler(this.emailServerTextBox_TextChanged);
			// 
			// emailAddressTextBox
			// 
			this.emailAddressTextBox.BackColor = System.Drawing.Color.FromArgb(43, 110, 124);
			this.emailAddressTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.emailAddressTextBox.Font = new System.Drawing.Font("Open Sans", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.emailAddressTextBox.ForeColor = System.Drawing.Color.White;
			this.emailAddressTextBox.Location = new System.Drawing.Point(18, 168);
			this.emailAddressTextBox.Name = "emailAddressTextBox";
			this.emailAddressTextBox.Size = new System.Drawing.Size(235, 29);
			this.emailAddressTextBox.TabIndex = 16;
			this.emailAddressTextBox.TextChanged += new System.EventHandler(this.emailAddressTextBox_TextChanged);
			// 
			// emailPasswordTextBox
			// 
			this.emailPasswordTextBox.BackColor = System.Drawing.Color.FromArgb(43, 110, 124);
			this.emailPasswordTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.emailPasswordTextBox.Font = new System.Drawing.Font("Open Sans", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.emailPasswordTextBox.ForeColor = System.Drawing.Color.White;
			this.emailPasswordTextBox.Location = new System.Drawing.Point(19, 223);
			this.emailPasswordTextBox.Name = "emailPasswordTextBox";
			this.emailPasswordTextBox.PasswordChar = '*';
			this.emailPasswordTextBox.Size = new System.Drawing.Size(234, 29);
			this.emailPasswordTextBox.TabIndex = 17;
			this.emailPasswordTextBox.TextChanged += new System.EventHandler(this.emailPasswordTextBox_TextChanged);
			// 
			// updateFwStatusLabel
			// 
			this.updateFwStatusLabel.AutoSize = true;
			this.updateFwStatusLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
			this.updateFwStatusLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.updateFwStatusLabel.ForeColor = System.Drawing.Color.White;
			this.updateFwStatusLabel.Location = new System.Drawing.Point(315, 197);
			this.updateFwStatusLabel.Name = "updateFwStatusLabel";
			this.updateFwStatusLabel.Size = new System.Drawing.Size(88, 18);
			this.updateFwStatusLabel.TabIndex = 29;
			this.updateFwStatusLabel.Text = "Connecting....";
			// 
			// rebootHUBLabel
			// 
			this.rebootHUBLabel.AutoSize = true;
			this.rebootHUBLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
			this.rebootHUBLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rebootHUBLabel.ForeColor = System.Drawing.Color.White;
			this.rebootHUBLabel.Location = new System.Drawing.Point(315, 217);
			this.rebootHUBLabel.Name = "rebootHUBLabel";
			this.rebootHUBLabel.Size = new System.Drawing.Size(221, 36);
			this.rebootHUBLabel.TabIndex = 31;
			this.rebootHUBLabel.Text = "HUB must be rebooted to complete\r\nFW update";
			// 
			// miscLabel
			// 
			this.miscLabel.AutoSize = true;
			this.miscLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
			this.miscLabel.Font = new System.Drawing.Font("Open Sans", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.miscLabel.ForeColor = System.Drawing.Color.White;
			this.miscLabel.Location = new System.Drawing.Point(16, 193);
			this.miscLabel.Name = "miscLabel";
			this.miscLabel.Size = new System.Drawing.Size(62, 28);
			this.miscLabel.TabIndex = 35;
			this.miscLabel.Text = "Misc.";
			// 
			// textBoxMainAppLogZone
			// 
			this.textBoxMainAppLogZone.BackColor = System.Drawing.Color.FromArgb(43, 110, 124);
			this.textBoxMainAppLogZone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxMainAppLogZone.Location = new System.Drawing.Point(165, 92);
			this.textBoxMainAppLogZone.Name = "textBoxMainAppLogZone";
			this.textBoxMainAppLogZone.Size = new System.Drawing.Size(48, 20);
			this.textBoxMainAppLogZone.TabIndex = 38;
			this.textBoxMainAppLogZone.TextChanged += new System.EventHandler(this.textBoxMainAppLogZone_TextChanged);
			// 
			// labelMainAppLogZones
			// 
			this.labelMainAppLogZones.AutoSize = true;
			this.labelMainAppLogZones.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
			this.labelMainAppLogZones.Font = new System.Drawing.Font("Open Sans", 9.75F);
			this.labelMainAppLogZones.ForeColor = System.Drawing.Color.White;
			this.labelMainAppLogZones.Location = new System.Drawing.Point(25, 92);
			this.labelMainAppLogZones.Name = "labelMainAppLogZones";
			this.labelMainAppLogZones.Size = new System.Drawing.Size(131, 18);
			this.labelMainAppLogZones.TabIndex = 39;
			this.labelMainAppLogZones.Text = "App Log Zones (Hex)";
			// 
			// languageCombo
			// 
			this.languageCombo.BackColor = System.Drawing.Color.FromArgb(43, 110, 124);
			this.languageCombo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.languageCombo.ForeColor = System.Drawing.Color.White;
			this.languageCombo.FormattingEnabled = true;
			this.languageCombo.Location = new System.Drawing.Point(25, 323);
			this.languageCombo.Name = "languageCombo";
			this.languageCombo.Size = new System.Drawing.Size(197, 21);
			this.languageCombo.TabIndex = 41;
			this.languageCombo.SelectedIndexChanged += new System.EventHandler(this.languageCombo_SelectedIndexChanged);
			// 
			// languageLabel
			// 
			this.languageLabel.AutoSize = true;
			this.languageLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
			this.languageLabel.Font = new System.Drawing.Font("Open Sans", 9.75F);
			this.languageLabel.ForeColor = System.Drawing.Color.White;
			this.languageLabel.Location = new System.Drawing.Point(24, 301);
			this.languageLabel.Name = "languageLabel";
			this.languageLabel.Size = new System.Drawing.Size(66, 18);
			this.languageLabel.TabIndex = 40;
			this.languageLabel.Text = "Language";
			// 
			// portLabel
			// 
			this.portLabel.AutoSize = true;
			this.portLabel.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
			this.portLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.portLabel.ForeColor = System.Drawing.Color.White;
			this.portLabel.Location = new System.Drawing.Point(18, 110);
			this.portLabel.Name = "portLabel";
			this.portLabel.Size = new System.Drawing.Size(147, 18);
			this.portLabel.TabIndex = 35;
			this.portLabel.Text = "SMTP Email Server Port";
			// 
			// smtpPortNumericUpDown
			// 
			this.smtpPortNumericUpDown.DecimalPlaces = 0;
			this.smtpPortNumericUpDown.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.smtpPortNumericUpDown.Location = new System.Drawing.Point(186, 110);
			this.smtpPortNumericUpDown.Maximum = new decimal(new int[] {
			99999,
			0,
			0,
			0});
			this.smtpPortNumericUpDown.Name = "smtpPortNumericUpDown";
			this.smtpPortNumericUpDown.Size = new System.Drawing.Size(67, 25);
			this.smtpPortNumericUpDown.TabIndex = 36;
			this.smtpPortNumericUpDown.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.smtpPortNumericUpDown.ValueChanged += new System.EventHandler(this.smtpPortNumericUpDown_ValueChanged);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
			this.panel1.Controls.Add(this.miniViewAutoPopupEnableLabel);
			this.panel1.Controls.Add(this.miniViewAutoPopupEnableCheckButton);
			this.panel1.Controls.Add(this.pcdmisLoggingCheckButtonLabel);
			this.panel1.Controls.Add(this.pcdmisLoggingCheckButton);
			this.panel1.Controls.Add(this.splashCheckButtonLabel);
			this.panel1.Controls.Add(this.splashCheckButton);
			this.panel1.Controls.Add(this.loggingCheckButtonLabel);
			this.panel1.Controls.Add(this.loggingCheckButton);
			this.panel1.Controls.Add(this.debugLogLabel);
			this.panel1.Location = new System.Drawing.Point(9, 20);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(284, 358);
			this.panel1.TabIndex = 42;
			// 
			// miniViewAutoPopupEnableLabel
			// 
			this.miniViewAutoPopupEnableLabel.AutoSize = true;
			this.miniViewAutoPopupEnableLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.miniViewAutoPopupEnableLabel.ForeColor = System.Drawing.Color.White;
			this.miniViewAutoPopupEnableLabel.Location = new System.Drawing.Point(41, 226);
			this.miniViewAutoPopupEnableLabel.Name = "miniViewAutoPopupEnableLabel";
			this.miniViewAutoPopupEnableLabel.Size = new System.Drawing.Size(147, 18);
			this.miniViewAutoPopupEnableLabel.TabIndex = 48;
			this.miniViewAutoPopupEnableLabel.Text = "Enable Miniview Popup";
			// 
			// miniViewAutoPopupEnableCheckButton
			// 
			this.miniViewAutoPopupEnableCheckButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("miniViewAutoPopupEnableCheckButton.BackgroundImage")));
			this.miniViewAutoPopupEnableCheckButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.miniViewAutoPopupEnableCheckButton.FlatAppearance.BorderSize = 0;
			this.miniViewAutoPopupEnableCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.miniViewAutoPopupEnableCheckButton.ForeColor = System.Drawing.Color.White;
			this.miniViewAutoPopupEnableCheckButton.Location = new System.Drawing.Point(19, 226);
			this.miniViewAutoPopupEnableCheckButton.Name = "miniViewAutoPopupEnableCheckButton";
			this.miniViewAutoPopupEnableCheckButton.Selected = false;
			this.miniViewAutoPopupEnableCheckButton.Size = new System.Drawing.Size(18, 18);
			this.miniViewAutoPopupEnableCheckButton.TabIndex = 47;
			this.miniViewAutoPopupEnableCheckButton.UseVisualStyleBackColor = true;
			// 
			// pcdmisLoggingCheckButtonLabel
			// 
			this.pcdmisLoggingCheckButtonLabel.AutoSize = true;
			this.pcdmisLoggingCheckButtonLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.pcdmisLoggingCheckButtonLabel.ForeColor = System.Drawing.Color.White;
			this.pcdmisLoggingCheckButtonLabel.Location = new System.Drawing.Point(41, 248);
			this.pcdmisLoggingCheckButtonLabel.Name = "pcdmisLoggingCheckButtonLabel";
			this.pcdmisLoggingCheckButtonLabel.Size = new System.Drawing.Size(182, 18);
			this.pcdmisLoggingCheckButtonLabel.TabIndex = 46;
			this.pcdmisLoggingCheckButtonLabel.Text = "Enable PCDMIS Error Logging";
			this.pcdmisLoggingCheckButtonLabel.Visible = false;
			// 
			// pcdmisLoggingCheckButton
			// 
			this.pcdmisLoggingCheckButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pcdmisLoggingCheckButton.BackgroundImage")));
			this.pcdmisLoggingCheckButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.pcdmisLoggingCheckButton.FlatAppearance.BorderSize = 0;
			this.pcdmisLoggingCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.pcdmisLoggingCheckButton.ForeColor = System.Drawing.Color.White;
			this.pcdmisLoggingCheckButton.Location = new System.Drawing.Point(19, 248);
			this.pcdmisLoggingCheckButton.Name = "pcdmisLoggingCheckButton";
			this.pcdmisLoggingCheckButton.Selected = false;
			this.pcdmisLoggingCheckButton.Size = new System.Drawing.Size(18, 18);
			this.pcdmisLoggingCheckButton.TabIndex = 45;
			this.pcdmisLoggingCheckButton.UseVisualStyleBackColor = true;
			this.pcdmisLoggingCheckButton.Visible = false;
			// 
			// splashCheckButtonLabel
			// 
			this.splashCheckButtonLabel.AutoSize = true;
			this.splashCheckButtonLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.splashCheckButtonLabel.ForeColor = System.Drawing.Color.White;
			this.splashCheckButtonLabel.Location = new System.Drawing.Point(41, 202);
			this.splashCheckButtonLabel.Name = "splashCheckButtonLabel";
			this.splashCheckButtonLabel.Size = new System.Drawing.Size(133, 18);
			this.splashCheckButtonLabel.TabIndex = 42;
			this.splashCheckButtonLabel.Text = "Enable Splash Screen";
			this.splashCheckButtonLabel.Visible = false;
			// 
			// splashCheckButton
			// 
			this.splashCheckButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splashCheckButton.BackgroundImage")));
			this.splashCheckButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.splashCheckButton.FlatAppearance.BorderSize = 0;
			this.splashCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.splashCheckButton.ForeColor = System.Drawing.Color.White;
			this.splashCheckButton.Location = new System.Drawing.Point(19, 202);
			this.splashCheckButton.Name = "splashCheckButton";
			this.splashCheckButton.Selected = false;
			this.splashCheckButton.Size = new System.Drawing.Size(18, 18);
			this.splashCheckButton.TabIndex = 41;
			this.splashCheckButton.UseVisualStyleBackColor = true;
			this.splashCheckButton.Visible = false;
			// 
			// loggingCheckButtonLabel
			// 
			this.loggingCheckButtonLabel.AutoSize = true;
			this.loggingCheckButtonLabel.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.loggingCheckButtonLabel.ForeColor = System.Drawing.Color.White;
			this.loggingCheckButtonLabel.Location = new System.Drawing.Point(41, 41);
			this.loggingCheckButtonLabel.Name = "loggingCheckButtonLabel";
			this.loggingCheckButtonLabel.Size = new System.Drawing.Size(140, 18);
			this.loggingCheckButtonLabel.TabIndex = 1;
			this.loggingCheckButtonLabel.Text = "Enable Debug Logging";
			// 
			// loggingCheckButton
			// 
			this.loggingCheckButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("loggingCheckButton.BackgroundImage")));
			this.loggingCheckButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.loggingCheckButton.FlatAppearance.BorderSize = 0;
			this.loggingCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.loggingCheckButton.ForeColor = System.Drawing.Color.White;
			this.loggingCheckButton.Location = new System.Drawing.Point(19, 41);
			this.loggingCheckButton.Name = "loggingCheckButton";
			this.loggingCheckButton.Selected = false;
			this.loggingCheckButton.Size = new System.Drawing.Size(18, 18);
			this.loggingCheckButton.TabIndex = 0;
			this.loggingCheckButton.UseVisualStyleBackColor = true;
			// 
			// autoLogoutCheckButtonLabel
			// 
			this.autoLogoutCheckButtonLabel.Location = new System.Drawing.Point(0, 0);
			this.autoLogoutCheckButtonLabel.Name = "autoLogoutCheckButtonLabel";
			this.autoLogoutCheckButtonLabel.Size = new System.Drawing.Size(100, 23);
			this.autoLogoutCheckButtonLabel.TabIndex = 0;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
			this.panel2.Controls.Add(this.rebootHubButton);
			this.panel2.Location = new System.Drawing.Point(304, 20);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(255, 358);
			this.panel2.TabIndex = 43;
			// 
			// rebootHubButton
			// 
			this.rebootHubButton.BackColor = System.Drawing.Color.FromArgb(0, 151, 186);
			this.rebootHubButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.rebootHubButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.rebootHubButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.rebootHubButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.rebootHubButton.Font = new System.Drawing.Font("Open Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rebootHubButton.Location = new System.Drawing.Point(131, 103);
			this.rebootHubButton.Name = "rebootHubButton";
			this.rebootHubButton.Selected = false;
			this.rebootHubButton.Size = new System.Drawing.Size(100, 40);
			this.rebootHubButton.TabIndex = 30;
			this.rebootHubButton.Text = "Reboot HUB";
			this.rebootHubButton.UseVisualStyleBackColor = false;
			this.rebootHubButton.Click += new System.EventHandler(this.rebootHubButton_Click);
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
			this.panel3.Controls.Add(this.smtpPortNumericUpDown);
			this.panel3.Controls.Add(this.notificationSetupLabel);
			this.panel3.Controls.Add(this.smtpServerLabel);
			this.panel3.Controls.Add(this.emailAddressLabel);
			this.panel3.Controls.Add(this.emailPasswordLabel);
			this.panel3.Controls.Add(this.emailServerTextBox);
			this.panel3.Controls.Add(this.emailAddressTextBox);
			this.panel3.Controls.Add(this.portLabel);
			this.panel3.Controls.Add(this.emailPasswordTextBox);
			this.panel3.Location = new System.Drawing.Point(570, 20);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(273, 358);
			this.panel3.TabIndex = 44;
			// 
			// passwordButton
			// 
			this.passwordButton.BackColor = System.Drawing.Color.Transparent;
			this.passwordButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.passwordButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(27, 61, 68);
			this.passwordButton.FlatAppearance.BorderSize = 2;
			this.passwordButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.passwordButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.passwordButton.Font = new System.Drawing.Font("Open Sans", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.passwordButton.Location = new System.Drawing.Point(697, 384);
			this.passwordButton.Name = "passwordButton";
			this.passwordButton.Selected = false;
			this.passwordButton.Size = new System.Drawing.Size(146, 56);
			this.passwordButton.TabIndex = 27;
			this.passwordButton.Text = "Change Password";
			this.passwordButton.UseVisualStyleBackColor = false;
			this.passwordButton.Click += new System.EventHandler(this.passwordButton_Click);
			// 
			// firmwareUpdateButton
			// 
			this.firmwareUpdateButton.BackColor = System.Drawing.Color.FromArgb(0, 151, 186);
			this.firmwareUpdateButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.firmwareUpdateButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.firmwareUpdateButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.firmwareUpdateButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.firmwareUpdateButton.Font = new System.Drawing.Font("Open Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.firmwareUpdateButton.Location = new System.Drawing.Point(326, 123);
			this.firmwareUpdateButton.Name = "firmwareUpdateButton";
			this.firmwareUpdateButton.Selected = false;
			this.firmwareUpdateButton.Size = new System.Drawing.Size(100, 40);
			this.firmwareUpdateButton.TabIndex = 24;
			this.firmwareUpdateButton.Text = "Update Firmware";
			this.firmwareUpdateButton.UseVisualStyleBackColor = false;
			this.firmwareUpdateButton.Click += new System.EventHandler(this.firmwareUpdateButton_Click);
			// 
			// autoLogoutCheckButton
			// 
			this.autoLogoutCheckButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("autoLogoutCheckButton.BackgroundImage")));
			this.autoLogoutCheckButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.autoLogoutCheckButton.FlatAppearance.BorderSize = 0;
			this.autoLogoutCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.autoLogoutCheckButton.ForeColor = System.Drawing.Color.White;
			this.autoLogoutCheckButton.Location = new System.Drawing.Point(19, 216);
			this.autoLogoutCheckButton.Name = "autoLogoutCheckButton";
			this.autoLogoutCheckButton.Selected = false;
			this.autoLogoutCheckButton.Size = new System.Drawing.Size(18, 18);
			this.autoLogoutCheckButton.TabIndex = 43;
			this.autoLogoutCheckButton.UseVisualStyleBackColor = true;
			// 
			// changePasswordControl1
			// 
			this.changePasswordControl1.BackColor = System.Drawing.Color.FromArgb(27, 61, 68);
			this.changePasswordControl1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.changePasswordControl1.Location = new System.Drawing.Point(28, 168);
			this.changePasswordControl1.Name = "changePasswordControl1";
			this.changePasswordControl1.Size = new System.Drawing.Size(298, 250);
			this.changePasswordControl1.TabIndex = 28;
			this.changePasswordControl1.Visible = false;
			// 
			// AdvancedSettingsControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(18, 46, 53);
			this.Controls.Add(this.languageCombo);
			this.Controls.Add(this.languageLabel);
			this.Controls.Add(this.labelMainAppLogZones);
			this.Controls.Add(this.textBoxMainAppLogZone);
			this.Controls.Add(this.miscLabel);
			this.Controls.Add(this.rebootHUBLabel);
			this.Controls.Add(this.updateFwStatusLabel);
			this.Controls.Add(this.passwordButton);
			this.Controls.Add(this.firmwareUpdateButton);
			this.Controls.Add(this.firmwareVersiontextBox);
			this.Controls.Add(this.firmwareVersionLabel);
			this.Controls.Add(this.firmwareLabel);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.changePasswordControl1);
			this.DoubleBuffered = true;
			this.Name = "AdvancedSettingsControl";
			this.Size = new System.Drawing.Size(850, 448);
			this.VisibleChanged += new System.EventHandler(this.AdvancedSettingsControl_VisibleChanged);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.AdvancedSettingsControl_Paint);
			((System.ComponentModel.ISupportInitialize)(this.smtpPortNumericUpDown)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		/// <summary>
		/// This timer only runs between a reboot request and the hub's reconnection.
		/// </summary>
		private System.Windows.Forms.Timer timer_advanced_control;
		private System.Windows.Forms.Label debugLogLabel;
		private System.Windows.Forms.Label firmwareLabel;
		private System.Windows.Forms.Label notificationSetupLabel;
		private System.Windows.Forms.Label firmwareVersionLabel;
		private System.Windows.Forms.Label smtpServerLabel;
		private System.Windows.Forms.Label emailAddressLabel;
		private System.Windows.Forms.Label emailPasswordLabel;
		private System.Windows.Forms.TextBox firmwareVersiontextBox;
		private System.Windows.Forms.TextBox emailServerTextBox;
		private System.Windows.Forms.TextBox emailAddressTextBox;
		private System.Windows.Forms.TextBox emailPasswordTextBox;
		private CS_Common_Controls.CustomButton firmwareUpdateButton;
		private CS_Common_Controls.CustomButton passwordButton;
		/// <summary>
		/// This child control is hidden by default, shown as a full-page overlay by
		/// passwordButton_Click, and hidden again by child_OnPasswordChange or by any change in
		/// this page's visibility.
		/// </summary>
		private ChangePasswordControl changePasswordControl1;
		private System.Windows.Forms.Label updateFwStatusLabel;
		private CS_Common_Controls.CustomButton rebootHubButton;
		private System.Windows.Forms.Label rebootHUBLabel;
		private System.Windows.Forms.Label portLabel;
		private System.Windows.Forms.Label miscLabel;
		private System.Windows.Forms.TextBox textBoxMainAppLogZone;
		private System.Windows.Forms.Label labelMainAppLogZones;
		/// <summary>
		/// The port box is limited to 0 through 99999 by the designer, and its value is written to
		/// NotificationSmtpServerPort on every change.
		/// </summary>
		private CS_Common_Controls.CustomNumericUpDown smtpPortNumericUpDown;
		private System.Windows.Forms.ComboBox languageCombo;
		private System.Windows.Forms.Label languageLabel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label loggingCheckButtonLabel;
		private CS_Common_Controls.CustomCheckBox loggingCheckButton;
		private System.Windows.Forms.Label pcdmisLoggingCheckButtonLabel;
		private CS_Common_Controls.CustomCheckBox pcdmisLoggingCheckButton;
		private System.Windows.Forms.Label autoLogoutCheckButtonLabel;
		private CS_Common_Controls.CustomCheckBox autoLogoutCheckButton;
		private System.Windows.Forms.Label splashCheckButtonLabel;
		private CS_Common_Controls.CustomCheckBox splashCheckButton;
		private System.Windows.Forms.Label miniViewAutoPopupEnableLabel;
		private CS_Common_Controls.CustomCheckBox miniViewAutoPopupEnableCheckButton;
	}
}
