/*
 * Exposes the selected Pulse service client's advanced settings record as bindable properties over
 * a local copy held in _SettingsCache. Each settable property passes its cache field by reference
 * to CheckPropertyChanged and raises a PropertyChanged notification named after the property only
 * when that call returns true. In this class the setters touch only the cache, so the record
 * reaches the hub through doFlushCache. doRefreshCache replaces the cache with a fresh read. Both
 * overrides reach HubStreams.SettingsAdvanced keyed by SelectedPulseServiceClientId, so whichever
 * client is selected at call time decides which device is read or written.
 */
using System.Threading;
using System.IO;
using System.Windows.Forms;

using CS_Tools;

namespace MachineMonitoringHub
{
    using CS_Tools;

    //--------------------------------------------------------------------------
    public class AdvancedSettingsManager : BaseSettingsManager<CS_PulseEC_Interface.EdgeClientTypeCollection.AdvancedSettings>
    {
        /// <summary>
        /// The settable properties below share one shape: the getter returns the matching cache
        /// field, and the setter hands that field by reference so CheckPropertyChanged can compare
        /// it against the incoming value.
        /// </summary>
        public bool EnableSplashScreen
        {
            get
            {
                return _SettingsCache.enable_splash_screen;
            }
            set
            {
                if (CheckPropertyChanged(ref this._SettingsCache.enable_splash_screen, value)) OnPropertyChanged("EnableSplashScreen");
            }
        }
        public bool NotificationsEnabled
        {
            get
            {
                return _SettingsCache.notifications_enabled;
            }
            set
            {
                if (CheckPropertyChanged(ref this._SettingsCache.notifications_enabled, value)) OnPropertyChanged("NotificationsEnabled");
            }
        }
        public bool EnableDebugLogging
        {
            get
            {
                return _SettingsCache.enable_debug_logging;
            }
            set
            {
                if (CheckPropertyChanged(ref this._SettingsCache.enable_debug_logging, value)) OnPropertyChanged("EnableDebugLogging");
            }
        }
        /// <summary>
        /// The record stores this value as text. The getter converts it with CommonTools.ToInt32,
        /// and the setter stores value.ToString(), so 5 is kept as "5" and the change test compares
        /// strings, not numbers.
        /// </summary>
        public int ApplicationLogZones
        {
            get
            {
                return CommonTools.ToInt32(_SettingsCache.application_log_zones);
            }
            set
            {
                if (CheckPropertyChanged(ref this._SettingsCache.application_log_zones, value.ToString())) OnPropertyChanged("ApplicationLogZones");
            }
        }
        public string Password
        {
            get
            {
                return _SettingsCache.password;
            }
            set
            {
                if (CheckPropertyChanged(ref this._SettingsCache.password, value)) OnPropertyChanged("Password");
            }
        }
        public string LogFileDirectory
        {
            get
            {
                return _SettingsCache.log_file_directory;
            }
            set
            {
                if (CheckPropertyChanged(ref _SettingsCache.log_file_directory, value)) OnPropertyChanged("LogFileDirectory");
            }
        }
        public string FirmwareVersion
        {
            get
            {
                return _SettingsCache.firmware_version;
            }
            set
            {
                if (CheckPropertyChanged(ref _SettingsCache.firmware_version, value)) OnPropertyChanged("FirmwareVersion");
            }
        }
        public string NotificationEmailAddress
        {
            get
            {
                return _SettingsCache.notification_email_address;
            }
            set
            {
                if (CheckPropertyChanged(ref _SettingsCache.notification_email_address, value)) OnPropertyChanged("NotificationEmailAddress");
            }
        }
        public string NotificationEmailPassword
        {
            get
            {
                return _SettingsCache.notification_email_password;
            }
            set
            {
                if (CheckPropertyChanged(ref _SettingsCache.notification_email_password, value)) OnPropertyChanged("NotificationEmailPassword");
            }
        }
        public string NotificationSmtpServer
        {
            get
            {
                return _SettingsCache.notification_smtp_server;
            }
            set
            {
                if (CheckPropertyChanged(ref _SettingsCache.notification_smtp_server, value)) OnPropertyChanged("NotificationSmtpServer");
            }
        }
        public int NotificationSmtpServerPort
        {
            get
            {
                return _SettingsCache.notification_smtp_server_port;
            }
            set
            {
                if (CheckPropertyChanged(ref _SettingsCache.notification_smtp_server_port, value)) OnPropertyChanged("NotificationSmtpServerPort");
            }
        }
        public string Language
        {
            get
            {
                return _SettingsCache.language;
            }
            set
            {
                if (CheckPropertyChanged(ref _SettingsCache.language, value)) OnPropertyChanged("Language");
            }
        }
        public bool EnablePcdmisAutomation
        {
            get
            {
                return _SettingsCache.enable_pcdmis_automation;
            }
            set
            {
                if (CheckPropertyChanged(ref _SettingsCache.enable_pcdmis_automation, value)) OnPropertyChanged("EnablePcdmisAutomation");
            }
        }

