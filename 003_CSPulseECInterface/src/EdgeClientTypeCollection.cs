/*
 * Defines the typed payload classes that a stream carries, one nested class per kind of reading,
 * setting, request or reply. Each class derives from TypeCollectionBase and starts every field at
 * one of the base's Default constants. Each constructor sets the protected TypeCollection tag: in
 * every class but CommonThresholdSettings, to the TypeCollectionEnum member that shares the
 * class's name. Logging goes through the PrintData overloads. The one- and three-argument forms
 * funnel into the abstract two-argument form, which each class overrides or inherits from
 * CommonThresholdSettings. That form writes all the fields as one multi-line message to a CS_Tools
 * log zone. No state is shared beyond those constants, and no call order is needed beyond
 * construction.
 */
using System;




namespace CS_PulseEC_Interface
{
    /// <summary>
    /// Serves only as an enclosing scope with no fields or methods of its own, so the payload types
    /// are named as EdgeClientTypeCollection.ClientInfo and so on; an instance of this outer class
    /// carries nothing.
    /// </summary>
    public class EdgeClientTypeCollection
    {
        /// <summary>
        /// Root of every nested payload class, either directly or through CommonThresholdSettings.
        /// It is abstract and its constructor is protected, so only a derived class can be created,
        /// and a concrete derived class must supply the two-argument PrintData.
        /// </summary>
        public abstract class TypeCollectionBase
        {
            //
            // Default strings and values
            //
            public const String DefaultString = "\0";
            /// <summary>
            /// String fields start at either DefaultString, the one-character NUL string declared
            /// just above, or this fixed placeholder. The Timestamp fields of the reading and event
            /// classes, and time_stamp of StandardSensorData, start at the placeholder. The Generic
            /// classes and the history request times start at DefaultString instead.
            /// </summary>
            public const String DefaultTimestamp = "2017/03/04 17:18:34";
            /// <summary>
            /// Every int field starts at -1, so an int that is never assigned after construction
            /// prints as -1, which differs from a real zero count, port or ID.
            /// </summary>
            public const int DefaultInt = -1;
            /// <summary>
            /// Double and float fields start at 0 instead, so an unassigned reading or threshold
            /// prints the same as a genuine zero value.
            /// </summary>
            public const double DefaultDouble = 0;
            public const float DefaultFloat = 0;
            /// <summary>
            /// Every Boolean field starts false, so a printed False does not tell an unset flag
            /// from one cleared on purpose.
            /// </summary>
            public const Boolean DefaultBool = false;
            //
            // Returns the type of the type collection in the stream
            //
            public TypeCollectionEnum TypeCollection
            {
                get { return _TypeCollection; }
                // Only derived classes can assign the tag, and the shown classes do so only in
                // their constructors.
                protected set { _TypeCollection = value; }
            }
            /// <summary>
            /// This initializer runs before any constructor body, so the tag reads
            /// TYPE_NOT_INITIALIZED until a derived constructor overwrites it. For new
            /// HumiditySensorSettings() the order is: this initializer, then the
            /// CommonThresholdSettings body setting TYPE_NOT_INITIALIZED again, then the
            /// HumiditySensorSettings body setting HumiditySensorSettings.
            /// </summary>
            private TypeCollectionEnum _TypeCollection = TypeCollectionEnum.TYPE_NOT_INITIALIZED;
            
            //
            // Formatted print of data to Output window and Log file
            //
            public abstract void PrintData(CS_Tools.Log.MessageType logType, int zone);
            /// <summary>
            /// Convenience form that logs to the zone given by CS_Tools.Log.Global.ID, for callers
            /// that have no zone of their own.
            /// </summary>
            public void PrintData(CS_Tools.Log.MessageType logType)
            {
                // With an int second argument this binds to the abstract overload, so the override
                // of the object's runtime type does the printing.
                PrintData(logType, CS_Tools.Log.Global.ID);
            }
            
            //
            // Helpers for derived classes to print stream name
            //
            public void PrintData(CS_Tools.Log.MessageType logType, int zone, String fullStreamName)
            {
                // Writes the stream name as its own log entry first. A print through this overload
                // therefore produces two messages: one line naming the stream, then the block of
                // fields.
                CS_Tools.Log.Zone(zone).LogMessageType(logType, "Stream: " + fullStreamName);
                // Virtual dispatch picks the override of the object's actual class. For the three
                // CommonThresholdSettings subclasses, that is the inherited
                // CommonThresholdSettings version.
                PrintData(logType, zone);
            }

            //
            // Hides secret values in printed output
            //
            protected static String MaskSecret(String secret)
            {
                // Null or empty input comes back unchanged, so the log still shows that no secret
                // is set. Any other value, including the one-character DefaultString that such
                // fields start with, comes back as eight asterisks. Examples: null gives null, and
                // the default DefaultString gives ********.
                return String.IsNullOrEmpty(secret) ? secret : "********";
            }

