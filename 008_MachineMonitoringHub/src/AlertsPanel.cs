/*
 * Manages alert subscribers in a paged list of entry controls, next to a form that edits the
 * selected subscriber. Load sets the captions from resources and asks the Service to write the
 * alerts data. A background worker then polls until that data is ready and loads subscribers and
 * carriers, marshalling control changes onto the UI thread with Invoke. Selecting an entry copies
 * its data into the form. Saving copies the form back, replaces the entry's DataManager
 * registration and sends the whole list to the Service. Every handler shares m_alerts_entries,
 * m_visible_index and m_selected_entry, and Paint lays out the visible page from them, so Refresh
 * is what moves entries on screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace MachineMonitoringHub
{
    public partial class AlertsPanel : System.Windows.Forms.UserControl
    {
        #region Internal Variables

        #region Resources

        /// <summary>
        /// Both toggle icons are loaded once per panel and reused by Load and
        /// toggleAlertsButton_Click, which swap them to match the NotificationsEnabled setting.
        /// </summary>
        Image alertsEnabledImage = Properties.Resources.alertsEnabled;
        Image alertsDisabledImage = Properties.Resources.alertsDisabled;
        #endregion

        #region Lists

        /// <summary>
        /// List of all alerts subscriber entries
        /// </summary>
        private List<AlertsEntryControl> m_alerts_entries;
        #endregion

        #region Integers

        /// <summary>
        /// Maximum number of subscribers that can be displayed at a time on the Alerts panel
        /// </summary>
        private int max_visible_subscribers = 6;

        /// <summary>
        /// Index of the first visible subscriber
        /// </summary>
        private int m_visible_index = 0;
        #endregion

        #region Other
        /// <summary>
        /// A pointer to the currently selected subscriber entry
        /// </summary>
        private AlertsEntryControl m_selected_entry = null;
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// SIDE EFECTS:
        ///     Initializes the GUI components
        /// </summary>
        public AlertsPanel()
        {
            // Only builds the designer controls; the subscriber list stays null until Load assigns
            // it.
            InitializeComponent();
        }
        #endregion

        #region UI Events

        /// <summary>
        /// Re-derives whether the edit form is enabled each time visibility changes. The form is
        /// enabled when any entry is marked Selected and disabled otherwise. With a null or empty
        /// list nothing changes, so the state left by Load or by the last removal stands.
        /// </summary>
        private void AlertsPanel_VisibleChanged(object sender, EventArgs e)
        {
            bool selected = false;

            // The list is assigned in Load, so this check covers a visibility change that arrives
            // before Load has run.
            if (m_alerts_entries != null)
            {
                if (m_alerts_entries.Count > 0)
                {
                    foreach (AlertsEntryControl results_control in m_alerts_entries)
                    {
                        if (results_control.Selected == true)
                        {
                            toggle_alerts_edit_enable(true);
                            selected = true;
                            break;
                        }
                    }

                    if (selected == false)
                    {
                        toggle_alerts_edit_enable(false);
                    }
                }
            }
        }

        /// <summary>
        /// Sets every caption from a resource string, starts the asynchronous read of subscriber
        /// and carrier data, disables the edit form until an entry is chosen, and shows the icon
        /// for the current notification setting.
        /// </summary>
        private void AlertsPanel_Load(object sender, EventArgs e)
        {
            // Every other method that walks or adds to the subscriber list relies on this
            // assignment having happened first.
            m_alerts_entries = new List<AlertsEntryControl>();

            contactsLabel.Text = Properties.Resources.AlertsPanelContactsStr;
            firstNameLabel.Text = Properties.Resources.AlertsPanelFirstNameStr;
            lastNameLabel.Text = Properties.Resources.AlertsPanelLastNameStr;
            alertsLabel.Text = Properties.Resources.AlertsPanelAlertsStr;
            crashCheckButtonLabel.Text = Properties.Resources.AlertsPanelCrashCheckStr;
            vibrationCheckButtonLabel.Text = Properties.Resources.AlertsPanelVibrationCheckStr;
            tempCheckButtonLabel.Text = Properties.Resources.AlertsPanelTemperatureCheckStr;
            humidityCheckButtonLabel.Text = Properties.Resources.AlertsPanelHumidityCheckStr;
            airPressureCheckButtonLabel.Text = Properties.Resources.AlertsPanelAirPressureCheckStr;
            luminanceCheckButtonLabel.Text = Properties.Resources.AlertsPanelLuminanceCheckStr;
            ignoreWarningCheckButtonLabel.Text = Properties.Resources.AlertsPanelIgnoreWarningStr;
            phoneNumberLabel.Text = Properties.Resources.AlertsPanelPhoneNumberStr;
            carrierLabel.Text = Properties.Resources.AlertsPanelCarrierStr;
            emailLabel.Text = Properties.Resources.AlertsPanelEmailStr;
            enableAlertsLabel.Text = Properties.Resources.AlertsPanelToggleAlertsStr;
            machineErrorsCheckButtonLabel.Text = Properties.Resources.AlertsPanelMachineEventsStr;

            SMSProviderLabel.Text = Properties.Resources.AlertsPanelSMSProviderStr;
            SMSPhoneNumberLabel.Text = Properties.Resources.AlertsPanelSMSPhoneStr;
            AuthIDLabel.Text = Properties.Resources.AlertsAuthIdStr;
            AuthTokenLabel.Text = Properties.Resources.AlertsAuthTokenStr;

            testTextButton.Text = Properties.Resources.AlertsPanelSendTestStr;
            editButton.Text = Properties.Resources.AlertsPanelSaveButtonStr;
            emailErrorLabel.Text = Properties.Resources.AlertsPanelInvalidEmailAddressStr;
            errorLabel.Text = Properties.Resources.AlertsPanelInvalidNameStr;

            // Inform Service to write latest alert file to disk
            DataCollectionWrapperInterface.WriteAlertsUpdate();

            // Kick-off read thread
            Tools.GARROLOR_LOG_MESSAGE(Tools.LoggingZones.ZONE_ALERTS_INFO, "Request Alert Subscriber info from Service");
            // The worker runs off the UI thread, so Load returns at once. Subscribers and carriers
            // appear later, when the loaders push them onto the UI thread with Invoke.
            BackgroundWorker wrkr = new BackgroundWorker();
            wrkr.DoWork += ((object o, DoWorkEventArgs args) =>
            {
                // 500 polls with a 10 ms sleep between them bound the wait at roughly 500 × 10 ms
                // = 5 seconds, plus whatever time each readiness check itself takes.
                int count = 500;

                // Wait until the Service reports the alerts data is ready
                // or the wait times out after 5 seconds.
                for (; count > 0; count--)
                {
                    // On the first ready report both loaders run here on the worker thread and the
                    // loop exits. The loaders marshal every change to controls themselves.
                    if (DataCollectionWrapperInterface.CheckAlertsDataReady())
                    {
                        Tools.GARROLOR_LOG_MESSAGE(Tools.LoggingZones.ZONE_ALERTS_INFO, "Alerts Data Ready!");
                        xml_load_subscribers();
                        xml_load_providers();
                        break;
                    }

                    System.Threading.Thread.Sleep(10);
                }


                // count only reaches 0 when every poll reported not ready. A break on the last
                // poll leaves count at 1, so a late success is not logged as a timeout.
                if (count == 0)
                {
                    Tools.GARROLOR_LOG_MESSAGE(Tools.LoggingZones.ZONE_ALERTS_INFO, "Alerts Data Read Timed out!");
                }
            });
            wrkr.RunWorkerAsync();
            Tools.GARROLOR_LOG_MESSAGE(Tools.LoggingZones.ZONE_ALERTS_INFO, "Alerts read thread kicked off");

            // Nothing is selected yet, so the form starts disabled; selecting or adding an entry
            // enables it again.
            toggle_alerts_edit_enable(false);

            // Only the icon is chosen here; the setting itself is flipped in
            // toggleAlertsButton_Click.
            if (SettingsManager.Settings.Advanced.NotificationsEnabled)
            {
                toggleAlertsButton.BackgroundImage = alertsEnabledImage;
            }
            else
            {
                toggleAlertsButton.BackgroundImage = alertsDisabledImage;
            }
        }

        #endregion

        #region Logic Methods

        /// <summary>
        /// Scans DataManager.HubSubscribers in order and copies the SMS details of the first
        /// subscriber whose provider is one of the two recognised names into the ref arguments. It
        /// returns false and leaves the arguments untouched when none matches, including when the
        /// list is empty or every provider is blank.
        /// </summary>
        private bool checkExistCurrentSubscriberSMS(ref string SMSProvider, ref string SMSNumber, ref string SMSAuthID, ref string SMSAuthToken)
        {
            bool ret = false;

            foreach(var v in DataManager.HubSubscribers)
            {
                if(v.SMSProvider == "Nexmo" || v.SMSProvider == "Twilio")
                {
                    SMSProvider = v.SMSProvider;
                    SMSNumber = v.SMSPhoneNumber;
                    SMSAuthID = v.SMSAuthId;
                    SMSAuthToken = v.SMSAuthToken;
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Creates a blank subscriber, scrolls to the page it lands on, and fills in the default
        /// names plus any SMS settings another subscriber already uses. It then selects the entry
        /// so the form shows it. Registering and saving are left to SaveCurrentEntry, which
        /// subscribeButton_Click calls next.
        /// </summary>
        private void addSubscriber()
        {
            AlertsEntryControl new_entry = new AlertsEntryControl();
            new_entry.BringToFront();
            // The entry must be in the list before scrolling, because shift_alerts_down compares
            // the page start with the list count.
            m_alerts_entries.Add(new_entry);
            new_entry.OnChildSelected += child_OnChildSelected;
            // Added to the panel's own Controls; it is only placed in the page layout on the next
            // repaint, when AlertsPanel_Paint sets its location.
            Controls.Add(new_entry);

            // The while loop shifts the subscribers to the right spot so that the 
            // new entry sits at the next available spot
            while (shift_alerts_down()) ;

            // Initialize the new entry to defaults
            new_entry.alertsDataEntry.firstName = Properties.Resources.AlertsPanelNewEntry1Str;
            new_entry.alertsDataEntry.lastName = Properties.Resources.AlertsPanelNewEntry2Str;
            // Writing the name boxes fires their TextChanged handlers, which re-check that both
            // names are present and update the Save button and the error label.
            firstNameTextbox.Text = new_entry.alertsDataEntry.firstName;
            lastNameTextbox.Text = new_entry.alertsDataEntry.lastName;
            // Every per-provider SMS field is blanked. If no existing subscriber has SMS
            // configured, the entry keeps empty credentials for both providers and an empty
            // provider name.
            new_entry.alertsDataEntry.SMSAuthIdTwilio = "";
            new_entry.alertsDataEntry.SMSAuthIdNexmo = "";
            new_entry.alertsDataEntry.SMSAuthTokenNexmo = "";
            new_entry.alertsDataEntry.SMSAuthTokenTwilio = "";
            new_entry.alertsDataEntry.SMSPhoneNumberNexmo = "";
            new_entry.alertsDataEntry.SMSPhoneNumberTwilio = "";
            new_entry.alertsDataEntry.SMSProvider = "";

            // If an existing subscriber already uses an SMS provider (Twilio or Nexmo),
            // copy that SMS subscription into the new entry.
            string SMSProvider = "";
            string SMSNumber = "";
            string SMSAuthID = "";
            string SMSAuthToken = "";

            if (checkExistCurrentSubscriberSMS(ref SMSProvider, ref SMSNumber, ref SMSAuthID, ref SMSAuthToken))
            {
                new_entry.alertsDataEntry.SMSProvider = SMSProvider;

                // Only the credential set that matches the found provider is filled; the other
                // provider's fields stay blank.
                if (SMSProvider == "Nexmo")
                {
                    new_entry.alertsDataEntry.SMSAuthIdNexmo = SMSAuthID;
                    new_entry.alertsDataEntry.SMSAuthTokenNexmo = SMSAuthToken;
                    new_entry.alertsDataEntry.SMSPhoneNumberNexmo = SMSNumber;
                }
                else if (SMSProvider == "Twilio")
                {
                    new_entry.alertsDataEntry.SMSAuthIdTwilio = SMSAuthID;
                    new_entry.alertsDataEntry.SMSAuthTokenTwilio = SMSAuthToken;
                    new_entry.alertsDataEntry.SMSPhoneNumberTwilio = SMSNumber;
                }
            }

            new_entry.Selected = true;
            m_selected_entry = new_entry;

            toggle_alerts_edit_enable(true);
            // child_OnChildSelected re-selects this entry by reference and deselects all others.
            // It then copies the entry's data, including the SMS fields, into the form. The event
            // args are not read there, so null is accepted.
            child_OnChildSelected(new_entry, null);
        }

        /// <summary>
        /// Shifts the display of alert subscribers up by one page
        /// </summary>
        /// <returns>returns true if the display was reset to the top</returns>
        private bool shift_alerts_up()
        {            
            // Moves back one page, for example from index 12 to 6 with a page size of 6. A result
            // that would be negative is clamped to 0 and repainted. An ordinary step returns false
            // without repainting, so the caller must call Refresh, as alertsUpButton_Click does.
            m_visible_index -= max_visible_subscribers;
            
            // If there are not any subscribers up, don't scroll down, scroll back to top
            if (m_visible_index < 0)
            {
                m_visible_index = 0;
                Refresh();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shifts the display of alert subscribers down, if there are more to display
        /// </summary>
        /// <returns>returns true if subscribers are able to be shifted</returns>
        private bool shift_alerts_down()
        {  
            // Advances one page only when the next page would start inside the list. With 7
            // entries at index 0, 0 + 6 < 7, so the index becomes 6. A second call checks 12 < 7
            // and stops. addSubscriber repeats the call until it returns false, which lands on the
            // last page.
            if (m_visible_index + max_visible_subscribers < m_alerts_entries.Count())
            {
                m_visible_index += max_visible_subscribers;
                Refresh();
                return true;
            }

            return false;
        }


       
        /// <summary>
        ///  This function is used to enable/disable the sms related 
        ///  settings based on the provider that is selected. 
        /// </summary>
        private void SMSUpdateSettings()
        {
            // Enable studd right away, its shared between the twilio and nexmo           
            SMSAuthIDTextBox.Enabled = true;
            // These assignments run after toggle_alerts_edit_enable in child_OnChildSelected. So
            // the provider choice, not the edit flag, decides the final enabled state of the SMS
            // boxes and labels.
            SMSAuthTokenTextBox.Enabled = true;
            SMSPhoneNumberTextBox.Enabled = true;
            AuthIDLabel.Enabled = true;
            AuthTokenLabel.Enabled = true;
            SMSPhoneNumberLabel.Enabled = true;

            // Reads m_selected_entry when either provider is chosen, so an entry must be selected
            // at that point. Each provider keeps its own credential set in the entry, so switching
            // the combo swaps the shown text between the two sets. Either provider disables the
            // carrier picker.
            if ((string)SMSProviderCombo.SelectedItem == "Nexmo")
            {
                SMSAuthIDTextBox.Text = m_selected_entry.alertsDataEntry.SMSAuthIdNexmo;
                SMSAuthTokenTextBox.Text = m_selected_entry.alertsDataEntry.SMSAuthTokenNexmo;
                SMSPhoneNumberTextBox.Text = m_selected_entry.alertsDataEntry.SMSPhoneNumberNexmo;
                carrierLabel.Enabled = false;
                wirelessProviderCombo.Enabled = false;
            }
            else if ((string)SMSProviderCombo.SelectedItem == "Twilio")
            {
                SMSAuthIDTextBox.Text = m_selected_entry.alertsDataEntry.SMSAuthIdTwilio;
                SMSAuthTokenTextBox.Text = m_selected_entry.alertsDataEntry.SMSAuthTokenTwilio;
                SMSPhoneNumberTextBox.Text = m_selected_entry.alertsDataEntry.SMSPhoneNumberTwilio;
                carrierLabel.Enabled = false;
                wirelessProviderCombo.Enabled = false;
            }
            else
            {
                // Any other choice, such as the no-provider item or no selection, blanks the boxes
                // on screen only. The entry's stored credentials are untouched, so choosing a
                // provider again brings them back.
                SMSAuthIDTextBox.Text = "";
                SMSAuthTokenTextBox.Text = "";
                SMSPhoneNumberTextBox.Text = "";
                SMSAuthIDTextBox.Enabled = false;
                SMSAuthTokenTextBox.Enabled = false;
                SMSPhoneNumberTextBox.Enabled = false;
                AuthIDLabel.Enabled = false;
                AuthTokenLabel.Enabled = false;
                SMSPhoneNumberLabel.Enabled = false;
                carrierLabel.Enabled = true;
                wirelessProviderCombo.Enabled = true;
            }

        }

        #endregion

        /// <summary>
        /// Selects the entry that raised the event and shows its data in the edit fields
        /// </summary>
        /// <param name="sender">The entry that was selected</param>
        /// <param name="e">Event arguments</param>
        private void child_OnChildSelected(object sender, EventArgs e)
        {
            // Cleared first so that a sender not found in the list leaves nothing selected and the
            // form fields unchanged.
            m_selected_entry = null;
            foreach (AlertsEntryControl results_control in m_alerts_entries)
            {
                // Reference comparison: only the sender ends up Selected, and every other entry is
                // deselected and repainted at once.
                if (results_control == sender)
                {
                    results_control.Selected = true;
                    m_selected_entry = results_control;

                    toggle_alerts_edit_enable(true);
                }
                else
                {
                    results_control.Selected = false;
                    results_control.Refresh();
                }
            }

            if (m_selected_entry != null)
            {
                firstNameTextbox.Text = m_selected_entry.alertsDataEntry.firstName;
                lastNameTextbox.Text = m_selected_entry.alertsDataEntry.lastName;
                phoneTextbox.Text = m_selected_entry.alertsDataEntry.phoneNumber;
                emailTextbox.Text = m_selected_entry.alertsDataEntry.email;

                crashCheckButton.Selected = m_selected_entry.alertsDataEntry.crashAlerts;
                tempCheckButton.Selected = m_selected_entry.alertsDataEntry.tempAlerts;
                humidityCheckButton.Selected = m_selected_entry.alertsDataEntry.humidityAlerts;
                vibrationCheckButton.Selected = m_selected_entry.alertsDataEntry.vibrationAlerts;
                airPressureCheckButton.Selected = m_selected_entry.alertsDataEntry.airPressureAlerts;
                luminanceCheckButton.Selected = m_selected_entry.alertsDataEntry.luminanceAlerts;
                ignoreWarningCheckButton.Selected = m_selected_entry.alertsDataEntry.ignoreWarningEvents;
                machineErrorsCheckButton.Selected = m_selected_entry.alertsDataEntry.machineEvents;

                // FindStringExact returns -1 when the stored carrier is not among the loaded
                // items, and SelectedIndex -1 clears the selection.
                wirelessProviderCombo.SelectedIndex = wirelessProviderCombo.FindStringExact(m_selected_entry.alertsDataEntry.carrier);

                int idx = SMSProviderCombo.FindStringExact(m_selected_entry.alertsDataEntry.SMSProvider);
                // Setting the index fires SMSProviderCombo_SelectedIndexChanged only when the
                // index actually changes. The explicit call below also covers switching between
                // two entries that use the same provider, where no event fires.
                SMSProviderCombo.SelectedIndex = idx;
                SMSUpdateSettings();
            }

            // Repainting re-runs AlertsPanel_Paint, which lays out the current page again.
            Refresh();
        }

        /// <summary>
        /// Load the subscriber list from the Service into the panel
        /// </summary>
        private void xml_load_subscribers()
        {
            
            // Runs on the worker thread. Each loaded entry is registered with DataManager right
            // away. The list and Controls changes are sent to the UI thread through Invoke, which
            // blocks until that delegate finishes.
            List<AlertsEntryData> loaded_data = DataCollectionWrapperInterface.GetSubscriberList();
            // A null result is logged and ignored, leaving the panel empty; an empty list simply
            // loads nothing.
            if (loaded_data == null)
            {
                Tools.GARROLOR_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Failed to read EC subscriber stream");
                return;
            }

            Tools.GARROLOR_LOG_MESSAGE(Tools.LoggingZones.ZONE_ALERTS_INFO, "xml_load_subsribers() number of subscribers = {0}", loaded_data.Count());
            foreach (AlertsEntryData entry in loaded_data)
            {
                AlertsEntryControl new_entry = new AlertsEntryControl(entry); 
                Tools.GARROLOR_LOG_MESSAGE(Tools.LoggingZones.ZONE_ALERTS_INFO, "subscriber = {0}", new_entry.alertsDataEntry.firstName);

                register_subscriber(new_entry);                                
                Invoke((System.Windows.Forms.MethodInvoker)(() =>
                {
                    new_entry.OnChildSelected += child_OnChildSelected;
                    // Adding to the list and to Controls in one UI-thread delegate keeps the two
                    // in step for Paint, which indexes the list.
                    m_alerts_entries.Add(new_entry);
                    Controls.Add(new_entry);
                }));
            }
        }

        /// <summary>
        /// Load the mobile provider list from the Service into the carrier list
        /// </summary>
        private void xml_load_providers()
        {

            List<AlertsMobileProviders> loaded_data = DataCollectionWrapperInterface.GetProviderList();
            if (loaded_data == null)
            {
                Tools.GARROLOR_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Failed to read EC provider stream");
                return;
            }

            //Add blank option
            Invoke((System.Windows.Forms.MethodInvoker)(() =>
            {                
                // Index 0 is this blank item, so a subscriber saved with an empty carrier is
                // matched by FindStringExact and shows no carrier.
                wirelessProviderCombo.Items.Add("");
            }));

            foreach (AlertsMobileProviders entry in loaded_data)
            {                
                Invoke((System.Windows.Forms.MethodInvoker)(() =>
                {
                    // Each carrier name is appended through its own Invoke, in the order the
                    // Service returned them.
                    wirelessProviderCombo.Items.Add(entry.carrier);                    
                }));
            }
        }

        /// <summary>
        /// Send the subscriber list to the Service to be saved
        /// </summary>
        private void xml_save_subscribers()
        {
            // Collects the data objects in display order and hands the whole list to the Service,
            // so every save rewrites all subscribers, not only the edited one.
            List<AlertsEntryData> save_data = new List<AlertsEntryData>();
            foreach (AlertsEntryControl entry in m_alerts_entries)
            {
                save_data.Add(entry.alertsDataEntry);
            }
            DataCollectionWrapperInterface.SaveSubscriberList(save_data);                           
        }
        
        private void subscribeButton_Click(object sender, EventArgs e)
        {
            // addSubscriber selects the new entry and fills the form, so SaveCurrentEntry then
            // registers it under its default names and saves the list at once.
            addSubscriber();
            SaveCurrentEntry();
        }

        private void unsubscribeButton_Click(object sender, EventArgs e)
        {
            try
            {
                //Remove the currently selected entry
                if (m_selected_entry != null)
                {                    
                    // Detaches the control and removes its DataManager registration by its current
                    // first and last name, then drops it from the list. The form is disabled
                    // before it is cleared, so the name handlers that fire during clearing do not
                    // show the missing-name error.
                    Controls.Remove(m_selected_entry);                                                            
                    deregister_subscriber(m_selected_entry);
                    m_selected_entry.Visible = false;
                    m_alerts_entries.Remove(m_selected_entry);
                    m_selected_entry = null;
                    toggle_alerts_edit_enable(false);
                    clear_all_fields();
                }

                //Scroll back if the visible page is now empty
                if (!(m_visible_index < m_alerts_entries.Count))
                {
                    // Example: 7 entries viewed from index 6. Removing the seventh leaves 6, and 6
                    // < 6 fails, so the view moves back to index 0.
                    shift_alerts_up();
                }                
                // The list is sent to the Service even when no entry was selected.
                xml_save_subscribers();

               
            }
            catch (Exception ex)
            {
                // Any exception from removal or saving is logged here, and the Refresh below still
                // runs.
                CS_Tools.Log.Global.StdDevErr(ex, "Failed because: ");
            }

            Refresh();
        }
        
        private void AlertsPanel_Paint(object sender, PaintEventArgs e)
        {
            // Entries are stacked in one column starting at (25, 105) in panel coordinates, each
            // one pixel below the previous one.
            int x_start = 25;
            int y_start = 105;

            for (int k = 0; k < m_alerts_entries.Count; k++)
            {
                //Only draw the alerts entries in the visible range
                if ((k >= m_visible_index) && (k < m_visible_index + max_visible_subscribers))
                {
                    // Example: with an entry height of 49, m_visible_index 6 and k = 7, the offset
                    // is (49 + 1) × 1 = 50, so the entry sits at y = 155. Entries off the page are
                    // hidden rather than removed.
                    int y_offset = (m_alerts_entries[k].Height + 1) * (k - m_visible_index);
                    m_alerts_entries[k].Location = new Point(x_start, y_start + y_offset) ;
                    m_alerts_entries[k].Visible = true;
                    // The entries live in the panel's own Controls, in the same area as panel1.
                    // BringToFront keeps the visible ones drawn above that panel.
                    m_alerts_entries[k].BringToFront();
                }
                else
                {                    
                    m_alerts_entries[k].Visible = false;
                }
            }            
        }

        private void AlertsPanel_Click(object sender, EventArgs e)
        {            
        }

        /// <summary>
        /// Builds a DataManager.HubSubscriber from the entry's data and adds it. Only the
        /// credential set of the named provider is copied into the single SMS number, id and token
        /// fields. A null provider or any other name leaves those fields at their defaults.
        /// </summary>
        private void register_subscriber(AlertsEntryControl t_subscriber)
        {
            DataManager.HubSubscriber new_user = new DataManager.HubSubscriber();
            new_user.firstName = t_subscriber.alertsDataEntry.firstName;
            new_user.lastName = t_subscriber.alertsDataEntry.lastName;
            new_user.phoneNumber = t_subscriber.alertsDataEntry.phoneNumber;
            new_user.wirelessProvider = t_subscriber.alertsDataEntry.carrier;
            new_user.email = t_subscriber.alertsDataEntry.email;
            new_user.crashAlerts = t_subscriber.alertsDataEntry.crashAlerts;
            new_user.tempAlerts = t_subscriber.alertsDataEntry.tempAlerts;
            new_user.humidityAlerts = t_subscriber.alertsDataEntry.humidityAlerts;
            new_user.vibrationAlerts = t_subscriber.alertsDataEntry.vibrationAlerts;
            new_user.airpressureAlerts = t_subscriber.alertsDataEntry.airPressureAlerts;
            new_user.luminanceAlerts = t_subscriber.alertsDataEntry.luminanceAlerts;
            new_user.ignoreWarningEvents = t_subscriber.alertsDataEntry.ignoreWarningEvents;
            new_user.machineEvents = t_subscriber.alertsDataEntry.machineEvents;


            new_user.SMSProvider = t_subscriber.alertsDataEntry.SMSProvider;
            if (new_user.SMSProvider != null)
            {
                if (new_user.SMSProvider.Equals("Nexmo"))
                {
                    new_user.SMSPhoneNumber = t_subscriber.alertsDataEntry.SMSPhoneNumberNexmo;
                    new_user.SMSAuthId = t_subscriber.alertsDataEntry.SMSAuthIdNexmo;
                    new_user.SMSAuthToken = t_subscriber.alertsDataEntry.SMSAuthTokenNexmo;
                }
                else if (new_user.SMSProvider.Equals("Twilio"))
                {
                    new_user.SMSPhoneNumber = t_subscriber.alertsDataEntry.SMSPhoneNumberTwilio;
                    new_user.SMSAuthId = t_subscriber.alertsDataEntry.SMSAuthIdTwilio;
                    new_user.SMSAuthToken = t_subscriber.alertsDataEntry.SMSAuthTokenTwilio;
                }
            }

            DataManager.addSubscribedUser(new_user);
        }
        
        private void deregister_subscriber(AlertsEntryControl t_subscriber)
        {
            try
            {
                // Removal is keyed only by first and last name, so callers must deregister before
                // the names change. Any exception from DataManager is swallowed, so an unknown
                // name is silently ignored.
                DataManager.removeSubscriber(t_subscriber.alertsDataEntry.firstName, t_subscriber.alertsDataEntry.lastName);                
            }
            catch
            {
            }
        }

        private void toggleAlertsButton_Click(object sender, EventArgs e)
        {
            // Flips the shared setting in memory and swaps the icon to match; Load reads the same
            // setting to choose the first icon.
            SettingsManager.Settings.Advanced.NotificationsEnabled = !SettingsManager.Settings.Advanced.NotificationsEnabled;

            if (SettingsManager.Settings.Advanced.NotificationsEnabled)
            {                
                toggleAlertsButton.BackgroundImage = alertsEnabledImage;
            }
            else
            {
                toggleAlertsButton.BackgroundImage = alertsDisabledImage;
            }
        }

        private void editButton_Click(object sender, EventArgs e)
        {
            SaveCurrentEntry();
        }

        /// <summary>
        /// Copies the form into the selected entry and republishes it. An empty first or last name
        /// returns before anything changes, so nothing is deregistered or saved.
        /// </summary>
        private void SaveCurrentEntry()
        { 
            //Check that first and last name are not empty -- return if they are
            if ((firstNameTextbox.Text == "") ||
                (lastNameTextbox.Text == ""))
            {
                return;
            }

            if (m_selected_entry != null)
            {
                // The old registration is removed while the entry still holds the names it was
                // registered under.
                deregister_subscriber(m_selected_entry);
                m_selected_entry.alertsDataEntry.firstName = firstNameTextbox.Text;
                m_selected_entry.alertsDataEntry.lastName = lastNameTextbox.Text;
                m_selected_entry.alertsDataEntry.phoneNumber = phoneTextbox.Text;
                // With no carrier selected, the entry keeps its previous carrier instead of being
                // set to null.
                if (wirelessProviderCombo.SelectedItem != null)
                {
                    m_selected_entry.alertsDataEntry.carrier = wirelessProviderCombo.SelectedItem.ToString();
                }
                m_selected_entry.alertsDataEntry.email = emailTextbox.Text;

                m_selected_entry.alertsDataEntry.crashAlerts = crashCheckButton.Selected;
                m_selected_entry.alertsDataEntry.tempAlerts = tempCheckButton.Selected;
                m_selected_entry.alertsDataEntry.humidityAlerts = humidityCheckButton.Selected;
                m_selected_entry.alertsDataEntry.airPressureAlerts = airPressureCheckButton.Selected;
                m_selected_entry.alertsDataEntry.luminanceAlerts = luminanceCheckButton.Selected;
                m_selected_entry.alertsDataEntry.vibrationAlerts = vibrationCheckButton.Selected;
                m_selected_entry.alertsDataEntry.ignoreWarningEvents = ignoreWarningCheckButton.Selected;
                m_selected_entry.alertsDataEntry.machineEvents = machineErrorsCheckButton.Selected;
                
                // The provider name is stored as shown, which may be the no-provider string or
                // null. Only the selected provider's credentials are overwritten, so the other
                // provider's stored values survive the save.
                m_selected_entry.alertsDataEntry.SMSProvider = (string)SMSProviderCombo.SelectedItem;

                //assign SMS members based whether the twilio or nexmo is selected
                if ((string)SMSProviderCombo.SelectedItem == "Nexmo")
                {
                    m_selected_entry.alertsDataEntry.SMSAuthIdNexmo = SMSAuthIDTextBox.Text;
                    m_selected_entry.alertsDataEntry.SMSAuthTokenNexmo = SMSAuthTokenTextBox.Text;
                    m_selected_entry.alertsDataEntry.SMSPhoneNumberNexmo = SMSPhoneNumberTextBox.Text;
                }
                else if ((string)SMSProviderCombo.SelectedItem == "Twilio")
                {
                    m_selected_entry.alertsDataEntry.SMSAuthIdTwilio = SMSAuthIDTextBox.Text;
                    m_selected_entry.alertsDataEntry.SMSAuthTokenTwilio = SMSAuthTokenTextBox.Text;                    
                    m_selected_entry.alertsDataEntry.SMSPhoneNumberTwilio = SMSPhoneNumberTextBox.Text;
                }



            }
            // The registration is replaced by removing the old name and adding the current data.
            // The old name is removed above, before the edited name is stored.
            register_subscriber(m_selected_entry);

            //save the list of subscribers
            xml_save_subscribers();

            Refresh();
        }

        private void alertsUpButton_Click(object sender, EventArgs e)
        {
            // shift_alerts_up repaints by itself only when it clamps to the top, so this Refresh
            // is needed for an ordinary page step.
            shift_alerts_up();
            Refresh();
        }

        private void alertsDownButton_Click(object sender, EventArgs e)
        {
            // shift_alerts_down repaints whenever it moves; on the last page nothing happens.
            shift_alerts_down();
        }

        /// <summary>
        /// Enables or disables every edit field together with the Save button. Without a crash
        /// sensor, the crash box is hidden and disabled. Without an air pressure or luminance
        /// sensor, that box and its label are hidden but the box's Enabled state is left as it was.
        /// </summary>
        private void toggle_alerts_edit_enable(bool t_enable_editing)
        {
            firstNameTextbox.Enabled = t_enable_editing;
            lastNameTextbox.Enabled = t_enable_editing;
            phoneTextbox.Enabled = t_enable_editing;
            wirelessProviderCombo.Enabled = t_enable_editing;
            emailTextbox.Enabled = t_enable_editing;
            SMSProviderCombo.Enabled = t_enable_editing;
            SMSPhoneNumberTextBox.Enabled = t_enable_editing;
            SMSAuthIDTextBox.Enabled = t_enable_editing;
            SMSAuthTokenTextBox.Enabled = t_enable_editing;

            if (SettingsManager.Settings.System.CrashSensorInstalled == true)
            {
                crashCheckButton.Enabled = t_enable_editing;
                crashCheckButton.Visible = true;
                crashCheckButtonLabel.Visible = true;
            }
            else
            {
                crashCheckButton.Enabled = false;
                crashCheckButton.Visible = false;
                crashCheckButtonLabel.Visible = false;
            }
            if (SettingsManager.Settings.System.AirPressureSensorInstalled == true)
            {
                airPressureCheckButton.Enabled = t_enable_editing;
                airPressureCheckButtonLabel.Visible = true;
                airPressureCheckButton.Visible = true;
            }
            else
            {
                airPressureCheckButtonLabel.Visible = false;
                airPressureCheckButton.Visible = false;
            }
            if (SettingsManager.Settings.System.LuminanceSensorInstalled == true)
            {
                luminanceCheckButton.Enabled = t_enable_editing;
                luminanceCheckButton.Visible = true;
                luminanceCheckButtonLabel.Visible = true;
            }
            else
            {
                luminanceCheckButton.Visible = false;
                luminanceCheckButtonLabel.Visible = false;
            }
            vibrationCheckButton.Enabled = t_enable_editing;

            tempCheckButton.Enabled = t_enable_editing;
            humidityCheckButton.Enabled = t_enable_editing;
            ignoreWarningCheckButton.Enabled = t_enable_editing;
            machineErrorsCheckButton.Enabled = t_enable_editing;
            editButton.Enabled = t_enable_editing;

        }

        private void clear_all_fields()
        {
            // Resets the form after a removal. Setting the text boxes fires their TextChanged
            // handlers, so the Save button's final state comes from those handlers. Both error
            // labels are hidden at the end.
            firstNameTextbox.Text = "";
            lastNameTextbox.Text = "";
            phoneTextbox.Text = "";
            wirelessProviderCombo.Text = "";
            emailTextbox.Text = "";
            crashCheckButton.Selected = false;
            vibrationCheckButton.Selected = false;
            tempCheckButton.Selected = false;
            humidityCheckButton.Selected = false;
            airPressureCheckButton.Selected = false;
            luminanceCheckButton.Selected = false;
            ignoreWarningCheckButton.Selected = false;
            machineErrorsCheckButton.Selected = false;
            emailErrorLabel.Visible = false;
            errorLabel.Visible = false;
            SMSAuthIDTextBox.Text = "";
            SMSAuthTokenTextBox.Text = "";
        }

        private void firstNameTextbox_TextChanged(object sender, EventArgs e)
        {
            // Save is allowed only when both names are filled and no email error is showing. The
            // missing-name error appears only while the box is enabled, so clearing a disabled
            // form shows no error.
            if ((firstNameTextbox.Text == "") ||
                (lastNameTextbox.Text == ""))
            {
                editButton.Enabled = false; 
                if (firstNameTextbox.Enabled)
                {
                    errorLabel.Visible = true;
                }
            }
            else
            {
                if (!emailErrorLabel.Visible)
                {
                    editButton.Enabled = true;
                }
                errorLabel.Visible = false;
            }
        }

        private void lastNameTextbox_TextChanged(object sender, EventArgs e)
        {
            // Same rule as the first-name handler, so editing either box re-checks both names.
            if ((firstNameTextbox.Text == "") ||
                (lastNameTextbox.Text == ""))
            {
                editButton.Enabled = false;
                if (firstNameTextbox.Enabled)
                {
                    errorLabel.Visible = true;
                }
            }
            else
            {
                if (!emailErrorLabel.Visible)
                {
                    editButton.Enabled = true;
                }
                errorLabel.Visible = false;
            }
        }

        private void phoneTextbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through control characters such as backspace, digits and '+'. Typing '+1-5'
            // leaves '+15', because setting Handled drops the '-'.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                if (e.KeyChar != '+')
                {
                    e.Handled = true;
                }
            }
        }

        private void emailTextbox_TextChanged(object sender, EventArgs e)
        {   
            // An empty address is allowed: it hides the email error and enables Save unless the
            // name error is showing.
            if (emailTextbox.Text == "")
            {
                emailErrorLabel.Visible = false;
                if (!errorLabel.Visible)
                {
                    editButton.Enabled = true;
                }
                return;
            }
            Regex r = new Regex(@"\S+@\S+\.\S+");
            Match m = r.Match(emailTextbox.Text);

            if (m.Success)
            {
                emailErrorLabel.Visible = false;

                if (!errorLabel.Visible)
                {
                    editButton.Enabled = true;
                }
            }
            else
            {
                // An invalid address disables Save even when both names are filled.
                editButton.Enabled = false;
                emailErrorLabel.Visible = true;    
            }
        }

        private void testTextButton_Click(object sender, EventArgs e)
        {
            // The dialog is shown only after sendTestEmail returns, and ShowDialog blocks until
            // the user closes it.
            StatusInfoDlg popup = new StatusInfoDlg();

            DataCollectionWrapperInterface.sendTestEmail();

            popup.ShowDialog();
        }

        private void SMSProviderCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refreshes the SMS fields whenever the provider choice changes, including when
            // child_OnChildSelected sets the index.
            SMSUpdateSettings();
        }
    }
}
