/*
 * Declares plain data holders for machine and advanced settings, alert recipients with SMS
 * credentials, carrier formats, sensor counts, history query parameters, events, timestamped
 * values and request outcomes. Each class has only public mutable fields and no constructors or
 * methods, so unset fields keep the runtime defaults: null strings, zero ints and false bools.
 * Nothing here validates or converts values; any checking rests with the code that fills or reads
 * them.
 */
namespace DataCollectionWrapper
{
    public class SystemSettings
    {
        public int      clear_timeout_accel_1_seconds;
        public int      range_finder_range_cm;
        public int      range_finder_timeout_seconds;
        public int      serial_port_number;
        public int      database_mgmt_compress_days;
        /// <summary>
        /// The two day counts are stored independently; nothing here requires one to be larger than
        /// the other.
        /// </summary>
        public int      database_mgmt_delete_days;

        public string   machineSerialNum;
        public string   machineType;
        public string   machineLocation;

        /// <summary>
        /// Each installed flag defaults to false, so a sensor reads as not installed until a caller
        /// sets it.
        /// </summary>
        public bool     air_pressure_sensor_installed;
        public bool     luminance_sensor_installed;
        public bool crash_sensor_installed;
        public bool proximity_sensor_installed;
    }

    public class AdvancedSettings
    {
        public bool     enable_miniview_popup;
        public bool     enable_pcdmis_automation;
        public string   firmware_version;
        public string   notification_email_address;
        public string   notification_email_password;
        public string   notification_smtp_server;
        /// <summary>
        /// The port is held apart from the server name, with no range check, and stays 0 when
        /// unset.
        /// </summary>
        public int    notification_smtp_server_port;

        public bool enable_splash_screen;
        public bool enable_debug_logging;
        public string log_file_directory;
        public string application_log_zones;
        public string language;
        public string password;
        public bool notifications_enabled;              
    }
        
    public class AlertsEntryData
    {
        public string firstName;
        public string lastName;
        public string phoneNumber;
        public string carrier;
        public string email;
        public bool crashAlerts;
        public bool vibrationAlerts;
        public bool tempAlerts;
        public bool humidityAlerts;
        public bool airPressureAlerts;
        public bool luminanceAlerts;
        public bool ignoreWarningEvents;
        public bool machineEvents;
        /// <summary>
        /// SMSProvider is a free-form string, and both credential sets below are held side by side;
        /// nothing here ties the chosen provider to one of them.
        /// </summary>
        public string    SMSProvider;
        public string    SMSAuthIdNexmo;
        public string    SMSAuthTokenNexmo;
        public string    SMSPhoneNumberNexmo;
        public string    SMSAuthIdTwilio;
        public string    SMSAuthTokenTwilio;
        public string    SMSPhoneNumberTwilio;
    }

    public class ProviderData
    {
        public string carrier;
        public string email;
        /// <summary>
        /// Length and format are separate fields with no check that they agree.
        /// </summary>
        public int phoneNumberLength;
        public string phoneNumberFormat;
    }

    public class SensorConfiguration
    {
        /// <summary>
        /// The counts are unbounded ints here, so nothing stops a negative value.
        /// </summary>
        public int humidity_sensor_count;
        public int temp_sensor_count;
        public int accel_sensor_count;
        public int pressure_sensor_count;
        public int als_sensor_count;
    }

    public class HistoryRequestParams
    {
        public int      sensor_id;
        public int      sensor_type;
        /// <summary>
        /// Start and end times are strings, so this type checks neither their format nor that start
        /// comes before end.
        /// </summary>
        public string   start_time;
        public string   end_time;
        public int      density;
        public string   machine_id;        
    }

    public class PulseEvent
    {
        public int      event_id;
        public string   timestamp;
        public string   event_description;
        public string   param0;
        public string   param1;
        public string   param2;
        public string   param3;
    }

    public class GenericString
    {
        public string timestamp;
        public string value;
    }

    public class GenericInt32
    {
        public string timestamp;
        /// <summary>
        /// Same shape as GenericString but with an int value; the timestamp is a string in both.
        /// </summary>
        public int      value;
    }

    public class GenericRequestResult
    {
        /// <summary>
        /// status, error_id and error_message are set independently, so they agree only if the
        /// producer keeps them consistent.
        /// </summary>
        public bool status;
        public int error_id;
        public string error_message;
    }
}