            //
            // derived classes can't be instantiated on their own, they must
            // inherit this base class type
            //
            protected TypeCollectionBase()
            {
            }
        }

        /// <summary>
        /// Shared threshold layout of four float limits and an int rate. HumiditySensorSettings,
        /// PressureSensorSettings and LightSensorSettings derive from it and add only a
        /// constructor, so they share these fields and this PrintData. It is not abstract, so it
        /// can also be created directly.
        /// </summary>
        public class CommonThresholdSettings : TypeCollectionBase
        {
            //
            // type values
            //
            public float low_warning = TypeCollectionBase.DefaultFloat;
            public float hi_warning = TypeCollectionBase.DefaultFloat;
            public float low_critical = TypeCollectionBase.DefaultFloat;
            public float hi_critical = TypeCollectionBase.DefaultFloat;
            /// <summary>
            /// Unqualified DefaultInt resolves through inheritance to
            /// TypeCollectionBase.DefaultInt, so this starts at -1 like the other int fields;
            /// PrintData labels it update_rate_seconds.
            /// </summary>
            public int update_rate = DefaultInt;
            //
            // constructor
            //
            public CommonThresholdSettings()
            {
                // Derived constructors run after this one and replace the tag, so only a
                // CommonThresholdSettings created directly keeps TYPE_NOT_INITIALIZED.
                TypeCollection = TypeCollectionEnum.TYPE_NOT_INITIALIZED;
            }