        public bool EnableMiniviewPopup
        {
            get
            {
                return _SettingsCache.enable_miniview_popup;
            }
            set
            {
                if (CheckPropertyChanged(ref _SettingsCache.enable_miniview_popup, value)) OnPropertyChanged("EnableMiniviewPopup");
            }
        }

        /// <summary>
        /// This is read-only and rebuilt on every read, so a log_file_directory of C:\Logs yields
        /// C:\Logs\MainAppLog.txt. Path.Combine throws ArgumentNullException if the directory is
        /// null.
        /// </summary>
        public string MainAppLogFilePath
        {
            get
            {
                return Path.Combine(_SettingsCache.log_file_directory, "MainAppLog.txt");
            }
        }

        #region Methods (2)

        /// <summary>
        /// Replaces the cache with the record the hub currently holds for the selected client. It
        /// raises one combined notification, named by the record type's full name, when any of the
        /// fourteen compared fields differs. It always returns true, and nothing here catches a
        /// failure from ReadCurrent.
        /// </summary>
        protected override bool doRefreshCache()
        {
            CS_PulseEC_Interface.EdgeClientTypeCollection.AdvancedSettings _new_settings = new CS_PulseEC_Interface.EdgeClientTypeCollection.AdvancedSettings();
            // ReadCurrent assigns the out parameter, so the instance created on the line above is
            // replaced by whatever the stream supplies.
            CS_PulseEC_Interface.HubStreams.SettingsAdvanced(CS_PulseEC_Interface.ECSingletons.m_ec_interface.SelectedPulseServiceClientId).ReadCurrent(out _new_settings);


            bool fire_event = false;

            // The comparison has to run before the swap below, since afterwards the old values are
            // gone. String fields compare by value with !=, so identical text read back as a new
            // string does not count as a change.
            if (this._SettingsCache.enable_miniview_popup != _new_settings.enable_miniview_popup
                || this._SettingsCache.enable_pcdmis_automation != _new_settings.enable_pcdmis_automation
                || this._SettingsCache.enable_splash_screen != _new_settings.enable_splash_screen
                || this._SettingsCache.enable_debug_logging != _new_settings.enable_debug_logging
                || this._SettingsCache.log_file_directory != _new_settings.log_file_directory
                || this._SettingsCache.application_log_zones != _new_settings.application_log_zones
                || this._SettingsCache.firmware_version != _new_settings.firmware_version
                || this._SettingsCache.notification_smtp_server != _new_settings.notification_smtp_server
                || this._SettingsCache.notification_smtp_server_port != _new_settings.notification_smtp_server_port
                || this._SettingsCache.notification_email_address != _new_settings.notification_email_address
                || this._SettingsCache.notification_email_password != _new_settings.notification_email_password
                || this._SettingsCache.language != _new_settings.language
                || this._SettingsCache.password != _new_settings.password
                || this._SettingsCache.notifications_enabled != _new_settings.notifications_enabled)
            {
                fire_event = true;
            }

            // The cache is swapped as a whole, so any setter edits not yet flushed are lost on
            // refresh.
            this._SettingsCache = _new_settings;

            // The notification is raised after the swap so listeners read the new values. No
            // per-property names are raised here, so bindings must also react to this combined
            // name.
            if (fire_event)
            {
                this.OnPropertyChanged(typeof(CS_PulseEC_Interface.EdgeClientTypeCollection.AdvancedSettings).ToString());
            }

            return true;
        }

        /// <summary>
        /// Writes the entire cached record, not just the changed fields, then blocks whichever
        /// thread called it for 500 ms. It always returns true.
        /// </summary>
        protected override bool doFlushCache()
        {
            CS_PulseEC_Interface.HubStreams.SettingsAdvanced(CS_PulseEC_Interface.ECSingletons.m_ec_interface.SelectedPulseServiceClientId).Write(_SettingsCache);
            System.Threading.Thread.Sleep(500); // Required to ensure that Hub has the time to get the changes (may do device restart).

            return true;
        }

        #endregion Methods
    }
}