            /// <summary>
            /// Builds one string with Environment.NewLine between lines and logs it as a single
            /// entry. The labels read high_warning and high_critical while the fields are
            /// hi_warning and hi_critical, so the log text and the field names differ.
            /// </summary>
            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                // TypeCollection.ToString() gives the enum member's name, so a
                // PressureSensorSettings printed here shows PressureSensorSettings. The floats are
                // concatenated through their default ToString, which follows the current culture's
                // number format.
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                  "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    low_warning:   " + low_warning + Environment.NewLine +
                    "    high_warning:  " + hi_warning + Environment.NewLine +
                    "    low_critical:  " + low_critical + Environment.NewLine +
                    "    high_critical: " + hi_critical + Environment.NewLine +
                    "    update_rate_seconds:   " + update_rate);
            }
        }

        /// <summary>
        /// Identifies a client by two strings; both stay at DefaultString until assigned.
        /// </summary>
        public class ClientInfo : TypeCollectionBase
        {
            //
            // type values
            //
            public string ClientName = TypeCollectionBase.DefaultString;
            public string Vendor = TypeCollectionBase.DefaultString;
            //
            // constructor
            //
            public ClientInfo()
            {
                TypeCollection = TypeCollectionEnum.ClientInfo;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                    "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    ClientName:    " + ClientName + Environment.NewLine +
                    "    Vendor:        " + Vendor);
            }
        }
        /// <summary>
        /// Carries one event: a numeric ID, timestamp text, a description and four free-form
        /// parameter strings. EventID is a plain int and is not converted here, so it prints as a
        /// number rather than as an EcTypes.Event_ID name. An unset ID prints -1, which matches no
        /// Event_ID member.
        /// </summary>
        public class PulseEvent : TypeCollectionBase
        {
            //
            // type values
            //
            public int EventID = TypeCollectionBase.DefaultInt;
            /// <summary>
            /// Kept as text; nothing in these classes parses or checks its format.
            /// </summary>
            public string Timestamp = TypeCollectionBase.DefaultTimestamp;
            public string EventDescription = TypeCollectionBase.DefaultString;
            /// <summary>
            /// The four parameters are untyped strings whose meaning this class does not fix; each
            /// starts as DefaultString.
            /// </summary>
            public string Param0 = TypeCollectionBase.DefaultString;
            public string Param1 = TypeCollectionBase.DefaultString;
            public string Param2 = TypeCollectionBase.DefaultString;
            public string Param3 = TypeCollectionBase.DefaultString;
            //
            // constructor
            //
            public PulseEvent()
            {
                TypeCollection = TypeCollectionEnum.PulseEvent;
            }

            /// <summary>
            /// Prints the parameters as stored, so an unset one shows the NUL default character
            /// rather than an empty value.
            /// </summary>
            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                   "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    EventID:       " + EventID + Environment.NewLine +
                    "    Timestamp:     " + Timestamp + Environment.NewLine +
                    "    EventDescription:  " + EventDescription + Environment.NewLine +
                    "    Param0:        " + Param0 + Environment.NewLine +
                    "    Param1:        " + Param1 + Environment.NewLine +
                    "    Param2:        " + Param2 + Environment.NewLine +
                    "    Param3:        " + Param3);
            }
        }
        /// <summary>
        /// A temperature reading in degrees Celsius, with timestamp text and an int status. An
        /// untouched instance prints a 0 reading with status -1 and the placeholder timestamp.
        /// </summary>
        public class TData : TypeCollectionBase
        {
            //
            // type values
            //
            public double temp_value_celsius = TypeCollectionBase.DefaultDouble;
            public string Timestamp = TypeCollectionBase.DefaultTimestamp;
            public int status = TypeCollectionBase.DefaultInt;
            //
            // constructor
            //
            public TData()
            {
                TypeCollection = TypeCollectionEnum.TData;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                    "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    temp_value_celsius:    " + temp_value_celsius + Environment.NewLine +
                    "    Timestamp:     " + Timestamp + Environment.NewLine +
                    "    status:        " + status);
            }
        }
        /// <summary>
        /// Same three-field shape as TData, holding a humidity percentage, with its own separate
        /// PrintData override.
        /// </summary>
        public class HData : TypeCollectionBase
        {
            //
            // type values
            //
            public double humidity_value_percentage = TypeCollectionBase.DefaultDouble;
            public string Timestamp = TypeCollectionBase.DefaultTimestamp;
            public int status = TypeCollectionBase.DefaultInt;
            //
            // constructor
            //
            public HData()
            {
                TypeCollection = TypeCollectionEnum.HData;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                    "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    humidity_value_percentage: " + humidity_value_percentage + Environment.NewLine +
                    "    Timestamp:     " + Timestamp + Environment.NewLine +
                    "    status:        " + status);
            }
        }
        /// <summary>
        /// Holds three axis values and a separate vector_value, all floats starting at 0. Nothing
        /// here computes vector_value from the axes, so it holds only what was assigned. Status and
        /// Timestamp follow the values, and PrintData keeps that order.
        /// </summary>
        public class GData : TypeCollectionBase
        {
            //
            // type values
            //
            public float x_axis_value = TypeCollectionBase.DefaultFloat;
            public float y_axis_value = TypeCollectionBase.DefaultFloat;
            public float z_axis_value = TypeCollectionBase.DefaultFloat;
            public float vector_value = TypeCollectionBase.DefaultFloat;
            public int status = TypeCollectionBase.DefaultInt;
            public string Timestamp = TypeCollectionBase.DefaultTimestamp;
            //
            // constructor
            //
            public GData()
            {
                TypeCollection = TypeCollectionEnum.GData;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                     "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    x_axis_value:  " + x_axis_value + Environment.NewLine +
                    "    y_axis_value:  " + y_axis_value + Environment.NewLine +
                    "    z_axis_value:  " + z_axis_value + Environment.NewLine +
                    "    vector_value:  " + vector_value + Environment.NewLine +
                    "    status:        " + status + Environment.NewLine +
                    "    Timestamp:     " + Timestamp);
            }
        }

        /// <summary>
        /// Has the four limits and the rate of CommonThresholdSettings plus one-hour and 24-hour
        /// swing limits. It derives from TypeCollectionBase directly, so it keeps its own copies of
        /// those fields and its own PrintData, and a change to CommonThresholdSettings does not
        /// reach it.
        /// </summary>
        public class TempSensorSettings : TypeCollectionBase
        {
            //
            // type values
            //
            public float low_warning = TypeCollectionBase.DefaultFloat;
            public float hi_warning = TypeCollectionBase.DefaultFloat;
            public float low_critical = TypeCollectionBase.DefaultFloat;
            public float hi_critical = TypeCollectionBase.DefaultFloat;
            public float one_hr_swing = TypeCollectionBase.DefaultFloat;
            public float twenty_four_hr_swing = TypeCollectionBase.DefaultFloat;
            public int update_rate = DefaultInt;
            //
            // constructor
            //
            public TempSensorSettings()
            {
                TypeCollection = TypeCollectionEnum.TempSensorSettings;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                // Uses the same labels as CommonThresholdSettings and adds the two swing lines
                // before the rate line.
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                  "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    low_warning:   " + low_warning + Environment.NewLine +
                    "    high_warning:  " + hi_warning + Environment.NewLine +
                    "    low_critical:  " + low_critical + Environment.NewLine +
                    "    high_critical: " + hi_critical + Environment.NewLine +
                    "    one_hr_swing:  " + one_hr_swing + Environment.NewLine +
                    "    twenty_four_hr_swing:  " + twenty_four_hr_swing + Environment.NewLine +
                    "    update_rate_seconds:   " + update_rate);
            }
        }

        /// <summary>
        /// Differs from CommonThresholdSettings only in its tag; the fields and the printed layout
        /// are inherited unchanged.
        /// </summary>
        public class HumiditySensorSettings : CommonThresholdSettings
        {
            //
            // constructor
            //
            public HumiditySensorSettings()
            {
                // Runs after the base constructor, so this assignment is the tag the object keeps.
                TypeCollection = TypeCollectionEnum.HumiditySensorSettings;
            }
        }
       
        /// <summary>
        /// Has a single critical level and a single warning level plus a rate, with no low/high
        /// split unlike the other sensor settings classes.
        /// </summary>
        public class AccelSensorSettings : TypeCollectionBase
        {
            //
            // type values
            //
            public float critical = TypeCollectionBase.DefaultFloat;
            public float warning = TypeCollectionBase.DefaultFloat;
            public int update_rate = DefaultInt;
            //
            // constructor
            //
            public AccelSensorSettings()
            {
                TypeCollection = TypeCollectionEnum.AccelSensorSettings;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                  "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    critical:      " + critical + Environment.NewLine +
                    "    warning:       " + warning + Environment.NewLine +
                    "    update_rate_seconds:   " + update_rate);
            }
        }

        /// <summary>
        /// Same shape as TData, for a pressure value in psi.
        /// </summary>
        public class PData : TypeCollectionBase
        {
            //
            // type values
            //
            public double pressure_value_psi = TypeCollectionBase.DefaultDouble;
            public string Timestamp = TypeCollectionBase.DefaultTimestamp;
            public int status = TypeCollectionBase.DefaultInt;
            //
            // constructor
            //
            public PData()
            {
                TypeCollection = TypeCollectionEnum.PData;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                    "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    pressure_value_psi: " + pressure_value_psi + Environment.NewLine +
                    "    Timestamp:     " + Timestamp + Environment.NewLine +
                    "    status:        " + status);
            }
        }
        /// <summary>
        /// Same shape as TData, for a luminance value in lumens.
        /// </summary>
        public class LData : TypeCollectionBase
        {
            //
            // type values
            //
            public double luminance_value_lumens = TypeCollectionBase.DefaultDouble;
            public string Timestamp = TypeCollectionBase.DefaultTimestamp;
            public int status = TypeCollectionBase.DefaultInt;
            //
            // constructor
            //
            public LData()
            {
                TypeCollection = TypeCollectionEnum.LData;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                     "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    luminance_value_lumens: " + luminance_value_lumens + Environment.NewLine +
                    "    Timestamp:     " + Timestamp + Environment.NewLine +
                    "    status:        " + status);
            }
        }
        /// <summary>
        /// Pairs an int status value with a message string and a timestamp. The int starts at -1
        /// and the message at DefaultString.
        /// </summary>
        public class UData : TypeCollectionBase
        {
            //
            // type values
            //
            public int system_status_value = TypeCollectionBase.DefaultInt;
            public string status_message = TypeCollectionBase.DefaultString;
            public string Timestamp = TypeCollectionBase.DefaultTimestamp;
            //
            // constructor
            //
            public UData()
            {
                TypeCollection = TypeCollectionEnum.UData;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                       "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    system_status_value:   " + system_status_value + Environment.NewLine +
                    "    status_message:        " + status_message + Environment.NewLine +
                    "    Timestamp:             " + Timestamp);
            }
        }

        /// <summary>
        /// Machine-wide settings: six ints starting at -1, three machine description strings, and
        /// four sensor-installed flags.
        /// </summary>
        public class SystemSettings : TypeCollectionBase
        {
            //
            // type values
            //
            public int clear_timeout_accel_1_seconds = TypeCollectionBase.DefaultInt;
            public int range_finder_range_cm = TypeCollectionBase.DefaultInt;
            public int range_finder_timeout_seconds = TypeCollectionBase.DefaultInt;
            public int serial_port_number = TypeCollectionBase.DefaultInt;
            public int database_mgmt_compress_days = TypeCollectionBase.DefaultInt;
            public int database_mgmt_delete_days = TypeCollectionBase.DefaultInt;
            public string machine_serial = TypeCollectionBase.DefaultString;
            public string machine_location = TypeCollectionBase.DefaultString;
            public string machine_type = TypeCollectionBase.DefaultString;
            /// <summary>
            /// The installed flags start false, so a default instance reports none of the four
            /// optional sensors as present.
            /// </summary>
            public Boolean air_pressure_sensor_installed = TypeCollectionBase.DefaultBool;
            public Boolean luminance_sensor_installed = TypeCollectionBase.DefaultBool;
            public Boolean crash_sensor_installed = TypeCollectionBase.DefaultBool;
            public Boolean proximity_sensor_installed = TypeCollectionBase.DefaultBool;
            //
            // constructor
            //
            public SystemSettings()
            {
                TypeCollection = TypeCollectionEnum.SystemSettings;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                // All thirteen fields print in declaration order, and none of them is masked.
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                   "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    clear_timeout_accel_1_seconds: " + clear_timeout_accel_1_seconds + Environment.NewLine +
                    "    range_finder_range_cm:         " + range_finder_range_cm + Environment.NewLine +
                    "    range_finder_timeout_seconds:  " + range_finder_timeout_seconds + Environment.NewLine +
                    "    serial_port_number:            " + serial_port_number + Environment.NewLine +
                    "    database_mgmt_compress_days:   " + database_mgmt_compress_days + Environment.NewLine +
                    "    database_mgmt_delete_days:     " + database_mgmt_delete_days + Environment.NewLine +
                    "    machine_serial:                " + machine_serial + Environment.NewLine +
                    "    machine_location:              " + machine_location + Environment.NewLine +
                    "    machine_type:                  " + machine_type + Environment.NewLine +
                    "    air_pressure_sensor_installed: " + air_pressure_sensor_installed + Environment.NewLine +
                    "    luminance_sensor_installed:    " + luminance_sensor_installed + Environment.NewLine +
                    "    crash_sensor_installed:        " + crash_sensor_installed + Environment.NewLine +
                    "    proximity_sensor_installed:    " + proximity_sensor_installed);
            }
        }

        /// <summary>
        /// As with HumiditySensorSettings, only the tag differs from CommonThresholdSettings.
        /// </summary>
        public class PressureSensorSettings : CommonThresholdSettings
        {
            //
            // constructor
            //
            public PressureSensorSettings()
            {
                TypeCollection = TypeCollectionEnum.PressureSensorSettings;
            }
        }
        /// <summary>
        /// As with HumiditySensorSettings, only the tag differs from CommonThresholdSettings.
        /// </summary>
        public class LightSensorSettings : CommonThresholdSettings
        {
            //
            // constructor
            //
            public LightSensorSettings()
            {
                TypeCollection = TypeCollectionEnum.LightSensorSettings;
            }
        }
        /// <summary>
        /// Holds UI switches, logging paths, notification mail settings and two secret strings in
        /// one payload. application_log_zones and language are plain strings that are not parsed
        /// here.
        /// </summary>
        public class AdvancedSettings : TypeCollectionBase
        {
            //
            // type values
            //
            public Boolean enable_miniview_popup = TypeCollectionBase.DefaultBool;
            public Boolean enable_pcdmis_automation = TypeCollectionBase.DefaultBool;
            public Boolean enable_splash_screen = TypeCollectionBase.DefaultBool;
            public Boolean enable_debug_logging = TypeCollectionBase.DefaultBool;
            public string log_file_directory = TypeCollectionBase.DefaultString;
            public string application_log_zones = TypeCollectionBase.DefaultString;
            public string firmware_version = TypeCollectionBase.DefaultString;
            public string notification_smtp_server = TypeCollectionBase.DefaultString;
            public int notification_smtp_server_port = TypeCollectionBase.DefaultInt;
            public string notification_email_address = TypeCollectionBase.DefaultString;
            public string notification_email_password = TypeCollectionBase.DefaultString;
            public string language = TypeCollectionBase.DefaultString;
            public string password = TypeCollectionBase.DefaultString;
            public Boolean notifications_enabled = TypeCollectionBase.DefaultBool;
            //
            // constructor
            //
            public AdvancedSettings()
            {
                TypeCollection = TypeCollectionEnum.AdvancedSettings;
            }

            /// <summary>
            /// Passes notification_email_password and password through MaskSecret, so each appears
            /// as ******** whenever it holds a value. The SMTP server, port, address, log directory
            /// and the other fields are written as stored.
            /// </summary>
            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                   "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    enable_miniview_popup:         " + enable_miniview_popup + Environment.NewLine +
                    "    enable_pcdmis_automation:      " + enable_pcdmis_automation + Environment.NewLine +
                    "    enable_splash_screen:          " + enable_splash_screen + Environment.NewLine +
                    "    enable_debug_logging:          " + enable_debug_logging + Environment.NewLine +
                    "    log_file_directory:            " + log_file_directory + Environment.NewLine +
                    "    application_log_zones:         " + application_log_zones + Environment.NewLine +
                    "    firmware_version:              " + firmware_version + Environment.NewLine +
                    "    notification_smtp_server:      " + notification_smtp_server + Environment.NewLine +
                    "    notification_smtp_server_port: " + notification_smtp_server_port + Environment.NewLine +
                    "    notification_email_address:    " + notification_email_address + Environment.NewLine +
                    "    notification_email_password:   " + MaskSecret(notification_email_password) + Environment.NewLine +
                    "    language:                      " + language + Environment.NewLine +
                    "    password:                      " + MaskSecret(password) + Environment.NewLine +
                    "    notifications_enabled:         " + notifications_enabled);
            }
        }

        /// <summary>
        /// One alert subscriber: name, phone, carrier and email strings, and eight Boolean alert
        /// flags. It also holds an SMSProvider string and, for each of two SMS providers, an auth
        /// ID, an auth token and a phone number.
        /// </summary>
        public class AlertsSubscribers : TypeCollectionBase
        {
            //
            // type values
            //
            public string firstName = TypeCollectionBase.DefaultString;
            public string lastName = TypeCollectionBase.DefaultString;
            public string phoneNumber = TypeCollectionBase.DefaultString;
            public string carrier = TypeCollectionBase.DefaultString;
            public string email = TypeCollectionBase.DefaultString;
            public Boolean crashAlerts = TypeCollectionBase.DefaultBool;
            public Boolean vibrationAlerts = TypeCollectionBase.DefaultBool;
            public Boolean tempAlerts = TypeCollectionBase.DefaultBool;
            public Boolean humidityAlerts = TypeCollectionBase.DefaultBool;
            public Boolean airPressureAlerts = TypeCollectionBase.DefaultBool;
            public Boolean luminanceAlerts = TypeCollectionBase.DefaultBool;
            public Boolean ignoreWarningEvents = TypeCollectionBase.DefaultBool;
            public Boolean machineEvents = TypeCollectionBase.DefaultBool;
            public string SMSProvider = TypeCollectionBase.DefaultString;
            public string SMSAuthIdNexmo = TypeCollectionBase.DefaultString;
            public string SMSAuthTokenNexmo = TypeCollectionBase.DefaultString;
            public string SMSPhoneNumberNexmo = TypeCollectionBase.DefaultString;
            public string SMSAuthIdTwilio = TypeCollectionBase.DefaultString;
            public string SMSAuthTokenTwilio = TypeCollectionBase.DefaultString;
            public string SMSPhoneNumberTwilio = TypeCollectionBase.DefaultString;
            //
            // constructor
            //
            public AlertsSubscribers()
            {
                TypeCollection = TypeCollectionEnum.AlertsSubscribers;
            }

            /// <summary>
            /// Only the two auth-token fields go through MaskSecret. The auth IDs, phone numbers,
            /// email and names print as stored.
            /// </summary>
            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                     "TypeCollection:             " + TypeCollection.ToString() + Environment.NewLine +
                    "    firstName:             " + firstName + Environment.NewLine +
                    "    lastName:              " + lastName + Environment.NewLine +
                    "    phoneNumber:           " + phoneNumber + Environment.NewLine +
                    "    carrier:               " + carrier + Environment.NewLine +
                    "    email:                 " + email + Environment.NewLine +
                    "    crashAlerts:           " + crashAlerts + Environment.NewLine +
                    "    vibrationAlerts:       " + vibrationAlerts + Environment.NewLine +
                    "    tempAlerts:            " + tempAlerts + Environment.NewLine +
                    "    humidityAlerts:        " + humidityAlerts + Environment.NewLine +
                    "    airPressureAlerts:     " + airPressureAlerts + Environment.NewLine +
                    "    luminanceAlerts:       " + luminanceAlerts + Environment.NewLine +
                    "    ignoreWarningEvents:   " + ignoreWarningEvents + Environment.NewLine +
                    "    machineEvents:         " + machineEvents + Environment.NewLine +
                    "    SMSProvider:           " + SMSProvider + Environment.NewLine +
                    "    SMSAuthIdNexmo:        " + SMSAuthIdNexmo + Environment.NewLine +
                    "    SMSAuthTokenNexmo:     " + MaskSecret(SMSAuthTokenNexmo) + Environment.NewLine +
                    "    SMSPhoneNumberNexmo:   " + SMSPhoneNumberNexmo + Environment.NewLine +
                    "    SMSAuthIdTwilio:       " + SMSAuthIdTwilio + Environment.NewLine +
                    "    SMSAuthTokenTwilio:    " + MaskSecret(SMSAuthTokenTwilio) + Environment.NewLine +
                    "    SMSPhoneNumberTwilio:  " + SMSPhoneNumberTwilio);
            }
        }
        /// <summary>
        /// A carrier entry with a carrier name, an email string, an expected phone-number length
        /// starting at -1, and a format string. No code in these classes checks a number against
        /// the length or the format.
        /// </summary>
        public class AlertsProviders : TypeCollectionBase
        {
            //
            // type values
            //
            public string carrier = TypeCollectionBase.DefaultString;
            public string email = TypeCollectionBase.DefaultString;
            public int phoneNumberLength = TypeCollectionBase.DefaultInt;
            public string phoneNumberFormat = TypeCollectionBase.DefaultString;
            //
            // constructor
            //
            public AlertsProviders()
            {
                TypeCollection = TypeCollectionEnum.AlertsProviders;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                    "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    carrier:       " + carrier + Environment.NewLine +
                    "    email:         " + email + Environment.NewLine +
                    "    phoneNumberLength: " + phoneNumberLength + Environment.NewLine +
                    "    phoneNumberFormat: " + phoneNumberFormat);
            }
        }

        /// <summary>
        /// Carries a single flag with no timestamp, unlike GenericBool, which pairs its value with
        /// a Timestamp.
        /// </summary>
        public class GenericBoolFlag : TypeCollectionBase
        {
            //
            // type values
            //
            public Boolean flag_value = TypeCollectionBase.DefaultBool;
            //
            // constructor
            //
            public GenericBoolFlag()
            {
                TypeCollection = TypeCollectionEnum.GenericBoolFlag;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                    "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    flag_value:    " + flag_value);
            }
        }

        /// <summary>
        /// GenericBool, GenericString, GenericInt32 and GenericFloat share a Timestamp-plus-Value
        /// shape. Their Timestamp starts at DefaultString, not DefaultTimestamp, so an unset
        /// timestamp prints as the NUL character instead of a placeholder date.
        /// </summary>
        public class GenericBool : TypeCollectionBase
        {
            //
            // type values
            //
            public string Timestamp = TypeCollectionBase.DefaultString;
            public Boolean Value = TypeCollectionBase.DefaultBool;
            //
            // constructor
            //
            public GenericBool()
            {
                TypeCollection = TypeCollectionEnum.GenericBool;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                       "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    Timestamp:     " + Timestamp + Environment.NewLine +
                    "    Value:         " + Value);
            }
        }



        /// <summary>
        /// String form of the Timestamp-plus-Value shape; Value also starts as DefaultString.
        /// </summary>
        public class GenericString : TypeCollectionBase
        {
            //
            // type values
            //
            public string Timestamp = TypeCollectionBase.DefaultString;
            public string Value = TypeCollectionBase.DefaultString;
           
            //
            // constructor
            //
            public GenericString()
            {
                TypeCollection = TypeCollectionEnum.GenericString;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)

            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                    "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    Timestamp:     " + Timestamp + Environment.NewLine +
                    "    Value:         " + Value);
            }
        }
        /// <summary>
        /// Int form of the Timestamp-plus-Value shape; Value starts at -1.
        /// </summary>
        public class GenericInt32 : TypeCollectionBase
        {
            //
            // type values
            //
            public string Timestamp = TypeCollectionBase.DefaultString;
            public int Value = TypeCollectionBase.DefaultInt;
            //
            // constructor
            //
            public GenericInt32()
            {
                TypeCollection = TypeCollectionEnum.GenericInt32;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                        "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    Timestamp:     " + Timestamp + Environment.NewLine +
                    "    Value:         " + Value);
            }
        }

        /// <summary>
        /// Float form of the Timestamp-plus-Value shape; Value starts at 0, the same as a real
        /// zero.
        /// </summary>
        public class GenericFloat : TypeCollectionBase
        {
            //
            // type values
            //
            public string Timestamp = TypeCollectionBase.DefaultString;
            public float Value = TypeCollectionBase.DefaultFloat;
            //
            // constructor
            //
            public GenericFloat()
            {
                TypeCollection = TypeCollectionEnum.GenericFloat;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                      "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    Timestamp:     " + Timestamp + Environment.NewLine +
                    "    Value:         " + Value);
            }
        }

        /// <summary>
        /// Reply status made of a Boolean outcome, an int error ID starting at -1 and a message
        /// string. Nothing here ties status to ErrorID, so each field is set and read on its own.
        /// </summary>
        public class GenericRequestStatus : TypeCollectionBase
        {
            //
            // type values
            //
            public Boolean status = TypeCollectionBase.DefaultBool;
            public int ErrorID = TypeCollectionBase.DefaultInt;
            public string ErrorMessage = TypeCollectionBase.DefaultString;
            //
            // constructor
            //
            public GenericRequestStatus()
            {
                TypeCollection = TypeCollectionEnum.GenericRequestStatus;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                        "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    status:        " + status + Environment.NewLine +
                    "    ErrorID:       " + ErrorID + Environment.NewLine +
                    "    ErrorMessage:  " + ErrorMessage);
            }
        }

        /// <summary>
        /// Carries one Boolean request flag that starts false.
        /// </summary>
        public class ZeroSensors : TypeCollectionBase
        {
            //
            // type values
            //
            public Boolean zero_sensors_flag = TypeCollectionBase.DefaultBool;
            //
            // constructor
            //
            public ZeroSensors()
            {
                TypeCollection = TypeCollectionEnum.ZeroSensors;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                    "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    zero_sensors_flag: " + zero_sensors_flag);
            }
        }

        /// <summary>
        /// Carries one Boolean request flag that starts false, printed with its own label.
        /// </summary>
        public class RebootHub : TypeCollectionBase
        {
            //
            // type values
            //
            public Boolean reboot_hub_flag = TypeCollectionBase.DefaultBool;
            //
            // constructor
            //
            public RebootHub()
            {
                TypeCollection = TypeCollectionEnum.RebootHub;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                     "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    reboot_hub_flag: " + reboot_hub_flag);
            }
        }
        /// <summary>
        /// Five per-kind sensor counts, all starting at -1, so a default instance reports -1
        /// sensors of each kind rather than zero.
        /// </summary>
        public class SensorConfiguration : TypeCollectionBase
        {
            //
            // type values
            //
            public int humidity_sensor_count = TypeCollectionBase.DefaultInt;
            public int temp_sensor_count = TypeCollectionBase.DefaultInt;
            public int accel_sensor_count = TypeCollectionBase.DefaultInt;
            public int pressure_sensor_count = TypeCollectionBase.DefaultInt;
            public int als_sensor_count = TypeCollectionBase.DefaultInt;
            //
            // constructor
            //
            public SensorConfiguration()
            {
                TypeCollection = TypeCollectionEnum.SensorConfiguration;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                    "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    humidity_sensor_count: " + humidity_sensor_count + Environment.NewLine +
                    "    temp_sensor_count:     " + temp_sensor_count + Environment.NewLine +
                    "    accel_sensor_count:    " + accel_sensor_count + Environment.NewLine +
                    "    pressure_sensor_count: " + pressure_sensor_count + Environment.NewLine +
                    "    als_sensor_count:      " + als_sensor_count);
            }
        }

        /// <summary>
        /// Query for stored readings: sensor ID and type as ints, start and end times as unparsed
        /// strings, a density int and a machine ID string. The ints start at -1 and the strings at
        /// DefaultString.
        /// </summary>
        public class GetHistoryDataRequestParams : TypeCollectionBase
        {
            //
            // type values
            //
            public int sensor_id = TypeCollectionBase.DefaultInt;
            public int sensor_type = TypeCollectionBase.DefaultInt;
            public string start_time = TypeCollectionBase.DefaultString;
            public string end_time = TypeCollectionBase.DefaultString;
            public int density = TypeCollectionBase.DefaultInt;
            public string machine_id = TypeCollectionBase.DefaultString;
            //
            // constructor
            //
            public GetHistoryDataRequestParams()
            {
                TypeCollection = TypeCollectionEnum.GetHistoryDataRequestParams;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                     "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    sensor_id:     " + sensor_id + Environment.NewLine +
                    "    sensor_type:   " + sensor_type + Environment.NewLine +
                    "    start_time:    " + start_time + Environment.NewLine +
                    "    end_time:      " + end_time + Environment.NewLine +
                    "    density:       " + density + Environment.NewLine +
                    "    machine_id:    " + machine_id);
            }
        }

        /// <summary>
        /// Result of a history query: samples read, an error code and a message. Both ints start at
        /// -1, so an untouched result reports -1 samples and error code -1.
        /// </summary>
        public class GetHistoryDataRequestResults : TypeCollectionBase
        {
            //
            // type values
            //
            public int samples_read = TypeCollectionBase.DefaultInt;
            public int error_code = TypeCollectionBase.DefaultInt;
            public string error_message = TypeCollectionBase.DefaultString;
            //
            // constructor
            //
            public GetHistoryDataRequestResults()
            {
                TypeCollection = TypeCollectionEnum.GetHistoryDataRequestResults;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                    "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    samples_read:  " + samples_read + Environment.NewLine +
                    "    error_code:    " + error_code + Environment.NewLine +
                    "    error_message: " + error_message);
            }
        }
        /// <summary>
        /// A single reading made of a float value, an int status and a timestamp field named
        /// time_stamp rather than Timestamp, which starts as DefaultTimestamp.
        /// </summary>
        public class StandardSensorData : TypeCollectionBase
        {
            //
            // type values
            //
            public float value = TypeCollectionBase.DefaultFloat;
            public int status = TypeCollectionBase.DefaultInt;
            public string time_stamp = TypeCollectionBase.DefaultTimestamp;
            //
            // constructor
            //
            public StandardSensorData()
            {
                TypeCollection = TypeCollectionEnum.StandardSensorData;
            }

            public override void PrintData(CS_Tools.Log.MessageType logType, int zone)
            {
                CS_Tools.Log.Zone(zone).LogMessageType(logType,
                    "TypeCollection:     " + TypeCollection.ToString() + Environment.NewLine +
                    "    value:         " + value + Environment.NewLine +
                    "    status:        " + status + Environment.NewLine +
                    "    time_stamp:    " + time_stamp);
            }
        }
    }
}
