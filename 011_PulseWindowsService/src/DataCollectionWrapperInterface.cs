/*
 * Links a sensor hub on a COM port, a data collection library reached through
 * CollectionLibraryInterface, the JSON and XML settings stores and alert notifications, all
 * through static state. Initialize starts the MQTT broker service if needed, connects the library
 * and the hub, pushes settings to the hub and to the edge-client streams, then starts
 * ReadDataThread. That thread sleeps 100 ms per pass, drains the queue that QueueCommand fills
 * under commandQueueMutex, answers flag-based settings, history and alert requests, and queues
 * events only when a sensor status changes. Initialize must run first, since the queue and the
 * edge-client id are set up there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;

namespace PulseWindowsService
{
    /// <summary>
    /// Holds only static members and has a private constructor, so callers use it as a module:
    /// Initialize once, then the public properties and QueueCommand, then Dispose. Every method
    /// that writes to the library's edge-client streams passes m_edgeclient_id, which stays empty
    /// until Initialize fetches it.
    /// </summary>
    public class DataCollectionWrapperInterface
    {
        /// <summary>
        /// Key names passed together with a SensorType name to Tools.GetSensorValue and
        /// Tools.SetSensorValue; each sensor's four thresholds and four generic parameters are
        /// stored under these keys in the JSON settings.
        /// </summary>
        private const string _warningLowKey = "WarningLow";
        private const string _warningHighKey = "WarningHigh";
        private const string _criticalLowKey = "CriticalLow";
        private const string _criticalHighKey = "CriticalHigh";
        /// <summary>
        /// The Param keys mean different things per sensor. For TEMPERATURE they are the 1-hour
        /// swing, the 24-hour swing and the update rate in seconds; for HUMIDITY, AIRPRESSURE and
        /// LUMINANCE Param0 is the update rate; for PROXIMITY Param0 is the range and Param1 the
        /// timeout in seconds, as updateSensorSettings reads them.
        /// </summary>
        private const string _param0Key = "Param0";
        private const string _param1Key = "Param1";
        private const string _param2Key = "Param2";
        private const string _param3Key = "Param3";

        /// <summary>
        /// Number of three-second ticks ReadDataThread counts before rewriting the sensor settings
        /// to the streams. Because the check is a post-increment compared with &gt;=, the counter
        /// goes 0, 1, 2, 3, 4, 5 and the refresh fires on every sixth tick, about every 18 seconds.
        /// </summary>
        private const int REFRESH_SETTINGS_STREAMS_COUNTER = 5;

        /// <summary>
        /// Milliseconds ReadDataThread sleeps at the end of each pass; it is also the divisor for
        /// the reconnect countdown.
        /// </summary>
        private static int SLEEP_TIME_READ_DATA_THREAD = 100;
        /// <summary>
        /// Divided by SLEEP_TIME_READ_DATA_THREAD to get the reconnect countdown: 3000 / 100 = 30.
        /// With the post-decrement test in ReadDataThread, an attached but disconnected hub is
        /// retried on every 31st pass, a little over three seconds of sleep plus the work each pass
        /// does.
        /// </summary>
        private static int RECONNECT_COUNTER_DIVIDEND = 3000;

        #region Public Enums
        /// <summary>
        /// Kinds of work QueueCommand can put on m_CommandQueue; ProcessCommandQueue handles the
        /// first three and drops a LAST_ENTRY item without doing anything.
        /// </summary>
        public enum COMMAND_TYPE
        {
            PROTOCOL_COMMAND,
            EVENT_SAVE_COMMAND,
            LIBRARY_DISCONNECT_COMMAND,
            LAST_ENTRY
        };

        public enum StatusEnum
        {
            Idle = 0,       //Not running and not disconnected
            Running,        //Machine is running..moving or stuttering
            Warning,        //Sensor reading exceeds warning threshold
            Critical,
            LostConnection,
            I2CError,
            I2CLockup
        };

        /// <summary>
        /// Firmware commands a PROTOCOL_COMMAND item can carry. ProcessCommandQueue turns only
        /// RESET_CMD, TARE_CMD and CLR_CMD into text; NO_CMD, SHUTDOWN_CMD and KILL_CMD leave the
        /// control string empty, so nothing is sent for them.
        /// </summary>
        public enum PROTOCOL_COMMAND_ID
        {
            NO_CMD = 0,
            RESET_CMD,
            TARE_CMD,
            SHUTDOWN_CMD,
            KILL_CMD,
            CLR_CMD,
            LAST_ENTRY
        };

        public enum EnumAccelerometerType
        {
            ACCEL_ZRAM,
            ACCEL_BASE
        }

        /// <summary>
        /// Event identifiers saved with each event. ProcessCommandQueue casts them to int for
        /// SaveEventWrapper and the pulse events forwarded from the second client arrive as ints
        /// cast back to this type, so the numbers, not the names, are what both sides share.
        /// Members after HubConnected = 32 take implicit values, SettingsChangedAirPressure 33
        /// through I2CLockupError 47, so inserting a member anywhere in that run renumbers every
        /// later one.
        /// </summary>
        public enum Event_ID
        {
            NoEvent = 0,                    //Use for user configuration changes

            SettingsChangedZRam = 1,
            SettingsChangedBase,
            SettingsChangedTemp,
            SettingsChangedHumidity,
            PartProgramOpened,
            PartProgramClosed,
            PartProgramStarted,
            PartProgramStopped,

            /// <summary>
            /// The Last* members mark the end of each numbered group at fixed values, while the
            /// members inside a group count up implicitly from the group's explicit first value; a
            /// group therefore has room for new members only until their implicit numbers would
            /// reach its Last* value.
            /// </summary>
            LastStatusEvent = 9,

            SensorZRamWarning = 10,
            SensorBaseWarning,
            SensorTempHighWarning,
            SensorTempLowWarning,
            SensorHumidityWarning,

            LastWarningEvent = 15,

            //PCDMIS-only
            I2CError = 16,             //Only from PCDMIS Automation
            PCDMISControllerError,


            //Sensor Thresholds
            SensorHumidityCritical = 18,
            SensorTempSwing1HrCritical,
            SensorTempSwing24HrCritical,
            SensorTempHighCritical,
            SensorTempLowCritical,
            SensorBaseCritical,
            SensorZRamCritical,

            LastCriticalEvent = 25,

            /// <summary>
            /// Disconnect events run from 26 to 30; HubDisconnected is queued by
            /// HUBControllerUSBDetached and the sensor disconnects by queueEvent.
            /// </summary>
            HubDisconnected = 26,
            ZRamDisconnected,
            BaseDisconnected,
            TempDisconnected,
            HumidityDisconnected,

            LastDisconnectedEvent = 31,

            HubConnected = 32,

            SettingsChangedAirPressure,
            SensorAirPressureHighWarning,
            SensorAirPressureHighCritical,
            SensorAirPressureLowWarning,
            SensorAirPressureLowCritical,  
            AirPressureDisconnected,

            SettingsChangedLuminance,
            SensorLuminanceHighWarning,
            SensorLuminanceHighCritical,
            SensorLuminanceLowWarning,
            SensorLuminanceLowCritical,
            LuminanceDisconnected,

            SettingsChangedMachineType,
            SettingsChangedMachineSerial,

            I2CLockupError,             //where we just stop communicating with the I2C bus - not PCDMIS

            LastEventID = 512
        };

        public enum Data_Mode
        {
            LIVE_DATA_MODE = 0,
            HISTORY_DATA_MODE,
            NO_DATA_MODE
        }

        /// <summary>
        /// Sensor kinds used as JSON section names: every loop passes s.ToString(), so the member
        /// names themselves are the lookup keys, and renaming one changes which JSON entries are
        /// read and written. The loops step with s++ from ACCEL_RAM to LAST_TYPE, which requires
        /// the values to stay contiguous from 0 to 11.
        /// </summary>
        private enum SensorType
        {
            ACCEL_RAM = 0,
            ACCEL_BASE = 1,
            SLIDER = 2,
            ERROR = 3,
            STATUS = 4,
            ILLUMINATION = 5,
            HUMIDITY = 6,
            PROXIMITY = 7,
            TEMPERATURE = 8,
            AIRPRESSURE = 9,
            LUMINANCE = 10,
            LAST_TYPE = 11
        };

        /// <summary>
        /// Bit flags in a HEX_SYSTEM_STATUS_CS reading; getErrorCodeFromSensorStatus tests
        /// I2C_LOCKUP before I2C_CRITICAL, so a reading carrying both is reported as a lockup.
        /// </summary>
        public enum ErrorEnumSystemStatus
        {
            SYSTEM_STATUS_RUNNING = (1 << 2),     //4
            SYSTEM_STATUS_I2C_WARNING = (1 << 4),     //16
            SYSTEM_STATUS_I2C_CRITICAL = (1 << 5),     //32
            SYSTEM_STATUS_I2C_LOCKUP = (1 << 6),     //64  
            SYSTEM_STATUS_KILL_EXIT = (1 << 7),     //128
            SYSTEM_STATUS_SHUTDOWN_EXIT = (1 << 8)      //256
        };

        /// <summary>
        /// Bits common to every sensor reading. Together they make 1 + 2 + 8 = 11, the mask
        /// getErrorCodeFromSensorStatus tests first: a status with none of these three bits set
        /// maps to NO_ERROR, whatever other bits it carries.
        /// </summary>
        public enum ErrorEnumCommonSensor
        {
            SENSOR_WARNING = (1 << 0),
            SENSOR_CRITICAL = (1 << 1),
            SENSOR_DISCONNECTED = (1 << 3)
        };

        /// <summary>
        /// Direction bits for humidity, air pressure and luminance readings, read only when a
        /// SENSOR_WARNING or SENSOR_CRITICAL bit is also set; when the critical or warning bit is
        /// set but the matching HIGH bit is not, the reading is reported as LOW.
        /// </summary>
        public enum ErrorEnumCommonHighLowSensor
        {
            HIGH_WARNING = (1 << 4),
            LOW_WARNING = (1 << 5),
            HIGH_CRITICAL = (1 << 6),
            LOW_CRITICAL = (1 << 7)
        };

        /// <summary>
        /// Temperature bits reuse the positions of ErrorEnumCommonHighLowSensor and add the two
        /// swing bits. getErrorCodeFromSensorStatus checks them in the fixed order low critical,
        /// high critical, 1-hour swing, 24-hour swing, high warning, low warning, and the first set
        /// bit decides the result.
        /// </summary>
        public enum ErrorEnumTempSensor
        {
            TEMP_HIGH_WARNING = (1 << 4),
            TEMP_LOW_WARNING = (1 << 5),
            TEMP_HIGH_CRITICAL = (1 << 6),
            TEMP_LOW_CRITICAL = (1 << 7),
            TEMP_SWING_60_CRITICAL = (1 << 8),
            TEMP_SWING_24_CRITICAL = (1 << 9),
        };

        /// <summary>
        /// Decoded per-sensor status, stored in the last-status arrays and turned into events by
        /// queueEvent. NO_ERROR must stay 0, because freshly created arrays hold 0 and a first
        /// reading of NO_ERROR then counts as unchanged. GENERIC_*, CONTROLLER_ERROR and
        /// LAST_ERROR_ENUM are never produced by getErrorCodeFromSensorStatus, and queueEvent
        /// queues nothing for them.
        /// </summary>
        public enum ErrorEnum
        {
            NO_ERROR = 0,

            ZRAM_WARNING,                                                                       //DC_ENGINE_SENSOR_ZRAM

            BASE_WARNING,

            TEMP_LOW_WARNING,

            TEMP_HIGH_WARNING,

            HUMIDITY_LOW_WARNING,

            HUMIDITY_HIGH_WARNING,                                                              //DC_ENGINE_SENSOR_HUMIDITY

            AIRPRESSURE_HIGH_WARNING,

            AIRPRESSURE_LOW_WARNING,

            LUMINANCE_HIGH_WARNING,

            LUMINANCE_LOW_WARNING,

            GENERIC_WARNING,

            TEMP_SWING_1_HR_CRITICAL,


            ZRAM_CRITICAL,

            BASE_CRITICAL,

            TEMP_LOW_CRITICAL,

            TEMP_HIGH_CRITICAL,

            TEMP_SWING_24_HR_CRITICAL,

            HUMIDITY_LOW_CRITICAL,

            HUMIDITY_HIGH_CRITICAL,

            AIRPRESSURE_HIGH_CRITICAL,

            AIRPRESSURE_LOW_CRITICAL,

            LUMINANCE_HIGH_CRITICAL,

            LUMINANCE_LOW_CRITICAL,

            CONTROLLER_ERROR,

            GENERIC_CRITICAL,


            ZRAM_DISCONNECTED,                                                          // DC_ENGINE_SENSOR_ZRAM

            BASE_DISCONNECTED,
            TEMP_DISCONNECTED,

            HUMIDITY_DISCONNECTED,                                                      //  DC_ENGINE_SENSOR_HUMIDITY

            AIRPRESSURE_DISCONNECTED,

            LUMINANCE_DISCONNECTED,

            GENERIC_DISCONNECTED,

            I2C_ERROR,

            I2C_LOCKUP_ERROR,

            LAST_ERROR_ENUM

        };

        #endregion

        #region Private Member Variables
        /// <summary>
        /// Countdown of disconnected passes before the next attemptReconnect; loaded from
        /// RECONNECT_COUNTER_DIVIDEND / SLEEP_TIME_READ_DATA_THREAD in Initialize and again after
        /// each attempt.
        /// </summary>
        private static uint m_reconnectCounter;
        /// <summary>
        /// True while the library holds an open COM connection. Initialize and attemptReconnect set
        /// it after a successful ConnectWrapper and a LIBRARY_DISCONNECT_COMMAND clears it;
        /// ProcessCommandQueue sends firmware commands and ReadDataThread polls sensors only while
        /// it is true.
        /// </summary>
        private static bool m_Connected = false;
        /// <summary>
        /// Whether a hub is considered plugged in: set by HUBControllerUSBAttached, and by
        /// Initialize when a hub COM port is found or a non-USB port connects; cleared by
        /// HUBControllerUSBDetached. attemptReconnect returns at once while it is false, and
        /// ReadDataThread does not even count down.
        /// </summary>
        private static bool m_HubAttached = false;

        private class history_data
        {
            public string machine_id = "";
            public uint sensor_id = 0;
            public DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type sensor_type = 0;
            public string start_time = "";
            public string end_time = "";
            public DataCollectionWrapper.Enum_DataManager_Wrapper_Density density = 0;
        };

        /// <summary>
        /// The polling thread created and started at the end of Initialize and stopped by Dispose.
        /// </summary>
        private static System.Threading.Thread ReadSensorDataThread = null;
        /// <summary>
        /// Single library wrapper created when the class is first used; every hub, database and
        /// edge-client stream call goes through it, from Initialize on the caller's thread, from
        /// ReadDataThread and from the alert completion callback.
        /// </summary>
        private static DataCollectionWrapper.DataManagerWrapper CollectionLibraryInterface = new DataCollectionWrapper.DataManagerWrapper(0);
        /// <summary>
        /// Loop condition of ReadDataThread; Dispose sets it to false.
        /// </summary>
        private static bool thread_running = true;
        /// <summary>
        /// Loads and saves the subscriber and provider XML lists; created in Initialize and used by
        /// handleAlertUpdate and handleAlertSave.
        /// </summary>
        private static AlertsInterface m_alerts_interface = null;

        //30-sep
        private static ErrorEnum[] m_temp_sensor_last_status = new ErrorEnum[4];
        /// <summary>
        /// With the temperature array above, these keep the last decoded ErrorEnum per sensor
        /// number, so handleSensorStatusChanges can queue an event only on a change. Each holds
        /// four entries, so sensor numbers 0 to 3 are valid indexes; ReadDataThread polls 0 for
        /// most types and 0 and 1 for the accelerometers.
        /// </summary>
        private static ErrorEnum[] m_humidity_sensor_last_status = new ErrorEnum[4];
        private static ErrorEnum[] m_light_sensor_last_status = new ErrorEnum[4];
        private static ErrorEnum[] m_pressure_sensor_last_status = new ErrorEnum[4];
        private static ErrorEnum[] m_accel_sensor_last_status = new ErrorEnum[4];
        /// <summary>
        /// Same change detection for the single system-status reading.
        /// </summary>
        private static ErrorEnum m_system_last_status = ErrorEnum.NO_ERROR;

        private static bool _is_history_log_retrieved = false;


        //Allocate buffer space for highest resolution, longest length storage possible
        private static int MAX_ARRAY_SIZE = 50000;                       //1/2 Hz * 2 days = 86,400/2 = 43,200 * 2 = 48,000 (round up to be safe)

        /// <summary>
        /// History buffers allocated by Initialize with MAX_ARRAY_SIZE rows and passed by ref to
        /// GetHistoryWrapper. Accelerometer rows hold four values, with the vector read at index 3,
        /// other sensors' rows hold one value, and m_timestampBuffer holds the time of each row.
        /// </summary>
        private static double[][] m_historyAccelDataBuffer;      //Fourth dim is vector calculation
        private static double[][] m_historyDataBuffer;
        private static string[] m_timestampBuffer;

        /// <summary>
        /// Guards m_CommandQueue between QueueCommand, which any thread may call, and
        /// ProcessCommandQueue on the polling thread. A Mutex belongs to the thread that acquired
        /// it, so WaitOne and ReleaseMutex must run on the same thread.
        /// </summary>
        private static readonly System.Threading.Mutex commandQueueMutex = new System.Threading.Mutex();
        /// <summary>
        /// One pending unit of work. Only the fields that match commandType carry meaning: eventId
        /// and eventDescription for event saves, protocolCommandID for firmware commands; the rest
        /// keep their struct defaults of null or zero.
        /// </summary>
        private struct commandQueueItem
        {
            public COMMAND_TYPE commandType;
            public Event_ID eventId;
            public string eventDescription;
            public string timeStamp;
            public PROTOCOL_COMMAND_ID protocolCommandID;
            public string param0;
            public string param1;
            public string param2;
            public string param3;
        }
        /// <summary>
        /// First-in first-out list of pending commands; null until Initialize creates it, and
        /// QueueCommand drops anything offered before then.
        /// </summary>
        private static List<commandQueueItem> m_CommandQueue;
        /// <summary>
        /// Machine id used for live, history and event log reads; it is taken from
        /// Tools.SerialNumberStr once, when the class is first used, so later changes to that
        /// setting, such as the one saveAllSettingsToJSON makes, do not reach it.
        /// </summary>
        private static string MachineID = Tools.SerialNumberStr;
        /// <summary>
        /// Backing field for historyReadCompleted; changed only through that property, which logs
        /// every set.
        /// </summary>
        private static bool _historyReadCompleted = false;

        /// <summary>
        /// Edge-client id obtained by ECGetClientIDWrapper in Initialize; it addresses every stream
        /// and flag this class reads or writes.
        /// </summary>
        private static string m_edgeclient_id = "";
        /// <summary>
        /// Id of a second client whose pulse events, part name, run status and serial number are
        /// forwarded to this service's streams; ECUpdateConnectionList refreshes it every three
        /// seconds, and the forwarding returns at once while it is null or empty.
        /// </summary>
        private static string m_pcdmis_client_id = "";
        /// <summary>
        /// Lists exposed to the GUI through alertsSubscriberList and alertsProvidersList. They are
        /// replaced wholesale whenever the XML is reloaded, so a reference obtained earlier through
        /// the property keeps the old list.
        /// </summary>
        private static List<AlertsEntryData> m_subscribers_list = new List<AlertsEntryData>();      //GUI List instance
        private static List<AlertsMobileProviders> m_providers_list = new List<AlertsMobileProviders>();
        /// <summary>
        /// Time of the last database cleanup; its default of DateTime.MinValue alone would make the
        /// first handleDatabaseCleanup call run at once.
        /// </summary>
        private static DateTime m_last_database_cleanup_time;
        /// <summary>
        /// Set by ReadDataThread on entry so the first pass cleans up regardless of elapsed time;
        /// handleDatabaseCleanup clears it.
        /// </summary>
        private static bool m_force_database_cleanup = false;

        #endregion

        #region Private Methods

        //31-oct.  refresh settings from Hub once per endless loop cycle for as long as the HUBConnectivityForm is open
        private static int refresh_settings_counter = 0;


        /// <summary>
        /// Completion callback attached to AlertsNotification.SendCompletedCallback in Initialize.
        /// It copies the outcome of the send, taken from AlertsNotification.sendResult plus the
        /// status argument, into a request result and writes it to the edge-client stream, then
        /// after a 50 ms pause raises AlertsSendTestNotificationComplete, so the result is written
        /// before the completion flag is raised.
        /// </summary>
        private static void AlertsNotification_OnAlertSendComplete(bool t_status)
        {
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Alert Send completed callback");

            DataCollectionWrapper.GenericRequestResult request_result = new DataCollectionWrapper.GenericRequestResult();

            //32-nov -- this is test message result
            request_result.error_id = (int)AlertsNotification.sendResult.error_id;
            request_result.error_message = AlertsNotification.sendResult.error_message;
            request_result.status = t_status;

            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Completed test message/text send Results: status={0}, Error ID={1}, message={2}", t_status, AlertsNotification.sendResult.error_id, AlertsNotification.sendResult.error_message);

            CollectionLibraryInterface.ECWriteRequestResult(m_edgeclient_id, DataCollectionWrapper.Enum_DataManager_Wrapper_EC_Request_Result_Type.CS_EC_SEND_TEST_NOTIFICATION_RESULT, request_result);
            System.Threading.Thread.Sleep(50);

            //Send result to GUI
            CollectionLibraryInterface.ECWriteFlag(m_edgeclient_id, DataCollectionWrapper.Enum_DataManager_Wrapper_EC_Flag_Type.AlertsSendTestNotificationComplete, true);
        }

        /// <summary>
        /// True while the library has an open COM connection; queueEvent consults it before
        /// queueing any sensor disconnect event.
        /// </summary>
        public static bool ConnectedToHub
        {
            get { return m_Connected; }
        }

        public static bool IsHistoryLogRetrieved
        {
            get { return _is_history_log_retrieved; }
        }

        /// <summary>
        /// Private, so the class cannot be instantiated; all of its state is static.
        /// </summary>
        private DataCollectionWrapperInterface()
        {

        }

        /// <summary>
        /// Clears thread_running so ReadDataThread's loop would end at its next check, then aborts
        /// the thread and disposes the library wrapper.
        /// </summary>
        public static void Dispose()
        {
            thread_running = false;

            if (ReadSensorDataThread != null) ReadSensorDataThread.Abort();

            CollectionLibraryInterface.Dispose();
        }


        /// <summary>
        /// Called when the hub appears on USB. It only sets the flag; the reconnect itself happens
        /// later on the polling thread, when the countdown in ReadDataThread reaches zero and
        /// attemptReconnect runs.
        /// </summary>
        public static void HUBControllerUSBAttached()
        {
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "HUB Controller Attached to USB port");
            m_HubAttached = true;
        }

        /// <summary>
        /// Called when the hub leaves USB. The HubDisconnected event is queued before the
        /// disconnect command and the queue is first-in first-out, so the event is saved before the
        /// connection is closed and m_Connected cleared. Clearing m_HubAttached first keeps
        /// ReadDataThread from counting down or reconnecting until the next attach.
        /// </summary>
        public static void HUBControllerUSBDetached()
        {
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "HUB Controller Detached from USB port");
            m_HubAttached = false;
            QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.HubDisconnected, "", "", "", "");

            QueueCommand(COMMAND_TYPE.LIBRARY_DISCONNECT_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.NoEvent, "", "", "", "");
        }

        /// <summary>
        /// Appends one command to m_CommandQueue under commandQueueMutex, stamped with local time.
        /// For event saves it also looks up a localized description by event id. Every queued item,
        /// whatever its type, is also handed to AlertsNotification.addNewEventToQueue, and nothing
        /// is queued or notified before Initialize has created the queue.
        /// </summary>
        public static void QueueCommand(COMMAND_TYPE type, PROTOCOL_COMMAND_ID commandID, Event_ID t_event_id, string param0, string param1, string param2, string param3)
        {
            commandQueueMutex.WaitOne();

            commandQueueItem commandQueueItem = new commandQueueItem();

            commandQueueItem.commandType = type;
            commandQueueItem.param0 = param0;
            commandQueueItem.param1 = param1;
            commandQueueItem.param2 = param2;
            commandQueueItem.param3 = param3;
            // The backslashes make '-', ':' and '.' literal, so the stamp does not depend on the
            // culture's date and time separators; the result splits into the seven parts
            // isValidTime expects.
            commandQueueItem.timeStamp = DateTime.Now.ToString("yyyy\\-MM\\-dd HH\\:mm\\:ss\\.fff");
            commandQueueItem.protocolCommandID = commandID;

            // The queue is created in Initialize; a call before that only takes and releases the
            // mutex.
            if (m_CommandQueue != null)
            {
                // Only event saves get an eventId; protocol and disconnect items keep the default
                // NoEvent and a null description.
                if (type == COMMAND_TYPE.EVENT_SAVE_COMMAND)
                {
                    commandQueueItem.eventId = t_event_id;

                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "QueueCommand EVENT_SAVE_COMMAND ID = {0}", t_event_id);

                    // Ids not listed below, such as SettingsChangedMachineType,
                    // SettingsChangedMachineSerial and any int with no member, leave
                    // eventDescription null. The four part-program events append param0 after a
                    // space, so the routine name passed in param0 follows the localized text.
                    switch (t_event_id)
                    {
                        case Event_ID.SensorZRamWarning:
                            commandQueueItem.eventDescription = Resources.LogZRamWarnStr;
                            break;
                        case Event_ID.SensorBaseWarning:
                            commandQueueItem.eventDescription = Resources.LogVibrationWarningStr;
                            break;

                        case Event_ID.SensorTempHighWarning:                                        //Temperature High Warning
                            commandQueueItem.eventDescription = Resources.LogTempHighWarningStr;
                            break;

                        case Event_ID.SensorTempLowWarning:                                         //Temperature Low Warning
                            commandQueueItem.eventDescription = Resources.LogTempLowWarningStr;
                            break;


                        case Event_ID.SensorTempHighCritical:
                            commandQueueItem.eventDescription = Resources.LogTempHighCriticalStr;
                            break;
                        case Event_ID.SensorTempLowCritical:
                            commandQueueItem.eventDescription = Resources.LogTempLowCriticalStr;
                            break;

                        case Event_ID.SensorZRamCritical:
                            commandQueueItem.eventDescription = Resources.LogZRamCrashStr;
                            break;

                        case Event_ID.SensorTempSwing1HrCritical:
                            commandQueueItem.eventDescription = Resources.LogTempSwing1HrCriticalStr;
                            break;

                        case Event_ID.SensorTempSwing24HrCritical:
                            commandQueueItem.eventDescription = Resources.LogTempSwing24HrCriticalStr;
                            break;

                        case Event_ID.SensorBaseCritical:
                            commandQueueItem.eventDescription = Resources.LogVibrationCriticalStr;
                            break;

                        case Event_ID.SensorHumidityWarning:
                            commandQueueItem.eventDescription = Resources.LogHumidityWarningStr;
                            break;

                        case Event_ID.SensorHumidityCritical:
                            commandQueueItem.eventDescription = Resources.LogHumidityCriticalStr;
                            break;

                        case Event_ID.SettingsChangedZRam:
                            commandQueueItem.eventDescription = Resources.LogZramSettingsChangedStr;
                            break;

                        case Event_ID.SettingsChangedBase:
                            commandQueueItem.eventDescription = Resources.LogBaseSettingsChangedStr;
                            break;

                        case Event_ID.SettingsChangedTemp:
                            commandQueueItem.eventDescription = Resources.LogTempSettingsChangedStr;
                            break;

                        case Event_ID.SettingsChangedHumidity:
                            commandQueueItem.eventDescription = Resources.LogHumiditySettingsChangedStr;
                            break;

                        case Event_ID.PartProgramOpened:
                            commandQueueItem.eventDescription = Resources.LogPCDMISRoutineOpenedStr + " " + param0;
                            break;

                        case Event_ID.PartProgramClosed:
                            commandQueueItem.eventDescription = Resources.LogPCDMISRoutineClosedStr + " " + param0;
                            break;

                        case Event_ID.PartProgramStarted:
                            commandQueueItem.eventDescription = Resources.LogPCDMISRoutineStartedStr + " " + param0;
                            break;
                        case Event_ID.PartProgramStopped:
                            commandQueueItem.eventDescription = Resources.LogPCDMISRoutineStoppedStr + " " + param0;
                            break;
                        case Event_ID.HubDisconnected:
                            commandQueueItem.eventDescription = Resources.LogMachineDisconnectedStr;
                            break;

                        case Event_ID.I2CError:
                            commandQueueItem.eventDescription = Resources.LogMachineI2CCriticalStr;
                            break;

                        case Event_ID.I2CLockupError:
                            commandQueueItem.eventDescription = Resources.LogMachineI2CLockedUpStr;
                            break;

                        case Event_ID.ZRamDisconnected:
                            commandQueueItem.eventDescription = Resources.LogZRamDisconnectedStr;
                            break;

                        case Event_ID.BaseDisconnected:
                            commandQueueItem.eventDescription = Resources.LogBaseDisconnectedStr;
                            break;

                        case Event_ID.TempDisconnected:
                            commandQueueItem.eventDescription = Resources.LogTempDisconnectedStr;
                            break;

                        case Event_ID.HumidityDisconnected:
                            commandQueueItem.eventDescription = Resources.LogHumidityDisconnectedStr;
                            break;

                        case Event_ID.PCDMISControllerError:
                            commandQueueItem.eventDescription = Resources.PCDMISControllerErrorStr;
                            break;

                        case Event_ID.HubConnected:
                            commandQueueItem.eventDescription = Resources.LogMachineConnectedStr;
                            break;

                        case Event_ID.AirPressureDisconnected:
                            commandQueueItem.eventDescription = Resources.LogAirPressureDisconnectedStr;
                            break;

                        case Event_ID.SensorAirPressureHighCritical:
                            commandQueueItem.eventDescription = Resources.LogAirPressureHighCriticalStr;
                            break;

                        case Event_ID.SensorAirPressureHighWarning:
                            commandQueueItem.eventDescription = Resources.LogAirPressureHighWarningStr;
                            break;

                        case Event_ID.SensorAirPressureLowCritical:
                            commandQueueItem.eventDescription = Resources.LogAirPressureLowCriticalStr;
                            break;
                        case Event_ID.SensorAirPressureLowWarning:

                            commandQueueItem.eventDescription = Resources.LogAirPressureLowWarningStr;
                            break;

                        case Event_ID.SettingsChangedAirPressure:

                            commandQueueItem.eventDescription = Resources.LogAirPressureSettingsChangedStr;
                            break;

                        case Event_ID.SensorLuminanceHighCritical:
                            commandQueueItem.eventDescription = Resources.LogLuminanceHighCriticalStr;
                            break;

                        case Event_ID.SensorLuminanceHighWarning:
                            commandQueueItem.eventDescription = Resources.LogLuminanceHighWarningStr;
                            break;

                        case Event_ID.SensorLuminanceLowCritical:
                            commandQueueItem.eventDescription = Resources.LogLuminanceLowCriticalStr;
                            break;

                        case Event_ID.SensorLuminanceLowWarning:
                            commandQueueItem.eventDescription = Resources.LogLuminanceLowWarningStr;
                            break;

                        case Event_ID.LuminanceDisconnected:
                            commandQueueItem.eventDescription = Resources.LogLuminanceDisconnectedStr;
                            break;

                        case Event_ID.SettingsChangedLuminance:

                            commandQueueItem.eventDescription = Resources.LogIlluminanceSettingsChangedStr;
                            break;
                    }

                }

                // Added at the tail, so ProcessCommandQueue handles commands in the order they
                // were queued.
                m_CommandQueue.Add(commandQueueItem);

                //31-OCT Send the alert notification!
                AlertsNotification.eventQueueEntry entry = new AlertsNotification.eventQueueEntry()
                {
                    event_id = commandQueueItem.eventId,
                    event_text = commandQueueItem.eventDescription,
                    event_timestamp = commandQueueItem.timeStamp
                };
                // Protocol and disconnect commands reach the notifier too, carrying NoEvent and a
                // null text.
                AlertsNotification.addNewEventToQueue(entry);
            }

            commandQueueMutex.ReleaseMutex();
        }

        /// <summary>
        /// Runs on the polling thread and holds commandQueueMutex for the whole drain, so a
        /// QueueCommand call from another thread waits until every pending command, including slow
        /// library calls, has run. Each item is removed before it runs, so one that is skipped or
        /// throws is not retried.
        /// </summary>
        private static void ProcessCommandQueue()
        {
            // m_CommandQueue is not null here: ReadDataThread, the only caller, is started at the
            // end of Initialize, after the queue has been created.
            commandQueueMutex.WaitOne();

            //Access queue!
            bool bAnyCommands = m_CommandQueue.Any();
            try
            {
                //Handle all first commands in queue!
                while (bAnyCommands)
                {
                    // First() and RemoveAt(0) take the oldest item; RemoveAt(0) shifts the
                    // remaining elements down, which costs time in proportion to the queue length.
                    commandQueueItem topItem = m_CommandQueue.First(); //TOP STACK ITEM from queue
                    m_CommandQueue.RemoveAt(0);                         //REMOVE

                    string controlString;

                    switch (topItem.commandType)
                    {
                        case COMMAND_TYPE.EVENT_SAVE_COMMAND:

                            if (topItem.eventId == Event_ID.HubDisconnected)
                                topItem.eventDescription = Resources.LogMachineDisconnectedStr;

                            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "ProcessCommandQue EVENT_SAVE_COMMAND ID={0} Descr={1} time={2}", topItem.eventId, topItem.eventDescription, topItem.timeStamp);

                            // The event id is stored as its int value together with the
                            // description, timestamp and the four parameters.
                            CollectionLibraryInterface.SaveEventWrapper((int)topItem.eventId, topItem.eventDescription, topItem.timeStamp, topItem.param0, topItem.param1, topItem.param2, topItem.param3);
                            break;

                        // Closes the library connection and clears m_Connected, which switches
                        // ReadDataThread from sensor polling to the reconnect countdown.
                        case COMMAND_TYPE.LIBRARY_DISCONNECT_COMMAND:
                            CollectionLibraryInterface.DisconnectWrapper();
                            m_Connected = false;
                            break;

                        case COMMAND_TYPE.PROTOCOL_COMMAND:

                            //Verify connected prior send command string
                            controlString = "";

                            // Firmware commands need an open connection; while disconnected the
                            // item has already been removed and is discarded, not kept for later.
                            if (m_Connected)
                            {
                                switch (topItem.protocolCommandID)
                                {
                                    case PROTOCOL_COMMAND_ID.RESET_CMD:
                                        // Each command is its keyword followed by a newline, the
                                        // same line-terminated text form updateSensorSettings
                                        // sends.
                                        controlString = string.Format("{0}\n", "REBOOT");
                                        break;

                                    case PROTOCOL_COMMAND_ID.TARE_CMD:
                                        controlString = string.Format("{0}\n", "TARE");
                                        break;

                                    case PROTOCOL_COMMAND_ID.CLR_CMD:
                                        controlString = string.Format("{0}\n", "CLRE");
                                        break;
                                }

                                // Empty for protocol ids without a case above, so nothing goes to
                                // the firmware for them.
                                if (controlString != "")
                                    CollectionLibraryInterface.SendFirmwareCommandWrapper(controlString);
                            }
                            break;
                    }//End switch

                    bAnyCommands = m_CommandQueue.Any();        //Check if any more commands
                }//End while
            } //End try
            finally
            {
                // Released in finally, so an exception from a library call still frees the queue
                // for other threads.
                commandQueueMutex.ReleaseMutex();
            }
        }

        //31-oct, alerts data visible from GUI
        public static List<AlertsEntryData> alertsSubscriberList
        {
            get { return m_subscribers_list; }
        }

        public static List<AlertsMobileProviders> alertsProvidersList
        {
            get { return m_providers_list; }
        }
        /// <summary>
        /// Only the setter logs; nothing in this class sets the value, so it changes only through
        /// callers of the property.
        /// </summary>
        public static bool historyReadCompleted
        {
            set
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "Set history complete = {0}", value);
                _historyReadCompleted = value;
            }
            get
            {
                return _historyReadCompleted;
            }
        }

        /// <summary>
        /// Pushes settings to a hub that has just reconnected. It asks the firmware for its
        /// version, waits a fixed 2 s, stores the reply in Tools.FirmwareVersion and only then
        /// writes the advanced settings, whose firmware_version field is taken from that property.
        /// The thresholds then go to the hub alone through updateSensorSettings(false); the
        /// edge-client sensor streams are not rewritten here.
        /// </summary>
        private static void forceSettingsUpdate()
        {
            CollectionLibraryInterface.SendFirmwareCommandWrapper("V\n");
            System.Threading.Thread.Sleep(2000);
            string version_data = CollectionLibraryInterface.GetFirmwareVersionWrapper();

            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "FW Version read from HUB {0}", version_data);

            Tools.FirmwareVersion = version_data;

            //Now read the current stuff from the EC and overwrite all the settings so the HUB is set to new JSON
            writeAdvancedSettingsFromJSONtoEC();
            updateSensorSettings(false);
        }

        /// <summary>
        /// Builds the advanced settings record from the JSON-backed Tools properties and writes it
        /// to the edge-client stream. It also copies notifications_enabled into
        /// AlertsNotification.alertsEnabled, so this call switches notification sending on or off.
        /// saveAllSettingsToJSON reads the record back and parses application_log_zones with
        /// int.Parse, which works because it is written here as the decimal string of
        /// MainAppLoggingZones.
        /// </summary>
        private static void writeAdvancedSettingsFromJSONtoEC()
        {
            //Now write advanced and system configuration to the EC
            DataCollectionWrapper.AdvancedSettings advSetting = new DataCollectionWrapper.AdvancedSettings();

            string app_zone_str = Tools.MainAppLoggingZones.ToString();

            advSetting.enable_miniview_popup = Tools.MiniViewAutoPopupEnable;
            advSetting.application_log_zones = app_zone_str;
            advSetting.enable_debug_logging = Tools.MainAppLoggingEnable;
            advSetting.enable_pcdmis_automation = Tools.PCDAutomationEnabled;
            // The splash flag is always written as true and the log directory as empty, whatever
            // the JSON holds.
            advSetting.enable_splash_screen = true;
            advSetting.firmware_version = Tools.FirmwareVersion;
            advSetting.language = Tools.CurrentCulture;
            advSetting.log_file_directory = "";
            advSetting.notification_email_address = Tools.NotificationEmailAccount;
            advSetting.notification_email_password = Tools.NotificationEmailAccountPassword;
            advSetting.notification_smtp_server = Tools.NotificationEmailServer;
            // decimal.ToInt32 drops any fraction, so 25.9 becomes 25, and throws OverflowException
            // for values outside the int range.
            advSetting.notification_smtp_server_port = decimal.ToInt32(Tools.NotificationEmailSmtpPort);
            advSetting.password = Tools.SettingsPassword;
            advSetting.notifications_enabled = Tools.NotificationEnabled;

            //32-nov
            AlertsNotification.alertsEnabled = advSetting.notifications_enabled;

            // Both passwords are logged as a fixed mask; their real values go only into
            // advSetting.
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Writing Advanced Settings from JSON to EC\r\n application_log_zones= {0}\r\n enable_debug_logging = {1}\r\n enable_pcdmis_automation = {2}\r\n enable_miniview_popup = {3}\n\r enable_splash_screen = {4}\r\n firmware_version = {5}\r\n language = {6}\r\n log_file_directory = {7}\r\n notification_email_address = {8}\r\n notification_email_password = {9}\r\n notification_smtp_server = {10}\r\n notification_smtp_server_port = {11}\r\n password = {12}\r\n notifications_enabled = {13}\r\n",
                advSetting.application_log_zones,
                advSetting.enable_debug_logging,
                advSetting.enable_pcdmis_automation,
                advSetting.enable_miniview_popup,
                advSetting.enable_splash_screen,
                advSetting.firmware_version,
                advSetting.language,
                advSetting.log_file_directory,
                advSetting.notification_email_address,
                "********",
                advSetting.notification_smtp_server,
                advSetting.notification_smtp_server_port,
                "********",
                advSetting.notifications_enabled);
            CollectionLibraryInterface.ECWriteAdvancedSettings(m_edgeclient_id, advSetting);
        }

        /// <summary>
        /// Builds the system settings record from the JSON store and writes it to the edge-client
        /// stream, then writes false to the zero-sensor and reboot-hub flags that
        /// handleSettingsChanged polls, so a push never leaves either request pending. The clear
        /// timeout and the range finder values come from the ACCEL_RAM and PROXIMITY Param keys,
        /// where saveAllSettingsToJSON later writes them back.
        /// </summary>
        private static void writeSystemSettingsFromJSONtoEC()
        {
            DataCollectionWrapper.SystemSettings systemSettings = new DataCollectionWrapper.SystemSettings();

            systemSettings.machineSerialNum = Tools.SerialNumberStr;
            systemSettings.machineType = Tools.MachineTypeStr;
            systemSettings.machineLocation = Tools.LocationStr;
            systemSettings.clear_timeout_accel_1_seconds = System.Convert.ToInt32(Tools.GetSensorValue(_param0Key, SensorType.ACCEL_RAM.ToString()), System.Globalization.CultureInfo.InvariantCulture);
            systemSettings.database_mgmt_compress_days = Tools.DataBaseFullDataPeriod;
            systemSettings.database_mgmt_delete_days = Tools.DataBaseLimitedDataPeriod;
            systemSettings.range_finder_range_cm = System.Convert.ToInt32(Tools.GetSensorValue(_param0Key, SensorType.PROXIMITY.ToString()), System.Globalization.CultureInfo.InvariantCulture);       //0.4in per bit
            systemSettings.range_finder_timeout_seconds = System.Convert.ToInt32(Tools.GetSensorValue(_param1Key, SensorType.PROXIMITY.ToString()), System.Globalization.CultureInfo.InvariantCulture);
            systemSettings.serial_port_number = Tools.SerialPortId;
            systemSettings.air_pressure_sensor_installed = Tools.AirPressureInstalled;
            systemSettings.crash_sensor_installed = Tools.ZramInstalled;
            systemSettings.luminance_sensor_installed = Tools.LuminanceInstalled;
            systemSettings.proximity_sensor_installed = Tools.ProximityInstalled;

            CollectionLibraryInterface.ECWriteSystemSettings(m_edgeclient_id, systemSettings);

            CollectionLibraryInterface.ECWriteZeroSensorSettings(m_edgeclient_id, false);

            CollectionLibraryInterface.ECWriteRebootHubSettings(m_edgeclient_id, false);     //24-may

            //32-nov: DEBUG confirm read works!
            DataCollectionWrapper.SystemSettings read_settings = new DataCollectionWrapper.SystemSettings();
            // The read-back is only logged; it is not compared with what was written.
            CollectionLibraryInterface.ECReadSystemSettings(m_edgeclient_id, ref read_settings);

            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "writeSystemSettingsFromJSONtoEC system settings read back: \r\n machineSerialNum {0}\r\n machineType {1} \r\n machineLocation {2} \r\n clear_timeout_accel_1_seconds {3} \r\n database_mgmt_compress_days{4}\r\n database_mgmt_delete_days{5} \r\n range_finder_range_cm {6}\r\n range_finder_timeout_seconds {7}\r\n serial_port_number {8}\r\n air_pressure_sensor_installed {9}\r\n crash_sensor_installed {10}\r\n luminance_sensor_installed {11}\r\n proximity_sensor_installed  {12}\r\n",
                read_settings.machineSerialNum,
                read_settings.machineType,
                read_settings.machineLocation,
                read_settings.clear_timeout_accel_1_seconds,
                read_settings.database_mgmt_compress_days,
                read_settings.database_mgmt_delete_days,
                read_settings.range_finder_range_cm,
                read_settings.range_finder_timeout_seconds,
                read_settings.serial_port_number,
                read_settings.air_pressure_sensor_installed,
                read_settings.crash_sensor_installed,
                read_settings.luminance_sensor_installed,
                read_settings.proximity_sensor_installed);


        }

        /// <summary>
        /// Copies each XML subscriber into the library's record type, replacing null strings with
        /// empty ones, and writes it to the edge-client stream with one call per subscriber. An
        /// empty list writes nothing. An exception is logged and ends the loop, so subscribers
        /// after the failing one are not written in this call.
        /// </summary>
        private static void writeAlertsSubscribersFromXMLtoEC(List<AlertsEntryData> t_subscriber_list)
        {
            //Display alerts subscribers to GUI
            try
            {
                if (t_subscriber_list.Count != 0)
                {
                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Subscriber Count: " + t_subscriber_list.Count.ToString());

                    foreach (AlertsEntryData elem in t_subscriber_list)
                    {
                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Copying subscriber to local structure");

                        //Read EVERY value from XML and transfer to local stack prior sending to GUI, no string (NULL char)
                        DataCollectionWrapper.AlertsEntryData alerts_entry = new DataCollectionWrapper.AlertsEntryData();

                        alerts_entry.firstName = (elem.firstName != null) ? elem.firstName : "";
                        alerts_entry.lastName = (elem.lastName != null) ? elem.lastName : "";
                        alerts_entry.phoneNumber = (elem.phoneNumber != null) ? elem.phoneNumber : "";
                        alerts_entry.carrier = (elem.carrier != null) ? elem.carrier : "";
                        alerts_entry.email = (elem.email != null) ? elem.email : "";

                        alerts_entry.crashAlerts = elem.crashAlerts;
                        alerts_entry.vibrationAlerts = elem.vibrationAlerts;
                        alerts_entry.tempAlerts = elem.tempAlerts;
                        alerts_entry.humidityAlerts = elem.humidityAlerts;
                        alerts_entry.airPressureAlerts = elem.airPressureAlerts;
                        alerts_entry.luminanceAlerts = elem.luminanceAlerts;
                        alerts_entry.ignoreWarningEvents = elem.ignoreWarningEvents;
                        alerts_entry.machineEvents = elem.machineEvents;
                        alerts_entry.SMSProvider = (elem.SMSProvider != null) ? elem.SMSProvider : "";
                        alerts_entry.SMSAuthIdNexmo = (elem.SMSAuthIdNexmo != null) ? elem.SMSAuthIdNexmo : "";
                        alerts_entry.SMSAuthTokenNexmo = (elem.SMSAuthTokenNexmo != null) ? elem.SMSAuthTokenNexmo : "";
                        alerts_entry.SMSPhoneNumberNexmo = (elem.SMSPhoneNumberNexmo != null) ? elem.SMSPhoneNumberNexmo : "";
                        alerts_entry.SMSAuthIdTwilio = (elem.SMSAuthIdTwilio != null) ? elem.SMSAuthIdTwilio : "";
                        alerts_entry.SMSAuthTokenTwilio = (elem.SMSAuthTokenTwilio != null) ? elem.SMSAuthTokenTwilio : "";
                        alerts_entry.SMSPhoneNumberTwilio = (elem.SMSPhoneNumberTwilio != null) ? elem.SMSPhoneNumberTwilio : "";

                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Writing subscriber to EC  Name: {0} {1}", alerts_entry.firstName, alerts_entry.lastName);
                        CollectionLibraryInterface.ECWriteAlertsSubscribers(m_edgeclient_id, alerts_entry);

                    }
                }
            }
            catch (Exception ex)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the subscriber records back from the edge-client stream and converts them to the
        /// XML-side type, turning null strings into empty ones. Rows whose firstName is exactly the
        /// single NUL character are skipped. If the read or a copy throws, the exception is logged
        /// and the subscribers gathered so far are returned, so the result may be partial or empty
        /// but is never null.
        /// </summary>
        private static List<AlertsEntryData> readAlertsSubscribersFromEC()
        {
            List<DataCollectionWrapper.AlertsEntryData> ec_subscribers = new List<DataCollectionWrapper.AlertsEntryData>();

            List<AlertsEntryData> subscriber_data_list = new List<AlertsEntryData>();

            //Display alerts subscribers to GUI
            try
            {
                ec_subscribers = CollectionLibraryInterface.ECReadAlertsSubscribers(m_edgeclient_id);
                foreach (DataCollectionWrapper.AlertsEntryData elem in ec_subscribers)
                {
                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Copying subscriber to local structure");

                    if (elem.firstName == "\0")
                        continue;               //ignore blank nulls from sqlite

                    //Read EVERY value from XML and transfer to local stack prior sending to GUI, no string (NULL char)
                    AlertsEntryData subscriber_data = new AlertsEntryData();

                    subscriber_data.firstName = (elem.firstName != null) ? elem.firstName : "";
                    subscriber_data.lastName = (elem.lastName != null) ? elem.lastName : "";
                    subscriber_data.phoneNumber = (elem.phoneNumber != null) ? elem.phoneNumber : "";
                    subscriber_data.carrier = (elem.carrier != null) ? elem.carrier : "";
                    subscriber_data.email = (elem.email != null) ? elem.email : "";

                    subscriber_data.crashAlerts = elem.crashAlerts;
                    subscriber_data.vibrationAlerts = elem.vibrationAlerts;
                    subscriber_data.tempAlerts = elem.tempAlerts;
                    subscriber_data.humidityAlerts = elem.humidityAlerts;
                    subscriber_data.airPressureAlerts = elem.airPressureAlerts;
                    subscriber_data.luminanceAlerts = elem.luminanceAlerts;
                    subscriber_data.ignoreWarningEvents = elem.ignoreWarningEvents;
                    subscriber_data.machineEvents = elem.machineEvents;
                    subscriber_data.SMSProvider = (elem.SMSProvider != null) ? elem.SMSProvider : "";
                    subscriber_data.SMSAuthIdNexmo = (elem.SMSAuthIdNexmo != null) ? elem.SMSAuthIdNexmo : "";
                    subscriber_data.SMSAuthTokenNexmo = (elem.SMSAuthTokenNexmo != null) ? elem.SMSAuthTokenNexmo : "";
                    subscriber_data.SMSPhoneNumberNexmo = (elem.SMSPhoneNumberNexmo != null) ? elem.SMSPhoneNumberNexmo : "";
                    subscriber_data.SMSAuthIdTwilio = (elem.SMSAuthIdTwilio != null) ? elem.SMSAuthIdTwilio : "";
                    subscriber_data.SMSAuthTokenTwilio = (elem.SMSAuthTokenTwilio != null) ? elem.SMSAuthTokenTwilio : "";
                    subscriber_data.SMSPhoneNumberTwilio = (elem.SMSPhoneNumberTwilio != null) ? elem.SMSPhoneNumberTwilio : "";

                    subscriber_data_list.Add(subscriber_data);

                }

            }
            catch (Exception ex)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Exception: " + ex.Message);
            }

            return subscriber_data_list;
        }

        /// <summary>
        /// Writes each mobile provider record to the edge-client stream, one call per provider,
        /// with its fields passed through as read from XML. An empty list writes nothing, and an
        /// exception is logged and ends the loop.
        /// </summary>
        private static void writeAlertsProvidersFromXMLtoEC(List<AlertsMobileProviders> t_providers_list)
        {
            //Display alerts subscribers to GUI
            try
            {
                if (t_providers_list.Count != 0)
                {
                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Alerts Provider Count: " + t_providers_list.Count);
                    foreach (AlertsMobileProviders elem in t_providers_list)
                    {
                        //Read EVERY value from XML and transfer to local stack prior sending to GUI
                        DataCollectionWrapper.ProviderData provider = new DataCollectionWrapper.ProviderData();

                        provider.phoneNumberLength = elem.phoneNumberLength;
                        provider.phoneNumberFormat = elem.phoneNumberFormat;
                        provider.carrier = elem.carrier;
                        provider.email = elem.email;

                        CollectionLibraryInterface.ECWriteAlertsProviders(m_edgeclient_id, provider);
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Walks every SensorType, reads its four thresholds and four parameters from the JSON
        /// store with the invariant culture, and for eight types sends a line-terminated firmware
        /// command formatted invariantly, so 1.5 is sent as 1.5, never 1,5. Rates stored in seconds
        /// go to the hub in milliseconds. When sendToECStreams is true the thresholds also go to
        /// the edge-client streams with rates truncated to whole seconds. ERROR, STATUS and
        /// ILLUMINATION have no case and send nothing.
        /// </summary>
        private static void updateSensorSettings(bool sendToECStreams)
        {
            for (SensorType s = SensorType.ACCEL_RAM; s < SensorType.LAST_TYPE; s++)
            {
                double warningLow = System.Convert.ToDouble(Tools.GetSensorValue(_warningLowKey, s.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                double warningHigh = System.Convert.ToDouble(Tools.GetSensorValue(_warningHighKey, s.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                double criticalLow = System.Convert.ToDouble(Tools.GetSensorValue(_criticalLowKey, s.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                double criticalHigh = System.Convert.ToDouble(Tools.GetSensorValue(_criticalHighKey, s.ToString()), System.Globalization.CultureInfo.InvariantCulture);

                double param0 = System.Convert.ToDouble(Tools.GetSensorValue(_param0Key, s.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                double param1 = System.Convert.ToDouble(Tools.GetSensorValue(_param1Key, s.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                double param2 = System.Convert.ToDouble(Tools.GetSensorValue(_param2Key, s.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                double param3 = System.Convert.ToDouble(Tools.GetSensorValue(_param3Key, s.ToString()), System.Globalization.CultureInfo.InvariantCulture);

                switch (s)
                {
                    case SensorType.TEMPERATURE:
                        // Temperature line: T0, warning high, warning low, critical high, critical
                        // low, 1-hour swing, 24-hour swing and the update rate in ms. For example
                        // thresholds 25, 15, 30 and 10, swings 2 and 5 and a rate of 2.5 s give
                        // "T0,25,15,30,10,2,5,2500" followed by a newline.
                        double[] temp_data = new double[7];
                        temp_data[0] = warningHigh;
                        temp_data[1] = warningLow;
                        temp_data[2] = criticalHigh;
                        temp_data[3] = criticalLow;
                        temp_data[4] = param0;                                          //Temp swing 1hr
                        temp_data[5] = param1;                                          //Temp swing 24 hr
                        temp_data[6] = param2 * 1000;                                   //Update Rate

                        //HEX_NEXT valid params format check 
                        string controlString = string.Format(System.Globalization.CultureInfo.InvariantCulture, "T0,{0},{1},{2},{3},{4},{5},{6}\n", temp_data[0], temp_data[1],
                                                                temp_data[2], temp_data[3], temp_data[4], temp_data[5], temp_data[6]);
                        CollectionLibraryInterface.SendFirmwareCommandWrapper(controlString);

                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "updateSensorSettings: {0}", controlString);

                        // The stream call orders the thresholds critical high, warning high,
                        // critical low, warning low, unlike the firmware line, and takes the rate
                        // as whole seconds: 2.5 becomes 2.
                        if (sendToECStreams)
                        {
                            // The read-backs in saveAllSettingsToJSON and queueSettingChangeEvents
                            // pass this same value as the sensor number, so writer and reader must
                            // agree on it.
                            int timewindow = 1;
                            int updateFrequency = (int)param2;
                            CollectionLibraryInterface.ECWriteTemperatureSettingsWrapper(m_edgeclient_id, timewindow, (float)criticalHigh, (float)warningHigh, (float)criticalLow, (float)warningLow,
                                                                                            (float)param0, (float)param1, updateFrequency);
                        }

                        break;

                    case SensorType.HUMIDITY:
                        // Humidity line: H0, warning high, warning low, critical high, critical
                        // low and the rate in ms; a Param0 of 2 s is sent as 2000 to the hub and
                        // as 2 to the stream.
                        double[] humidity_data = new double[5];
                        humidity_data[0] = warningHigh;
                        humidity_data[1] = warningLow;
                        humidity_data[2] = criticalHigh;
                        humidity_data[3] = criticalLow;
                        humidity_data[4] = param0 * 1000;                             //Update Rate

                        //HEX_NEXT valid params format check 
                        controlString = string.Format(System.Globalization.CultureInfo.InvariantCulture, "H0,{0},{1},{2},{3},{4}\n", humidity_data[0], humidity_data[1],
                                                         humidity_data[2], humidity_data[3], humidity_data[4]);

                        CollectionLibraryInterface.SendFirmwareCommandWrapper(controlString);
                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "updateSensorSettings: {0}", controlString);

                        if (sendToECStreams)
                        {
                            int timewindow = 1;
                            int updateFrequency = (int)param0;

                            CollectionLibraryInterface.ECWriteSensorSettingsWrapper(m_edgeclient_id, timewindow, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS,
                                                                            (float)criticalHigh, (float)warningHigh, (float)criticalLow, (float)warningLow, updateFrequency);
                        }
                        break;

                    // ZRAM accelerometer line: G0, warning high, critical high, Param0 and Param1
                    // converted from seconds to ms, and Param2 sent unconverted in minutes. The
                    // stream gets only the two high thresholds, with the low ones as 0 and Param1
                    // truncated as the rate.
                    case SensorType.ACCEL_RAM:
                        double[] accel_zram_data = new double[5];

                        accel_zram_data[0] = warningHigh;
                        accel_zram_data[1] = criticalHigh;
                        accel_zram_data[2] = param0 * 1000;
                        accel_zram_data[3] = param1 * 1000;
                        accel_zram_data[4] = param2;                        //In Minutes

                        //HEX_NEXT valid params format check 
                        controlString = string.Format(System.Globalization.CultureInfo.InvariantCulture, "G0,{0},{1},{2},{3},{4}\n", accel_zram_data[0], accel_zram_data[1],
                                    accel_zram_data[2], accel_zram_data[3], accel_zram_data[4]);

                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "updateSensorSettings: {0}", controlString);
                        CollectionLibraryInterface.SendFirmwareCommandWrapper(controlString);

                        if (sendToECStreams)
                        {
                            int timewindow = 1;
                            int updateFrequency = (int)param1;

                            CollectionLibraryInterface.ECWriteSensorSettingsWrapper(m_edgeclient_id, timewindow,
                                                                            DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS,
                                                                            (float)criticalHigh, (float)warningHigh, 0, 0, updateFrequency);
                        }
                        break;

                    // Base accelerometer line: G1 and the two high thresholds only. On the stream
                    // it uses 2 where the other sensors use 1, and saveAllSettingsToJSON reads it
                    // back with 2, which keeps it apart from the ZRAM record of the same
                    // HEX_ACCEL_CS type; its rate is fixed at 1.
                    case SensorType.ACCEL_BASE:
                        double[] accel_zbase_data = new double[2];

                        accel_zbase_data[0] = warningHigh;
                        accel_zbase_data[1] = criticalHigh;

                        //HEX_NEXT valid params format check 
                        controlString = string.Format(System.Globalization.CultureInfo.InvariantCulture, "G1,{0},{1}\n", accel_zbase_data[0], accel_zbase_data[1]);
                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "updateSensorSettings: {0}", controlString);
                        CollectionLibraryInterface.SendFirmwareCommandWrapper(controlString);


                        if (sendToECStreams)
                        {
                            int timewindow = 2;
                            int updateFrequency = 1;

                            CollectionLibraryInterface.ECWriteSensorSettingsWrapper(m_edgeclient_id, timewindow,
                                                                            DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS,
                                                                            (float)criticalHigh, (float)warningHigh, 0, 0, updateFrequency);
                        }
                        break;

                    // Air pressure line P0 has the same shape as the humidity line, with Param0
                    // seconds sent as ms.
                    case SensorType.AIRPRESSURE:
                        double[] airpressure_data = new double[5];

                        airpressure_data[0] = warningHigh;
                        airpressure_data[1] = warningLow;
                        airpressure_data[2] = criticalHigh;
                        airpressure_data[3] = criticalLow;
                        airpressure_data[4] = param0 * 1000;           //seconds -> msec

                        //HEX_NEXT valid params format check 
                        controlString = string.Format(System.Globalization.CultureInfo.InvariantCulture, "P0,{0},{1},{2},{3},{4}\n", airpressure_data[0], airpressure_data[1],
                                                         airpressure_data[2], airpressure_data[3], airpressure_data[4]);
                        CollectionLibraryInterface.SendFirmwareCommandWrapper(controlString);
                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "updateSensorSettings: {0}", controlString);

                        if (sendToECStreams)
                        {
                            int timewindow = 1;
                            int updateFrequency = (int)param0;

                            CollectionLibraryInterface.ECWriteSensorSettingsWrapper(m_edgeclient_id,
                                timewindow,
                                DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS,
                                (float)criticalHigh, (float)warningHigh, (float)criticalLow, (float)warningLow, updateFrequency);
                        }
                        break;

                    // Luminance line L0, again warning high, warning low, critical high, critical
                    // low and Param0 in ms.
                    case SensorType.LUMINANCE:
                        double[] lux_data = new double[5];
                        lux_data[0] = warningHigh;
                        lux_data[1] = warningLow;
                        lux_data[2] = criticalHigh;
                        lux_data[3] = criticalLow;
                        lux_data[4] = param0 * 1000;           //seconds -> msec

                        //HEX_NEXT valid params format check 
                        controlString = string.Format(System.Globalization.CultureInfo.InvariantCulture, "L0,{0},{1},{2},{3},{4}\n", lux_data[0], lux_data[1],
                                                         lux_data[2], lux_data[3], lux_data[4]);
                        CollectionLibraryInterface.SendFirmwareCommandWrapper(controlString);
                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "updateSensorSettings: {0}", controlString);

                        if (sendToECStreams)
                        {
                            int timewindow = 1;
                            int updateFrequency = (int)param0;

                            CollectionLibraryInterface.ECWriteSensorSettingsWrapper(m_edgeclient_id,
                                timewindow,
                                DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS,
                                (float)criticalHigh, (float)warningHigh, (float)criticalLow, (float)warningLow, updateFrequency);
                        }
                        break;

                    //26-May
                    case SensorType.SLIDER:
                        // Slider and proximity settings go to the hub only; they have no stream
                        // write here, and writeSystemSettingsFromJSONtoEC carries the proximity
                        // values to the stream instead.
                        double slider_dist = param0;

                        //HEX_NEXT valid params format check 
                        controlString = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SLDR,{0}\n", slider_dist);
                        CollectionLibraryInterface.SendFirmwareCommandWrapper(controlString);
                        break;

                    case SensorType.PROXIMITY:
                        // Param0 is multiplied by 0.394 before sending and the Param1 timeout goes
                        // from seconds to ms, so 10 and 2 give "RNGF,3.94,2000" followed by a
                        // newline.
                        double tof_dist_inches = param0;   //inches
                        double tof_dist_cm = tof_dist_inches * 0.394;
                        double tof_timeout_ms = param1 * 1000;            //seconds converted to milliseconds

                        //HEX_NEXT valid params format check 
                        controlString = string.Format(System.Globalization.CultureInfo.InvariantCulture, "RNGF,{0},{1}\n", tof_dist_cm, tof_timeout_ms);
                        CollectionLibraryInterface.SendFirmwareCommandWrapper(controlString);
                        break;

                }
            }
        } //end function

        /// <summary>
        /// Stream-only counterpart of updateSensorSettings: it reads the same JSON values and
        /// writes the thresholds and whole-second rates to the edge-client streams without sending
        /// anything to the hub. ReadDataThread calls it on every sixth three-second tick to bring
        /// the streams back in line with the JSON store. SLIDER and PROXIMITY have no case here.
        /// </summary>
        private static void writeSensorSettingsFromJSONtoEC()
        {
            DataCollectionWrapper.SystemSettings systemSettings = new DataCollectionWrapper.SystemSettings();

            for (SensorType s = SensorType.ACCEL_RAM; s < SensorType.LAST_TYPE; s++)
            {
                double warningLow = System.Convert.ToDouble(Tools.GetSensorValue(_warningLowKey, s.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                double warningHigh = System.Convert.ToDouble(Tools.GetSensorValue(_warningHighKey, s.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                double criticalLow = System.Convert.ToDouble(Tools.GetSensorValue(_criticalLowKey, s.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                double criticalHigh = System.Convert.ToDouble(Tools.GetSensorValue(_criticalHighKey, s.ToString()), System.Globalization.CultureInfo.InvariantCulture);

                double param0 = System.Convert.ToDouble(Tools.GetSensorValue(_param0Key, s.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                double param1 = System.Convert.ToDouble(Tools.GetSensorValue(_param1Key, s.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                double param2 = System.Convert.ToDouble(Tools.GetSensorValue(_param2Key, s.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                double param3 = System.Convert.ToDouble(Tools.GetSensorValue(_param3Key, s.ToString()), System.Globalization.CultureInfo.InvariantCulture);

                // Defaults used by most cases; ACCEL_BASE switches timewindow to 2 to match
                // updateSensorSettings and the read-back in saveAllSettingsToJSON.
                int timewindow = 1;
                int updateFrequency = 1;

                switch (s)
                {
                    case SensorType.TEMPERATURE:
                        //Display temp settings
                        double[] temp_update_data = new double[7];
                        temp_update_data[0] = warningHigh;
                        temp_update_data[1] = warningLow;
                        temp_update_data[2] = criticalHigh;
                        temp_update_data[3] = criticalLow;
                        temp_update_data[4] = param0;                                           //Temp swing 1hr
                        temp_update_data[5] = param1;                                           //Temp swing 24 hr
                        temp_update_data[6] = param2 * 1000;                                    //Update Rate

                        //HEX_NEXT valid params format check 
                        updateFrequency = (int)param2;
                        CollectionLibraryInterface.ECWriteTemperatureSettingsWrapper(m_edgeclient_id, timewindow,
                                                        (float)criticalHigh, (float)warningHigh, (float)criticalLow, (float)warningLow,
                                                        (float)param0, (float)param1, updateFrequency);
                        break;

                    case SensorType.HUMIDITY:
                        double[] humidity_data = new double[5];
                        humidity_data[0] = warningHigh;
                        humidity_data[1] = warningLow;
                        humidity_data[2] = criticalHigh;
                        humidity_data[3] = criticalLow;
                        humidity_data[4] = param0 * 1000;                                       //Humidity Update Rate

                        //HEX_NEXT valid params format check 
                        updateFrequency = (int)param0;

                        CollectionLibraryInterface.ECWriteSensorSettingsWrapper(m_edgeclient_id, timewindow,
                                                                                DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS,
                                                                                (float)criticalHigh, (float)warningHigh, (float)criticalLow, (float)warningLow, updateFrequency);

                        break;

                    case SensorType.ACCEL_RAM:
                        double[] accel_zram_data = new double[5];

                        accel_zram_data[0] = warningHigh;
                        accel_zram_data[1] = criticalHigh;
                        accel_zram_data[2] = param0 * 1000;
                        accel_zram_data[3] = param1 * 1000;
                        accel_zram_data[4] = param2;                       //Minutes

                        //HEX_NEXT valid params format check 
                        updateFrequency = (int)param1;

                        CollectionLibraryInterface.ECWriteSensorSettingsWrapper(m_edgeclient_id, timewindow,
                                                                                DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS,
                                                                                (float)criticalHigh, (float)warningHigh, 0, 0, updateFrequency);

                        break;

                    case SensorType.ACCEL_BASE:
                        double[] accel_zbase_data = new double[2];

                        accel_zbase_data[0] = warningHigh;
                        accel_zbase_data[1] = criticalHigh;

                        //HEX_NEXT valid params format check 
                        timewindow = 2;
                        updateFrequency = 1;

                        CollectionLibraryInterface.ECWriteSensorSettingsWrapper(m_edgeclient_id, timewindow,
                                                                                DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS,
                                                                                (float)criticalHigh, (float)warningHigh, 0, 0, updateFrequency);
                        break;

                    case SensorType.AIRPRESSURE:
                        double[] airpressure_data = new double[5];

                        airpressure_data[0] = warningHigh;
                        airpressure_data[1] = warningLow;
                        airpressure_data[2] = criticalHigh;
                        airpressure_data[3] = criticalLow;
                        airpressure_data[4] = param0 * 1000;               //seconds -> msec

                        //HEX_NEXT valid params format check 
                        updateFrequency = (int)param0;

                        CollectionLibraryInterface.ECWriteSensorSettingsWrapper(m_edgeclient_id, timewindow,
                                                                                DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS,
                                                                                (float)criticalHigh, (float)warningHigh, (float)criticalLow, (float)warningLow, updateFrequency);
                        break;

                    case SensorType.LUMINANCE:
                        double[] lux_data = new double[5];
                        lux_data[0] = warningHigh;
                        lux_data[1] = warningLow;
                        lux_data[2] = criticalHigh;
                        lux_data[3] = criticalLow;
                        lux_data[4] = param0 * 1000;           //seconds -> msec

                        //HEX_NEXT valid params format check 
                        updateFrequency = (int)param0;

                        CollectionLibraryInterface.ECWriteSensorSettingsWrapper(m_edgeclient_id, timewindow,
                                                                                DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS,
                                                                                (float)criticalHigh, (float)warningHigh, (float)criticalLow, (float)warningLow, updateFrequency);
                        break;
                }
            }
        }

        /// <summary>
        /// Waits for evidence that the hub is streaming: it polls the system-status reading every
        /// 500 ms until that reading's timestamp is at least two whole seconds later than the
        /// moment the wait began, or gives up after 25 s. It returns false at once when not
        /// connected. Callers block for up to 25 s, and when attemptReconnect calls it the whole
        /// polling loop stalls for that time.
        /// </summary>
        public static bool isHubReady()
        {
            bool bReady = false;

            DataCollectionWrapper.Enum_DataManager_Wrapper_Error statusRead;
            string temp_data_time_stamp = "";
            double temp_data = 0;
            int system_status = 0;

            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "isHubReady() entry m_connected = {0}", m_Connected);

            if (m_Connected == false)
            {
                return false;
            }

            DateTime currentTime = DateTime.Now;
            bool done = false;
            while (!done)
            {
                TimeSpan span = DateTime.Now - currentTime;
                // span.Seconds is the seconds component, equal to the whole elapsed seconds while
                // under a minute; with a 500 ms sleep per pass the loop polls at most about 50
                // times before the else branch ends it.
                if (span.Seconds < 25)
                {
                    statusRead = CollectionLibraryInterface.GetCurrentWrapper(MachineID, 0,
                        DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_SYSTEM_STATUS_CS,
                        ref temp_data, ref temp_data_time_stamp, ref system_status);

                    if (statusRead == DataCollectionWrapper.Enum_DataManager_Wrapper_Error.DM_ERROR_NONE)
                    {
                        //Will throw exception if invalid date string!
                        try
                        {
                            // DateTime.Parse uses the current culture and throws on an unparseable
                            // stamp; the catch logs it and the loop keeps polling.
                            DateTime dateTimeRead = DateTime.Parse(temp_data_time_stamp);
                            TimeSpan spanRead = dateTimeRead - currentTime;

                            // The threshold is measured from the fixed start of the wait, not from
                            // now. For example a stamp 2.3 s after the start gives Seconds = 2,
                            // which counts as ready, while 1.8 s gives 1 and polling continues.
                            if (spanRead.Seconds > 1)
                            {
                                bReady = true;
                                done = true;
                                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "HUB Ready After waiting {0}.{1} seconds current time={2}, system status time stamp={3}", span.Seconds, span.Milliseconds, currentTime, dateTimeRead);
                            }
                        }
                        catch (Exception e)
                        {
                            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "IsHUBReady caught exception  {0}", e.Message);
                        }
                    }
                    System.Threading.Thread.Sleep(500);
                }
                else    //Failed to detect communications with the HUB
                {
                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "HUB Not Ready After waiting {0} seconds", span.Seconds);
                    done = true;
                    bReady = false;
                }

            }

            return bReady;
        }

        /// <summary>
        /// Called from ReadDataThread when the countdown expires while disconnected. It returns
        /// unless a hub is attached, re-detects the hub's COM port and then connects. After a
        /// successful connect it waits for isHubReady and, only if ready, pushes settings with
        /// forceSettingsUpdate and queues a HubConnected event; if the hub never becomes ready,
        /// m_Connected stays true without that push.
        /// </summary>
        private static void attemptReconnect()
        {
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Attempt Reconnect m_HubAttached = {0}", m_HubAttached);

            if (m_HubAttached == false)
                return;
            DataCollectionWrapper.Enum_DataManager_Wrapper_Error error_code;

            // A non-positive result means no hub port was found, and the stored Tools.SerialPortId
            // is tried unchanged.
            int hub_com_port = Tools.FindHubComPortNumber();
            if (hub_com_port > 0)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Detected HUB on COM port {0}, JSON Port= {1}", hub_com_port, Tools.SerialPortId);

                // The detected port wins over the stored one and is written to the stream at once;
                // otherwise the next saveAllSettingsToJSON would copy the old port from the stream
                // back into Tools.SerialPortId.
                if (hub_com_port != Tools.SerialPortId)
                {
                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Forcing COM port setting to the detected port {0}", hub_com_port);
                    Tools.SerialPortId = hub_com_port;
                    writeSystemSettingsFromJSONtoEC();				//Port detection stuff, put in one place
                }
            }

            if (!m_Connected)
            {
                error_code = CollectionLibraryInterface.ConnectWrapper(Tools.SerialPortId);
                if (error_code != DataCollectionWrapper.Enum_DataManager_Wrapper_Error.DM_ERROR_NONE)           //If failed to re-connect, don't do anything, maybe next cycle
                {
                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Failed reconnect error code {0} port {1}", error_code, Tools.SerialPortId);
                }
                else
                {
                    m_Connected = true;
                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Successful reconnect! Wait for HUB Ready");

                    if (isHubReady())
                    {
                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "HUB Ready - send the settings down");
                        forceSettingsUpdate();
                        QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.HubConnected, "", "", "", "");
                    }
                }
            }
        }

        /// <summary>
        /// Maps four library initialization errors to localized text; any other code yields an
        /// empty string, so Initialize's message then ends in a bare space.
        /// </summary>
        private static string convertErrorEnumToString(DataCollectionWrapper.Enum_DataManager_Wrapper_Error error_code)
        {
            string errorString = "";

            switch (error_code)
            {
                case DataCollectionWrapper.Enum_DataManager_Wrapper_Error.DM_ERROR_CONFIG_FILE_INTTYPE_NOT_FOUND:
                    errorString = Resources.WrapperErrorCodeConfigIntNotFoundStr;
                    break;

                case DataCollectionWrapper.Enum_DataManager_Wrapper_Error.DM_ERROR_CONFIG_FILE_MACHINE_ID_NOT_FOUND:
                    errorString = Resources.WrapperErrorCodeConfigMachineIDNotFoundStr;
                    break;

                case DataCollectionWrapper.Enum_DataManager_Wrapper_Error.DM_ERROR_CONFIG_FILE_NOT_FOUND:
                    errorString = Resources.WrapperErrorCodeConfigFileNotFoundStr;
                    break;

                case DataCollectionWrapper.Enum_DataManager_Wrapper_Error.DM_ERROR_EC_EXCEPTION_THROWN:
                    errorString = Resources.WrapperErrorCodeECInitException;
                    break;
            }

            return errorString;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Brings the service up in a fixed order: MQTT broker, library paths and machine id, the
        /// publisher ini file, library initialization, COM port detection, alert lists, hub
        /// connection, local database, hub readiness, firmware version, idle detection, client id,
        /// settings push, alert hooks, history buffers and finally the polling thread. Each of the
        /// three early returns leaves the thread unstarted, so nothing is polled or drained, though
        /// m_CommandQueue already exists and accepts commands.
        /// </summary>
        public static void Initialize()
        {
            double[] data = new double[7];
            DataCollectionWrapper.Enum_DataManager_Wrapper_Error error_code;
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "DataCollectionWrapperInterface::Initialize()");
            try
            {
                // The outer catch takes an InvalidOperationException from the broker check itself;
                // failures to start or wait for the service are caught and logged by the inner
                // handler. WaitForStatus has no timeout, so Initialize blocks until the service
                // reports Running.
                if (!CS_PulseEC_Interface.EdgeClientTools.IsMqttBrokerRunning())
                {
                    try
                    {
                        System.ServiceProcess.ServiceController service = new System.ServiceProcess.ServiceController();
                        service.ServiceName = "mosquitto";
                        service.Start();
                        service.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running);
                    }
                    catch (Exception ex)
                    {
                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "ERROR starting mosquitto service {0}", ex.Message);
                    }
                }
            }
            catch (System.InvalidOperationException)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Could not start the MQTT Broker Mosquitto service.");
            }

            // 3000 / 100 gives 30 passes of ReadDataThread between countdown reloads.
            m_reconnectCounter = (uint)(RECONNECT_COUNTER_DIVIDEND / SLEEP_TIME_READ_DATA_THREAD);
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "reconnect counter = {0}", m_reconnectCounter);

            // A new list on each call, so any commands still queued from an earlier run are
            // discarded.
            m_CommandQueue = new List<commandQueueItem>();

            CollectionLibraryInterface.SetConfigFilePathWrapper(Tools.DataCollectionLibraryConfigFilePath);
             
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Set Library Logging file path if Enabled");
            if (Tools.DataCollectionLibraryLoggingEnable)
            {
                CollectionLibraryInterface.SetLogFilePathWrapper(Tools.DataCollectionLibraryLogFilePath, Tools.DataCollectionLibraryLoggingLevel);
            }

            CollectionLibraryInterface.SetMachineIDWrapper(Tools.SerialNumberStr);

            // Write the ini file
	        string pulse_publish_ini = "";
            try
            {
                // The publisher ini file is written only when missing, so the generated client
                // GUID and its log file name stay the same across restarts; only an exception
                // while locating or writing it stops initialization.
                pulse_publish_ini = System.IO.Path.Combine(Tools.ConfigAppService.ConfigDirectory, "ec_pulse_publisher.ini");
	            if (!System.IO.File.Exists(pulse_publish_ini))
	            {
	                // The GUID serves both as the ClientId and as the base name of the publisher's
	                // log file in the config directory.
	                string edgeClientGuid = System.Guid.NewGuid().ToString();
	                string publishLogFile = System.IO.Path.Combine(Tools.ConfigAppService.ConfigDirectory, edgeClientGuid + ".txt");

	                List<string> lines = new List<string>();
	                lines.Add("[EdgeClient]");
	                lines.Add("ClientName=EC_PULSE_PUBLISHER");
	                lines.Add("ClientId=" + edgeClientGuid);
	                lines.Add("LogLevel=0");
	                lines.Add("LogFile=" + publishLogFile);
	                lines.Add("LogType=Console|File");
	                lines.Add("GlobalConfigFile=ec_pulse_publisher.xml");
	                lines.Add("BundleDirectory=bundles");
	                lines.Add("CodeCacheDirectory=codeCache");

	                System.IO.File.WriteAllLines(pulse_publish_ini, lines);
	            }
	        }
	        catch (Exception)
	        {
	            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "FAILED finding or creating ec_pulse_publisher.ini file - cannot continue!");
	            return; // Client will not be able to connect to message bus w/o config file
	        }

            //Need to construct the Hub.db file path
            string Hub_db_file_path = "";
            try
            {
                // Path.Combine throws for a null directory or invalid path characters, in which
                // case initialization stops here.
                Hub_db_file_path = System.IO.Path.Combine(Tools.ConfigAppService.ConfigDirectory, "Hub.db");
            }
            catch (Exception e)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "FAILED to construct Hub.db path because: " + System.Environment.NewLine + e.Message);
                return;
            }

            DataCollectionWrapper.Enum_DataManager_Wrapper_Error errorInit = CollectionLibraryInterface.InitializeLibraryWrapper(pulse_publish_ini, Hub_db_file_path);


            // On failure the message is built from the localized prefix, the mapped code text and,
            // for an exception inside the library, its last error message; Initialize then returns
            // before any hub connection.
            if (errorInit != DataCollectionWrapper.Enum_DataManager_Wrapper_Error.DM_ERROR_NONE)
            {
                string initError = Resources.WrapperErrorCodeLibInitFailedStr;
                initError += " " + convertErrorEnumToString(errorInit);
                if (errorInit == DataCollectionWrapper.Enum_DataManager_Wrapper_Error.DM_ERROR_EC_EXCEPTION_THROWN)
                {
                    string extraError = CollectionLibraryInterface.GetLastErrorMessageWrapper();
                    initError += Environment.NewLine + extraError;
                }
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, initError);
                return;          //Init failed..exit
            }

            //10-feb-16 COM port detection here sets the flag so we need to force HUB connection to deal race condition upon startup
            //with USB detection spanning both ProgramDisplay and DataCollectionWrapper classes
            int hub_com_port = Tools.FindHubComPortNumber();
            // When the hub is found its port overrides the stored one, so the equality test below
            // takes the first branch and connects to it; the system settings push later in this
            // method records the new port in the stream.
            if (hub_com_port > 0)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Found HUB device COM port {0}", hub_com_port);

                m_HubAttached = true;

                //When multiple Hub's are attached, the json setting differs from Hub to Hub
                if (hub_com_port != Tools.SerialPortId)
                {
                    Tools.SerialPortId = hub_com_port;
                }
            }

            // If loading throws, the lists keep their previous contents, empty on a first run, and
            // m_alerts_interface is set only if its constructor succeeded; the exception is only
            // logged.
            try
            {
                m_alerts_interface = new AlertsInterface();
                m_subscribers_list = m_alerts_interface.xml_load_subscribers();
                m_providers_list = m_alerts_interface.xml_load_providers();

            }
            catch (Exception e)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Subscriber exception: {0}", e.Message);
            }

            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Finished loading subscriber info");

            // True when the detected port was copied in above; when no hub was detected it holds
            // only if the stored port equals the detection result. Otherwise AllowDifferentCOMPort
            // decides whether the stored port is tried anyway, and a successful connect there also
            // sets m_HubAttached so reconnects work for that port.
            if (Tools.SerialPortId == hub_com_port)
            {
                error_code = CollectionLibraryInterface.ConnectWrapper(Tools.SerialPortId);
                if (error_code != DataCollectionWrapper.Enum_DataManager_Wrapper_Error.DM_ERROR_NONE)
                {
                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Initialize() Failed to connect to COM port {0}", Tools.SerialPortId);

                    m_Connected = false;        //Detect loss connection and re-connect within main program thread
                }
                else
                {
                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Initialize() Successful connect to COM port {0}", Tools.SerialPortId);
                    m_Connected = true;
                }
            }
            else
            {
                if (Tools.AllowDifferentCOMPort == false)
                {
                    m_Connected = false;
                }
                else
                {
                    error_code = CollectionLibraryInterface.ConnectWrapper(Tools.SerialPortId);
                    if (error_code != DataCollectionWrapper.Enum_DataManager_Wrapper_Error.DM_ERROR_NONE)
                    {
                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Failed to connect to non USB COM port {0}", Tools.SerialPortId);
                        m_Connected = false;        //Detect loss connection and re-connect within main program thread
                    }
                    else
                    {
                        m_HubAttached = true;       //This will enable detection of the right port loss event
                        m_Connected = true;
                    }
                }
            }

            //10-feb-16 Now Connect to SQLite data base
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Try connecting to Local Database");
            // A database failure is only logged; initialization continues.
            error_code = CollectionLibraryInterface.ConnectLocalDatabaseWrapper();
            if (error_code != DataCollectionWrapper.Enum_DataManager_Wrapper_Error.DM_ERROR_NONE)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Failed to connect to database!");
            }

            // Returns false at once when no connection was made above, so this wait costs up to 25
            // s only with an open connection.
            if (isHubReady() == false)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Initialize() Hub Not Ready within 25 seconds!");
            }

            // Without a connection the localized default version text is kept; with one, the
            // version is requested and read back after a fixed 2 s.
            string versionStr = Resources.FirmwareVersionStr;
            if (m_Connected)
            {
                CollectionLibraryInterface.SendFirmwareCommandWrapper("V\n");
                System.Threading.Thread.Sleep(2000);
                versionStr = CollectionLibraryInterface.GetFirmwareVersionWrapper();
            }

            Tools.FirmwareVersion = versionStr;

            string debounceDetectLevel = Tools.IdleOrRunningDetectLevel;
            string debounceDetectTimeout = Tools.IdleOrRunningDetectTimeout;
            // Sent whether or not the hub is connected; the stored level and timeout strings go
            // out as they are, so 5 and 30 give "IDLE,5,30" followed by a newline.
            string controlString = string.Format("IDLE,{0},{1}\n", debounceDetectLevel, debounceDetectTimeout);
            CollectionLibraryInterface.SendFirmwareCommandWrapper(controlString);

            //30-SEPT -- Get my client ID
            CollectionLibraryInterface.ECGetClientIDWrapper(ref m_edgeclient_id);

            //28-sep -- send data to mqtt! re-factor, called inside this function, need
            updateSensorSettings(true);

            //Write system settings
            writeSystemSettingsFromJSONtoEC();
            // These pushes and the sensor push just before run after ECGetClientIDWrapper because
            // every stream write is addressed by m_edgeclient_id, empty until then; the advanced
            // settings go last so they carry the firmware version read above.
            writeAdvancedSettingsFromJSONtoEC();

            //refresh manually, no notification
            CollectionLibraryInterface.ECDidSettingsChangeWrapper();

            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "Start ReadDataThread");   
            //AFTER successful connection, start the Server Connected endless thread
            AlertsNotification.Initialize();
            // Attached before the polling thread starts, so a test notification handled on its
            // first pass can already report completion through
            // AlertsNotification_OnAlertSendComplete.
            AlertsNotification.SendCompletedCallback += new AlertsNotification.OnSendCompleteEventHandler(AlertsNotification_OnAlertSendComplete);

            //Allocate and initialize memory for history data np history data
            m_historyAccelDataBuffer = new double[MAX_ARRAY_SIZE][];
            // Every row is allocated up front so GetHistoryWrapper can fill rows by index:
            // MAX_ARRAY_SIZE rows of four doubles for accelerometer history and of one double for
            // the other sensors.
            for (int i = 0; i < MAX_ARRAY_SIZE; i++)
            {
                m_historyAccelDataBuffer[i] = new double[4];
            }

            m_historyDataBuffer = new double[MAX_ARRAY_SIZE][];
            for (int i = 0; i < MAX_ARRAY_SIZE; i++)
            {
                m_historyDataBuffer[i] = new double[1];
            }

            m_timestampBuffer = new string[MAX_ARRAY_SIZE];

            // Started last, once the queue, client id, alert hooks and buffers it uses are all in
            // place.
            ReadSensorDataThread = new System.Threading.Thread(new System.Threading.ThreadStart(ReadDataThread));
            ReadSensorDataThread.Start();
        }

        /// <summary>
        /// Queues a tare and then a clear command; ProcessCommandQueue sends them in that order,
        /// and only if the hub is connected when they are processed.
        /// </summary>
        public static void tareSensors()
        {
            QueueCommand(COMMAND_TYPE.PROTOCOL_COMMAND, PROTOCOL_COMMAND_ID.TARE_CMD, Event_ID.NoEvent, "", "", "", "");
            QueueCommand(COMMAND_TYPE.PROTOCOL_COMMAND, PROTOCOL_COMMAND_ID.CLR_CMD, Event_ID.NoEvent, "", "", "", "");
        }

        //Not implemented
        public static string getDebugMessage()
        {
            return "";
        }
        #endregion

        #region Misc
        /// <summary>
        /// Checks only the shape of a timestamp: splitting on '-', ':', ' ' and '.' into at most
        /// seven parts must give exactly seven, with a four-character first part. The layout
        /// QueueCommand writes, yyyy-MM-dd HH:mm:ss.fff, passes, while a date alone gives three
        /// parts and fails. No field is range-checked, and a null string throws in Split and yields
        /// false.
        /// </summary>
        private static bool isValidTime(string t_time_stamp)
        {
            string[] delimiterChars = new string[] { "-", ":", " ", "." };
            string[] words;

            try
            {
                // With a limit of 7 the seventh part keeps any remaining separators, so a string
                // with extra fields after the fraction still yields seven parts.
                words = t_time_stamp.Split(delimiterChars, 7, StringSplitOptions.None);

                //YYYY-MM-DD HH:MM:SS.ssss -- x.Length=7 if valid format

                if ((words.Count() != 7) || (words[0].Length != 4))
                {
                    return false;           //Invalid date time string across calendar date boundary
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Asks the library for the event history. The range from the edge-client history request
        /// is used when both ends pass isValidTime; otherwise the overload without a range is
        /// called. The outcome is only logged, with no-records reported apart from other errors.
        /// </summary>
        private static void get_history_log()
        {
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Calling GetHistoryLogWrapper() to read event log data");
            DataCollectionWrapper.Enum_DataManager_Wrapper_Error error_code;
           

            DataCollectionWrapper.HistoryRequestParams history_params = new DataCollectionWrapper.HistoryRequestParams();
            CollectionLibraryInterface.ECReadHistoryRequestParams(m_edgeclient_id, ref history_params);

            if (isValidTime(history_params.start_time) && isValidTime(history_params.end_time))
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Calling GetHistoryLogWrapper() with start time {0} end time {1}", history_params.start_time, history_params.end_time);
                error_code = CollectionLibraryInterface.GetEventHistoryLogWrapper(MachineID, history_params.start_time, history_params.end_time);
            }
            else
            {
                error_code = CollectionLibraryInterface.GetEventHistoryLogWrapper(MachineID);
            }

            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Returned from GetHistoryLogWrapper() to read event log data");

            if (error_code == DataCollectionWrapper.Enum_DataManager_Wrapper_Error.DM_ERROR_EVENT_READ_NO_RECORDS)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "GetHistoryLogWrapper() read no even history data");
            }

            else if (error_code != DataCollectionWrapper.Enum_DataManager_Wrapper_Error.DM_ERROR_NONE)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "GetHistoryLogWrapper() returned error {0}", error_code);
            }

            else
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "GetHistoryLogWrapper() returned success!");
            }
        }

        /// <summary>
        /// Turns a raw status word into one ErrorEnum for the given sensor type. Nothing is
        /// reported unless at least one of the warning, critical or disconnected bits is set. Where
        /// a type checks the disconnected bit it overrides everything, and critical wins over
        /// warning. For example a humidity status of 2 | 64 = 66 gives HUMIDITY_HIGH_CRITICAL,
        /// while 2 alone gives HUMIDITY_LOW_CRITICAL. Types without a case return NO_ERROR.
        /// </summary>
        private static ErrorEnum getErrorCodeFromSensorStatus(int t_sensor_status, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type t_sensor_type, uint t_sensor_id)
        {
            ErrorEnum e_code = ErrorEnum.NO_ERROR;

            // 11 = 1 + 2 + 8, the three ErrorEnumCommonSensor bits; a system-status word passes
            // this gate only if one of them is set alongside the I2C bits 32 and 64 tested below.
            if ((t_sensor_status & 11) == 0)
                return e_code;

            switch (t_sensor_type)
            {
                case DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS:

                    // Sensor number 0 is reported as ZRAM and any other number as BASE. The three
                    // ifs run in sequence, so with several bits set the last match wins: status 3
                    // gives ZRAM_CRITICAL and 11 gives ZRAM_DISCONNECTED.
                    if (t_sensor_id == 0)       //ENGINE
                    {
                        if ((t_sensor_status & (int)ErrorEnumCommonSensor.SENSOR_WARNING) != 0)
                            e_code = ErrorEnum.ZRAM_WARNING;

                        if ((t_sensor_status & (int)ErrorEnumCommonSensor.SENSOR_CRITICAL) != 0)
                            e_code = ErrorEnum.ZRAM_CRITICAL;

                        if ((t_sensor_status & (int)ErrorEnumCommonSensor.SENSOR_DISCONNECTED) != 0)
                            e_code = ErrorEnum.ZRAM_DISCONNECTED;
                    }

                    else    //One measured with error status
                    {
                        if ((t_sensor_status & (int)ErrorEnumCommonSensor.SENSOR_WARNING) != 0)
                            e_code = ErrorEnum.BASE_WARNING;

                        if ((t_sensor_status & (int)ErrorEnumCommonSensor.SENSOR_CRITICAL) != 0)
                            e_code = ErrorEnum.BASE_CRITICAL;

                        if ((t_sensor_status & (int)ErrorEnumCommonSensor.SENSOR_DISCONNECTED) != 0)
                            e_code = ErrorEnum.BASE_DISCONNECTED;
                    }
                    break;

                case DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS:

                    //Do critcal before warning!
                    if ((t_sensor_status & (int)ErrorEnumCommonSensor.SENSOR_CRITICAL) != 0)
                    {
                        if ((t_sensor_status & (int)ErrorEnumCommonHighLowSensor.HIGH_CRITICAL) != 0)
                            e_code = ErrorEnum.HUMIDITY_HIGH_CRITICAL;
                        else
                            e_code = ErrorEnum.HUMIDITY_LOW_CRITICAL;

                    }
                    else if ((t_sensor_status & (int)ErrorEnumCommonSensor.SENSOR_WARNING) != 0)
                    {
                        if ((t_sensor_status & (int)ErrorEnumCommonHighLowSensor.HIGH_WARNING) != 0)
                            e_code = ErrorEnum.HUMIDITY_HIGH_WARNING;
                        else
                            e_code = ErrorEnum.HUMIDITY_LOW_WARNING;
                    }

                    if ((t_sensor_status & (int)ErrorEnumCommonSensor.SENSOR_DISCONNECTED) != 0)
                        e_code = ErrorEnum.HUMIDITY_DISCONNECTED;

                    break;

                case DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS:
                    // Only the specific temperature bits decide the code, and the first match in
                    // this chain wins. For example 2 | 64 | 16 = 82 gives TEMP_HIGH_CRITICAL, 1 |
                    // 32 = 33 gives TEMP_LOW_WARNING, and a status of 1 alone matches nothing and
                    // stays NO_ERROR.
                    if ((t_sensor_status & (int)ErrorEnumTempSensor.TEMP_LOW_CRITICAL) != 0)
                        e_code = ErrorEnum.TEMP_LOW_CRITICAL;
                    else if ((t_sensor_status & (int)ErrorEnumTempSensor.TEMP_HIGH_CRITICAL) != 0)
                        e_code = ErrorEnum.TEMP_HIGH_CRITICAL;
                    else if ((t_sensor_status & (int)ErrorEnumTempSensor.TEMP_SWING_60_CRITICAL) != 0)
                        e_code = ErrorEnum.TEMP_SWING_1_HR_CRITICAL;
                    else if ((t_sensor_status & (int)ErrorEnumTempSensor.TEMP_SWING_24_CRITICAL) != 0)
                        e_code = ErrorEnum.TEMP_SWING_24_HR_CRITICAL;
                    else if ((t_sensor_status & (int)ErrorEnumTempSensor.TEMP_HIGH_WARNING) != 0)
                        e_code = ErrorEnum.TEMP_HIGH_WARNING;
                    else if ((t_sensor_status & (int)ErrorEnumTempSensor.TEMP_LOW_WARNING) != 0)
                        e_code = ErrorEnum.TEMP_LOW_WARNING;

                    if ((t_sensor_status & (int)ErrorEnumCommonSensor.SENSOR_DISCONNECTED) != 0)
                        e_code = ErrorEnum.TEMP_DISCONNECTED;

                    break;

                case DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS:
                    //Do critcal before warning!
                    if ((t_sensor_status & (int)ErrorEnumCommonSensor.SENSOR_CRITICAL) != 0)
                    {
                        if ((t_sensor_status & (int)ErrorEnumCommonHighLowSensor.HIGH_CRITICAL) != 0)
                            e_code = ErrorEnum.AIRPRESSURE_HIGH_CRITICAL;
                        else
                            e_code = ErrorEnum.AIRPRESSURE_LOW_CRITICAL;
                    }
                    else if ((t_sensor_status & (int)ErrorEnumCommonSensor.SENSOR_WARNING) != 0)
                    {
                        if ((t_sensor_status & (int)ErrorEnumCommonHighLowSensor.HIGH_WARNING) != 0)
                            e_code = ErrorEnum.AIRPRESSURE_HIGH_WARNING;
                        else
                            e_code = ErrorEnum.AIRPRESSURE_LOW_WARNING;
                    }

                    if ((t_sensor_status & (int)ErrorEnumCommonSensor.SENSOR_DISCONNECTED) != 0)
                        e_code = ErrorEnum.AIRPRESSURE_DISCONNECTED;

                    break;

                case DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS:
                    //Do critcal before warning!
                    if ((t_sensor_status & (int)ErrorEnumCommonSensor.SENSOR_CRITICAL) != 0)
                    {
                        if ((t_sensor_status & (int)ErrorEnumCommonHighLowSensor.HIGH_CRITICAL) != 0)
                            e_code = ErrorEnum.LUMINANCE_HIGH_CRITICAL;
                        else
                            e_code = ErrorEnum.LUMINANCE_LOW_CRITICAL;
                    }
                    else if ((t_sensor_status & (int)ErrorEnumCommonSensor.SENSOR_WARNING) != 0)
                    {
                        if ((t_sensor_status & (int)ErrorEnumCommonHighLowSensor.HIGH_WARNING) != 0)
                            e_code = ErrorEnum.LUMINANCE_HIGH_WARNING;
                        else
                            e_code = ErrorEnum.LUMINANCE_LOW_WARNING;
                    }

                    if ((t_sensor_status & (int)ErrorEnumCommonSensor.SENSOR_DISCONNECTED) != 0)
                        e_code = ErrorEnum.LUMINANCE_DISCONNECTED;

                    break;

                case DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_SYSTEM_STATUS_CS:

                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "getErrorCodeFromSensorStatus HEX_SYSTEM_STATUS_CS code = {0}", t_sensor_status);

                    // Lockup is tested before the I2C critical bit, so a status carrying both
                    // reports I2C_LOCKUP_ERROR.
                    if ((t_sensor_status & (int)ErrorEnumSystemStatus.SYSTEM_STATUS_I2C_LOCKUP) != 0)
                    {
                        e_code = ErrorEnum.I2C_LOCKUP_ERROR;
                    }
                    else if ((t_sensor_status & (int)ErrorEnumSystemStatus.SYSTEM_STATUS_I2C_CRITICAL) != 0)
                    {
                        e_code = ErrorEnum.I2C_ERROR;
                    }

                    break;
            }

            return e_code; //End switch statement            
        }

        /// <summary>
        /// Maps a decoded status to the event to save, passing the sensor number as param0 text.
        /// Disconnect events are queued only while ConnectedToHub is true, and the ZRAM, air
        /// pressure and luminance ones also require that sensor to be marked installed; the ZRAM
        /// disconnect carries no sensor number. Codes without a case, including NO_ERROR, queue
        /// nothing.
        /// </summary>
        private static void queueEvent(ErrorEnum statusError, uint sensor_number)
        {
            switch (statusError)
            {
                case ErrorEnum.BASE_WARNING:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorBaseWarning, sensor_number.ToString(), "", "", "");
                    break;
                    
                case ErrorEnum.HUMIDITY_LOW_WARNING:
                case ErrorEnum.HUMIDITY_HIGH_WARNING:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorHumidityWarning, sensor_number.ToString(), "", "", "");
                    break;
                    
                case ErrorEnum.TEMP_HIGH_WARNING:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorTempHighWarning, sensor_number.ToString(), "", "", "");
                    break;
                    
                case ErrorEnum.TEMP_LOW_WARNING:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorTempLowWarning, sensor_number.ToString(), "", "", "");
                    break;

                case ErrorEnum.AIRPRESSURE_HIGH_WARNING:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorAirPressureHighWarning, sensor_number.ToString(), "", "", "");
                    break;

                case ErrorEnum.AIRPRESSURE_LOW_WARNING:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorAirPressureLowWarning, sensor_number.ToString(), "", "", "");
                    break;

                case ErrorEnum.LUMINANCE_HIGH_WARNING:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorLuminanceHighWarning, sensor_number.ToString(), "", "", "");
                    break;

                case ErrorEnum.LUMINANCE_LOW_WARNING:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorLuminanceLowWarning, sensor_number.ToString(), "", "", "");
                    break;

                case ErrorEnum.TEMP_SWING_1_HR_CRITICAL:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorTempSwing1HrCritical, sensor_number.ToString(), "", "", "");
                    break;
                    
                case ErrorEnum.ZRAM_WARNING:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorZRamWarning, sensor_number.ToString(), "", "", "");
                    break;
                    

                case ErrorEnum.BASE_CRITICAL:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorBaseCritical, sensor_number.ToString(), "", "", "");
                    break;

                case ErrorEnum.HUMIDITY_LOW_CRITICAL:
                case ErrorEnum.HUMIDITY_HIGH_CRITICAL:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorHumidityCritical, sensor_number.ToString(), "", "", "");
                    break;

                case ErrorEnum.TEMP_HIGH_CRITICAL:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorTempHighCritical, sensor_number.ToString(), "", "", "");
                    break;

                case ErrorEnum.TEMP_LOW_CRITICAL:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorTempLowCritical, sensor_number.ToString(), "", "", "");
                    break;

                case ErrorEnum.AIRPRESSURE_HIGH_CRITICAL:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorAirPressureHighCritical, sensor_number.ToString(), "", "", "");
                    break;

                case ErrorEnum.AIRPRESSURE_LOW_CRITICAL:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorAirPressureLowCritical, sensor_number.ToString(), "", "", "");
                    break;

                case ErrorEnum.LUMINANCE_HIGH_CRITICAL:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorLuminanceHighCritical, sensor_number.ToString(), "", "", "");
                    break;

                case ErrorEnum.LUMINANCE_LOW_CRITICAL:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorLuminanceLowCritical, sensor_number.ToString(), "", "", "");
                    break;

                case ErrorEnum.TEMP_SWING_24_HR_CRITICAL:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorTempSwing24HrCritical, sensor_number.ToString(), "", "", "");
                    break; 
                    
                case ErrorEnum.ZRAM_CRITICAL:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SensorZRamCritical, sensor_number.ToString(), "", "", "");
                    break;

                case ErrorEnum.ZRAM_DISCONNECTED:

                    if (ConnectedToHub)
                    {
                        if (Tools.ZramInstalled == false)
                            break;

                        QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.ZRamDisconnected, "", "", "", "");
                        break;
                    }
                    break;
                    
                case ErrorEnum.BASE_DISCONNECTED:

                    if (ConnectedToHub)
                    {
                        QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.BaseDisconnected, sensor_number.ToString(), "", "", "");
                        break;
                    }
                    break;
                    
                case ErrorEnum.TEMP_DISCONNECTED:

                    if (ConnectedToHub)
                    {
                        QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.TempDisconnected, sensor_number.ToString(), "", "", "");
                        break;
                    }
                    break;

                case ErrorEnum.HUMIDITY_DISCONNECTED:
                    if (ConnectedToHub)
                    {
                        QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.HumidityDisconnected, sensor_number.ToString(), "", "", "");
                        break;
                    }
                    break;

                case ErrorEnum.AIRPRESSURE_DISCONNECTED:

                    if (ConnectedToHub)
                    {
                        if (Tools.AirPressureInstalled == false)
                            break;

                        QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.AirPressureDisconnected, sensor_number.ToString(), "", "", "");
                        break;
                    }
                    break;

                case ErrorEnum.LUMINANCE_DISCONNECTED:

                    if (ConnectedToHub)
                    {
                        if (Tools.LuminanceInstalled == false)
                            break;

                        QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.LuminanceDisconnected, sensor_number.ToString(), "", "", "");
                        break;
                    }
                    break;

                case ErrorEnum.I2C_ERROR:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.I2CError, "", "", "", "");
                    break;

                case ErrorEnum.I2C_LOCKUP_ERROR:
                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.I2CLockupError, "", "", "", "");
                    break;
            }

        }

        /// <summary>
        /// Polls one sensor's current reading and queues an event when its decoded status differs
        /// from the one last stored for that type and sensor number. A failed read returns before
        /// the stored status is touched. A change back to NO_ERROR is logged and stored but queues
        /// nothing, so the next entry into an error counts as a change and is queued again. Types
        /// without a case here never queue.
        /// </summary>
        private static void handleSensorStatusChanges(DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type sensor_type, uint sensor_number)
        {
            double data = 0;
            int sensor_status = 0;
            string time_stamp = "";

            DataCollectionWrapper.Enum_DataManager_Wrapper_Error errorResult = CollectionLibraryInterface.GetCurrentWrapper(MachineID, sensor_number, sensor_type, ref data, ref time_stamp, ref sensor_status);

            if (errorResult != DataCollectionWrapper.Enum_DataManager_Wrapper_Error.DM_ERROR_NONE || errorResult == DataCollectionWrapper.Enum_DataManager_Wrapper_Error.DM_ERROR_EVENT_READ_NO_RECORDS)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "handleSensorStatusChanges ERROR CODE = {0}", errorResult);
                return;
            }

            ErrorEnum statusError = getErrorCodeFromSensorStatus(sensor_status, sensor_type, sensor_number);
            bool queue_event = false;

            switch (sensor_type)
            {
                case DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS:
                    // sensor_number indexes a four-entry array, so only 0 to 3 are valid here;
                    // ReadDataThread passes 0 and 1.
                    if (m_pressure_sensor_last_status[sensor_number] != statusError)
                    {
                        // The log shows sensor numbers one-based, so sensor 0 appears as 1.
                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Pressure Sensor {0}  = {1}, status error = {2}, time: {3}", (sensor_number + 1), data, statusError, time_stamp);
                        m_pressure_sensor_last_status[sensor_number] = statusError;
                        queue_event = true;
                    }
                    break;
                case DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS:
                    if (m_light_sensor_last_status[sensor_number] != statusError)
                    {
                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "ALS Sensor {0}  = {1}, status error = {2}, time: {3}", (sensor_number + 1), data, statusError, time_stamp);
                        m_light_sensor_last_status[sensor_number] = statusError;
                        queue_event = true;
                    }
                    break;
                case DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS:
                    if (m_temp_sensor_last_status[sensor_number] != statusError)
                    {
                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Temperature Sensor {0} = {1}, status error = {2}, time: {3}", (sensor_number + 1), data, statusError, time_stamp);
                        m_temp_sensor_last_status[sensor_number] = statusError;
                        queue_event = true;
                    }
                    break;

                case DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS:
                    if (m_humidity_sensor_last_status[sensor_number] != statusError)
                    {
                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Humidity Sensor {0} = {1}, status error = {2}, time: {3}", (sensor_number + 1), data, statusError, time_stamp);
                        m_humidity_sensor_last_status[sensor_number] = statusError;
                        queue_event = true;
                    }
                    break;

                case DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS:
                    if (m_accel_sensor_last_status[sensor_number] != statusError)
                    {
                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Accel Sensor {0} = {1}, status error = {2}, time: {3}", (sensor_number + 1), data, statusError, time_stamp);
                        m_accel_sensor_last_status[sensor_number] = statusError;
                        queue_event = true;
                    }
                    break;

                case DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_SYSTEM_STATUS_CS:
                    if (m_system_last_status != statusError)
                    {
                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "System status error = {0} time: {1}", statusError, time_stamp);
                        m_system_last_status = statusError;
                        queue_event = true;
                    }
                    break;
            }

            //Must do this after the time stamp update occurs!
            if (queue_event && statusError != DataCollectionWrapperInterface.ErrorEnum.NO_ERROR)
            {
                // Queued after the stored status has been updated, so the same state on the next
                // poll is recognised as unchanged and is not queued twice.
                queueEvent(statusError, sensor_number);
            }
        }

        /// <summary>
        /// Compares the settings now in the edge-client stream for one sensor with the values still
        /// in the JSON store, and queues a settings-changed event carrying the stream values when
        /// any differ. saveAllSettingsToJSON calls it before overwriting the JSON, which is what
        /// lets the comparison see the old values. t_sensor_number receives the same 1 or 2 the
        /// writers use.
        /// </summary>
        private static void queueSettingChangeEvents(SensorType t_sensor_type, int t_sensor_number)
        {
            float interval_one = 0;
            float interval_two = 0;
            float interval_three = 0;
            float interval_four = 0;
            float accel_upper_threshold = 0;
            float accel_lower_threshold = 0;
            float swing_1hr_threshold = 0;
            float swing_24hr_threshold = 0;
            float warning_lower_threshold = 0;
            float warning_upper_threshold = 0;
            float critical_lower_threshold = 0;
            float critical_upper_threshold = 0;
            int sample_rate = 0;
            int duration = 0;

            Event_ID event_type = Event_ID.NoEvent;

            switch (t_sensor_type)
            {
                // The base accelerometer compares only the two high thresholds; its rate is read
                // but not compared.
                case SensorType.ACCEL_BASE:
                    CollectionLibraryInterface.ECReadSensorSettingsWrapper(m_edgeclient_id, t_sensor_number, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS,
                                                                    ref interval_one, ref interval_two, ref interval_three, ref interval_four, ref sample_rate);

                    critical_upper_threshold = (float)System.Convert.ToDouble(Tools.GetSensorValue(_criticalHighKey, t_sensor_type.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                    warning_upper_threshold = (float)System.Convert.ToDouble(Tools.GetSensorValue(_warningHighKey, t_sensor_type.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                    // The JSON values are converted to float before comparing, matching the float
                    // precision of the stream values, so 1.1 stored in JSON compares equal to 1.1f
                    // from the stream.
                    if ((critical_upper_threshold != interval_one) || (interval_two != warning_upper_threshold))
                    {
                        // The payload is interval one, interval two and the rate joined by commas,
                        // for example "5,3,1"; this float-to-string conversion uses the thread's
                        // current culture, unlike the invariant formatting of the firmware lines.
                        string accel_update = interval_one + "";          //GetCritical AFTER GetWarning)(See HEX_NEXT)
                        accel_update += ("," + interval_two);
                        accel_update += ("," + sample_rate);
                        QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SettingsChangedBase, accel_update, "", "", "");
                    }


                    break;

                case SensorType.ACCEL_RAM:
                    CollectionLibraryInterface.ECReadSensorSettingsWrapper(m_edgeclient_id, t_sensor_number, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS,
                                                                    ref interval_one, ref interval_two, ref interval_three, ref interval_four, ref sample_rate);

                    //Must read back ORIGINAL critical value since KVP overwrite wit new critical value already HEX_NEXT
                    critical_upper_threshold = (float)System.Convert.ToDouble(Tools.GetSensorValue(_criticalHighKey, t_sensor_type.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                    warning_upper_threshold = (float)System.Convert.ToDouble(Tools.GetSensorValue(_warningHighKey, t_sensor_type.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                    duration = System.Convert.ToInt32(Tools.GetSensorValue(_param1Key, t_sensor_type.ToString()));

                    // The ZRAM sensor also compares the stream rate with Param1 read as a whole
                    // number.
                    if ((critical_upper_threshold != interval_one) || (interval_two != warning_upper_threshold) || (sample_rate != duration))
                    {
                        string accel_update = interval_one + "";          //GetCritical AFTER GetWarning (See HEX_NEXT)
                        accel_update += ("," + interval_two);
                        accel_update += ("," + sample_rate);
                        QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SettingsChangedZRam, accel_update, "", "", "");
                    }


                    break;

                case SensorType.TEMPERATURE:
                    event_type = Event_ID.SettingsChangedTemp;
                    // This read fills, in order, critical high, warning high, critical low,
                    // warning low, the 1-hour swing, the 24-hour swing and the rate; the accel_*
                    // names hold the two swings here.
                    CollectionLibraryInterface.ECReadSettingsTemperatureWrapper(m_edgeclient_id, t_sensor_number, ref interval_one, ref interval_two, ref interval_three, ref interval_four, ref accel_upper_threshold, ref accel_lower_threshold, ref sample_rate);

                    //Must read back ORIGINAL critical value since KVP overwrite wit new critical value already HEX_NEXT
                    swing_1hr_threshold = (float)System.Convert.ToDouble(Tools.GetSensorValue(_param0Key, t_sensor_type.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                    swing_24hr_threshold = (float)System.Convert.ToDouble(Tools.GetSensorValue(_param1Key, t_sensor_type.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                    duration = System.Convert.ToInt32(Tools.GetSensorValue(_param2Key, t_sensor_type.ToString()));

                    critical_upper_threshold = (float)System.Convert.ToDouble(Tools.GetSensorValue(_criticalHighKey, t_sensor_type.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                    warning_upper_threshold = (float)System.Convert.ToDouble(Tools.GetSensorValue(_warningHighKey, t_sensor_type.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                    critical_lower_threshold = (float)System.Convert.ToDouble(Tools.GetSensorValue(_criticalLowKey, t_sensor_type.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                    warning_lower_threshold = (float)System.Convert.ToDouble(Tools.GetSensorValue(_warningLowKey, t_sensor_type.ToString()), System.Globalization.CultureInfo.InvariantCulture);

                    if ((critical_upper_threshold != interval_one) || (interval_two != warning_upper_threshold) || (interval_three != critical_lower_threshold) || (interval_four != warning_lower_threshold) || (sample_rate != duration) ||
                        (accel_lower_threshold != swing_24hr_threshold) || (accel_upper_threshold != swing_1hr_threshold))
                    {
                        string tempAccelUpdate = interval_one + "";          //GetCritical AFTER GetWarning (See HEX_NEXT)
                        tempAccelUpdate += ("," + interval_two);
                        tempAccelUpdate += ("," + interval_three);
                        tempAccelUpdate += ("," + interval_four);
                        tempAccelUpdate += ("," + sample_rate);

                        // The two swings travel as a separate second parameter, for example "2,5".
                        string tempTempUpdate = accel_upper_threshold + "";
                        tempTempUpdate += ("," + accel_lower_threshold);

                        QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, Event_ID.SettingsChangedTemp, tempAccelUpdate, tempTempUpdate, "", "");
                    }
                    break;

                case SensorType.AIRPRESSURE:
                    event_type = Event_ID.SettingsChangedAirPressure;

                    CollectionLibraryInterface.ECReadSensorSettingsWrapper(m_edgeclient_id, t_sensor_number, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS,
                                                                            ref interval_one, ref interval_two, ref interval_three, ref interval_four, ref sample_rate);
                    break;

                case SensorType.LUMINANCE:
                    event_type = Event_ID.SettingsChangedLuminance;

                    CollectionLibraryInterface.ECReadSensorSettingsWrapper(m_edgeclient_id, t_sensor_number, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS,
                                                                            ref interval_one, ref interval_two, ref interval_three, ref interval_four, ref sample_rate);
                    break;

                case SensorType.HUMIDITY:
                    event_type = Event_ID.SettingsChangedHumidity;

                    CollectionLibraryInterface.ECReadSensorSettingsWrapper(m_edgeclient_id, t_sensor_number, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS,
                                                                            ref interval_one, ref interval_two, ref interval_three, ref interval_four, ref sample_rate);
                    break;
            }

            // Air pressure, luminance and humidity share this comparison, with Param0 as the rate;
            // the payload lists the four stream thresholds and the rate, for example
            // "30,25,10,15,2".
            if ((t_sensor_type == SensorType.AIRPRESSURE) || (t_sensor_type == SensorType.LUMINANCE) || (t_sensor_type == SensorType.HUMIDITY))
            {
                critical_upper_threshold = (float)System.Convert.ToDouble(Tools.GetSensorValue(_criticalHighKey, t_sensor_type.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                warning_upper_threshold = (float)System.Convert.ToDouble(Tools.GetSensorValue(_warningHighKey, t_sensor_type.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                critical_lower_threshold = (float)System.Convert.ToDouble(Tools.GetSensorValue(_criticalLowKey, t_sensor_type.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                warning_lower_threshold = (float)System.Convert.ToDouble(Tools.GetSensorValue(_warningLowKey, t_sensor_type.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                duration = System.Convert.ToInt32(Tools.GetSensorValue(_param0Key, t_sensor_type.ToString()));

                if ((critical_upper_threshold != interval_one) || (interval_two != warning_upper_threshold) || (interval_three != critical_lower_threshold) || (interval_four != warning_lower_threshold) || (sample_rate != duration))
                {
                    string tempAccelUpdate = interval_one + "";          //GetCritical AFTER GetWarning (See HEX_NEXT)
                    tempAccelUpdate += ("," + interval_two);
                    tempAccelUpdate += ("," + interval_three);
                    tempAccelUpdate += ("," + interval_four);
                    tempAccelUpdate += ("," + sample_rate);

                    QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, event_type, tempAccelUpdate, "", "", "");
                }
            }
        }

        /// <summary>
        /// Copies the settings now in the edge-client streams into the JSON store. For each sensor
        /// it first lets queueSettingChangeEvents record any difference, then reads the stream
        /// values and writes interval one to CriticalHigh, two to WarningHigh, three to CriticalLow
        /// and the fourth value to WarningLow, with rates and swings going to the Param keys. The
        /// accelerometers write only their two high thresholds. System and advanced settings are
        /// copied into the Tools properties too.
        /// </summary>
        private static void saveAllSettingsToJSON()
        {
            float intervalOne = 0;
            float intervalTwo = 0;
            float intervalThree = 0;
            float lowerThresholdOne = 0;
            float upperThresholdTwo = 0;
            float upperThresholdThree = 0;
            int duration = 0;
            String sValue;

            for (SensorType s = SensorType.ACCEL_RAM; s < SensorType.LAST_TYPE; s++)
            {
                // Set only for the four sensors with both low and high thresholds; the shared
                // block after the switch then writes all four threshold keys for them.
                bool update_needed = false;
                switch (s)
                {
                    case SensorType.TEMPERATURE:
                        {
                            int timewindow = 1;
                            queueSettingChangeEvents(s, timewindow);
                            // In this read the fifth and sixth values are the 1-hour and 24-hour
                            // swings, stored to Param0 and Param1, and the seventh is the rate for
                            // Param2.
                            CollectionLibraryInterface.ECReadSettingsTemperatureWrapper(m_edgeclient_id, timewindow, ref intervalOne, ref intervalTwo, ref intervalThree, ref lowerThresholdOne, ref upperThresholdTwo, ref upperThresholdThree, ref duration);
                            Tools.SetSensorValue(_param0Key, upperThresholdTwo, s.ToString());         //Temp swing 1hr
                            Tools.SetSensorValue(_param1Key, upperThresholdThree, s.ToString());    //Temp swing 24 hr
                            Tools.SetSensorValue(_param2Key, duration, s.ToString());       //Update Rate
                            update_needed = true;
                            break;
                        }
                    case SensorType.HUMIDITY:
                        {
                            int timewindow = 1;
                            queueSettingChangeEvents(s, timewindow);
                            CollectionLibraryInterface.ECReadSensorSettingsWrapper(m_edgeclient_id, timewindow, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS, ref intervalOne, ref intervalTwo, ref intervalThree, ref lowerThresholdOne, ref duration);
                            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "writing to JSON sensor {0}, Update Rate = {1}", s.ToString(), duration);
                            Tools.SetSensorValue(_param0Key, duration, s.ToString());       //Update Rate
                            update_needed = true;
                            break;
                        }
                    case SensorType.AIRPRESSURE:
                        {
                            int timewindow = 1;
                            queueSettingChangeEvents(s, timewindow);
                            CollectionLibraryInterface.ECReadSensorSettingsWrapper(m_edgeclient_id, timewindow, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS, ref intervalOne, ref intervalTwo, ref intervalThree, ref lowerThresholdOne, ref duration);
                            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "writing to JSON sensor {0}, Update Rate = {1}", s.ToString(), duration);
                            Tools.SetSensorValue(_param0Key, duration, s.ToString());       //Update Rate
                            update_needed = true;
                            break;
                        }
                    case SensorType.LUMINANCE:
                        {
                            int timewindow = 1;
                            queueSettingChangeEvents(s, timewindow);
                            CollectionLibraryInterface.ECReadSensorSettingsWrapper(m_edgeclient_id, timewindow, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS, ref intervalOne, ref intervalTwo, ref intervalThree, ref lowerThresholdOne, ref duration);
                            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "writing to JSON sensor {0}, Update Rate = {1}", s.ToString(), duration);
                            Tools.SetSensorValue(_param0Key, duration, s.ToString());       //Update Rate
                            update_needed = true;
                            break;
                        }
                    case SensorType.ACCEL_BASE:
                        {
                            // Read with 2, the value the writers use for the base accelerometer,
                            // so its record stays separate from the ZRAM one read with 1.
                            int timewindow = 2;
                            queueSettingChangeEvents(s, timewindow);
                            CollectionLibraryInterface.ECReadSensorSettingsWrapper(m_edgeclient_id, timewindow, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS, ref intervalOne, ref intervalTwo, ref intervalThree, ref lowerThresholdOne, ref duration);
                            Tools.SetSensorValue(_criticalHighKey, intervalOne, s.ToString());
                            Tools.SetSensorValue(_warningHighKey, intervalTwo, s.ToString());
                            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "writing to JSON sensor {0}, key {1} = {2}, key {3} = {4}, key {5} = {6}, key {7} = {8}", s.ToString(),
                                _warningLowKey, lowerThresholdOne, _warningHighKey, intervalTwo, _criticalLowKey, intervalThree, _criticalHighKey, intervalOne);
                            break;
                        }
                    case SensorType.ACCEL_RAM:
                        {
                            {
                                int timewindow = 1;
                                queueSettingChangeEvents(s, timewindow);
                                CollectionLibraryInterface.ECReadSensorSettingsWrapper(m_edgeclient_id, timewindow, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS, ref intervalOne, ref intervalTwo, ref intervalThree, ref lowerThresholdOne, ref duration);
                                Tools.SetSensorValue(_criticalHighKey, intervalOne, s.ToString());
                                Tools.SetSensorValue(_warningHighKey, intervalTwo, s.ToString());
                                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "writing to JSON sensor {0}, key {1} = {2}, key {3} = {4}, key {5} = {6}, key {7} = {8}", s.ToString(),
                                    _warningLowKey, lowerThresholdOne, _warningHighKey, intervalTwo, _criticalLowKey, intervalThree, _criticalHighKey, intervalOne);
                                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "writing to JSON sensor {0}, Update Rate = {1}", s.ToString(), duration);
                                Tools.SetSensorValue(_param1Key, duration, s.ToString());         //Update Rate
                                break;
                            }
                        }
                }

                if (update_needed)
                {
                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "writing to JSON sensor {0}, key {1} = {2}, key {3} = {4}, key {5} = {6}, key {7} = {8}", s.ToString(),
                        _warningLowKey, lowerThresholdOne, _warningHighKey, intervalTwo, _criticalLowKey, intervalThree, _criticalHighKey, intervalOne);
                    Tools.SetSensorValue(_warningLowKey, lowerThresholdOne, s.ToString());
                    Tools.SetSensorValue(_warningHighKey, intervalTwo, s.ToString());
                    Tools.SetSensorValue(_criticalLowKey, intervalThree, s.ToString());
                    Tools.SetSensorValue(_criticalHighKey, intervalOne, s.ToString());
                }


                // This block sits inside the sensor loop, so the system and advanced settings are
                // read and applied on each of the eleven iterations.
                DataCollectionWrapper.SystemSettings systemSettings = new DataCollectionWrapper.SystemSettings();
                CollectionLibraryInterface.ECReadSystemSettings(m_edgeclient_id, ref systemSettings);

                // The stream's system settings overwrite the Tools values, including the COM port
                // that Initialize and attemptReconnect connect to and the installed flags
                // queueEvent checks.
                Tools.SerialPortId = systemSettings.serial_port_number;
                Tools.SerialNumberStr = systemSettings.machineSerialNum;
                Tools.MachineTypeStr = systemSettings.machineType;
                Tools.LocationStr = systemSettings.machineLocation;
                Tools.DataBaseFullDataPeriod = systemSettings.database_mgmt_compress_days;
                Tools.DataBaseLimitedDataPeriod = systemSettings.database_mgmt_delete_days;

                Tools.AirPressureInstalled = systemSettings.air_pressure_sensor_installed;
                Tools.ZramInstalled = systemSettings.crash_sensor_installed;
                Tools.ProximityInstalled = systemSettings.proximity_sensor_installed;
                Tools.LuminanceInstalled = systemSettings.luminance_sensor_installed;

                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "saveAllettingsToJSON system settings:\r\n  machineSerialNum {0}\r\n  machineType {1}\r\n  machineLocation {2}\r\n clear_timeout_accel_1_seconds {3}\r\n database_mgmt_compress_days{4}\r\n database_mgmt_delete_days{5}\r\n range_finder_range_cm {6}\r\n range_finder_timeout_seconds {7}\r\n serial_port_number {8}\r\n air_pressure_sensor_installed {9}\r\n crash_sensor_installed {10}\r\n luminance_sensor_installed {11}\r\n proximity_sensor_installed  {12}\r\n",
                    systemSettings.machineSerialNum,
                    systemSettings.machineType,
                    systemSettings.machineLocation,
                    systemSettings.clear_timeout_accel_1_seconds,
                    systemSettings.database_mgmt_compress_days,
                    systemSettings.database_mgmt_delete_days,
                    systemSettings.range_finder_range_cm,
                    systemSettings.range_finder_timeout_seconds,
                    systemSettings.serial_port_number,
                    systemSettings.air_pressure_sensor_installed,
                    systemSettings.crash_sensor_installed,
                    systemSettings.luminance_sensor_installed,
                    systemSettings.proximity_sensor_installed);

                // The reverse of the values writeSystemSettingsFromJSONtoEC takes from the
                // ACCEL_RAM and PROXIMITY Param keys.
                Tools.SetSensorValue(_param0Key, systemSettings.clear_timeout_accel_1_seconds, SensorType.ACCEL_RAM.ToString());

                Tools.SetSensorValue(_param0Key, systemSettings.range_finder_range_cm, SensorType.PROXIMITY.ToString());
                Tools.SetSensorValue(_param1Key, systemSettings.range_finder_timeout_seconds, SensorType.PROXIMITY.ToString());

                //32-nov -- advanced settings
                DataCollectionWrapper.AdvancedSettings advSettings = new DataCollectionWrapper.AdvancedSettings();

                CollectionLibraryInterface.ECReadAdvancedSettings(m_edgeclient_id, ref advSettings);

                // int.Parse needs a plain integer string; writeAdvancedSettingsFromJSONtoEC writes
                // this field as MainAppLoggingZones.ToString(), so the round trip holds.
                int iZones = int.Parse(advSettings.application_log_zones);          //reads back 16353 is ZONE_DEFAULT_HEX_OPTIONS

                Tools.MainAppLoggingZones = iZones;

                Tools.MainAppLoggingEnable = advSettings.enable_debug_logging;
                // The one debug-logging flag drives both the main application and the service
                // logging settings.
                Tools.ServiceLoggingEnable = advSettings.enable_debug_logging;
                Tools.PCDAutomationEnabled = advSettings.enable_pcdmis_automation;
                Tools.FirmwareVersion = advSettings.firmware_version;

                //11-dec, don't re-intialize language unless necessary!
                if (advSettings.language != Tools.CurrentCulture)
                {
                    // Only a changed language touches the thread UI culture: an empty value
                    // becomes "en", and a name GetCultureInfo rejects falls back to "en" after
                    // logging. AlertsNotification.currentCulture receives sValue, which is "en"
                    // for an empty value and otherwise the name as read, even when it was
                    // rejected.
                    sValue = advSettings.language;
                    try
                    {
                        if (sValue.Equals(""))
                        {
                            sValue = "en";
                        }
                        System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(sValue);
                    }
                    catch (Exception ex)
                    {
                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Exception getting Culture {0}", ex.Message);
                        System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("en");
                    }

                    AlertsNotification.currentCulture = sValue;
                }

                // Stored as read, so an empty language stays empty in Tools.CurrentCulture;
                // ReadDataThread maps empty to "en" when it starts.
                Tools.CurrentCulture = advSettings.language;

                Tools.NotificationEmailAccount = advSettings.notification_email_address;
                Tools.NotificationEmailAccountPassword = advSettings.notification_email_password;
                Tools.NotificationEmailServer = advSettings.notification_smtp_server;
                Tools.NotificationEmailSmtpPort = advSettings.notification_smtp_server_port;
                Tools.SettingsPassword = advSettings.password;
                Tools.MiniViewAutoPopupEnable = advSettings.enable_miniview_popup;
                Tools.NotificationEnabled = advSettings.notifications_enabled;

                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "saveAllettingsToJSON Advance Settings\r\n application_log_zones = {0}\r\n enable_debug_logging = {1}\r\n enable_pcdmis_automation = {2}\r\n enable_miniview_popup = {3}\n\r enable_splash_screen = {4}\r\n firmware_version = {5}\r\n language = {6}\r\n log_file_directory = {7}\r\n notification_email_address = {8}\r\n notification_email_password = {9}\r\n notification_smtp_server = {10}\r\n notification_smtp_server_port = {11}\r\n password = {12}\r\n notifications_enabled = {13}\r\n",
                    advSettings.application_log_zones,
                    advSettings.enable_debug_logging,
                    advSettings.enable_pcdmis_automation,
                    advSettings.enable_miniview_popup,
                    advSettings.enable_splash_screen,
                    advSettings.firmware_version,
                    advSettings.language,
                    advSettings.log_file_directory,
                    advSettings.notification_email_address,
                    "********",
                    advSettings.notification_smtp_server,
                    advSettings.notification_smtp_server_port,
                    "********",
                    advSettings.notifications_enabled);
            }
        }

        /// <summary>
        /// Answers a request, signalled by AlertsRequestDataFromService, for the alert lists. It
        /// clears the request flag first, reloads subscribers and providers from XML, writes
        /// providers and then subscribers to the edge-client stream, and after a short pause raises
        /// AlertsSentFromService. Without the flag set it returns after a single read.
        /// </summary>
        private static void handleAlertUpdate()
        {
            bool bAlertUpdateFlag = false;

            //POLL
            CollectionLibraryInterface.ECReadFlag(m_edgeclient_id, DataCollectionWrapper.Enum_DataManager_Wrapper_EC_Flag_Type.AlertsRequestDataFromService, ref bAlertUpdateFlag);

            if (bAlertUpdateFlag == false)
                return;

            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Writing alerts data to EC");
            CollectionLibraryInterface.ECWriteFlag(m_edgeclient_id, DataCollectionWrapper.Enum_DataManager_Wrapper_EC_Flag_Type.AlertsRequestDataFromService, false);
            System.Threading.Thread.Sleep(50);

            // Reloading replaces the lists the GUI properties return.
            m_subscribers_list = m_alerts_interface.xml_load_subscribers();
            m_providers_list = m_alerts_interface.xml_load_providers();

            //30-NOV, moved from ListSubscribers<> to here wait for request to write to json
            //Read updated subscriber list from XML and write this new date to EC
            writeAlertsProvidersFromXMLtoEC(m_providers_list);
            writeAlertsSubscribersFromXMLtoEC(m_subscribers_list);

            System.Threading.Thread.Sleep(50);

            //Declare alerts list changed!
            CollectionLibraryInterface.ECWriteFlag(m_edgeclient_id, DataCollectionWrapper.Enum_DataManager_Wrapper_EC_Flag_Type.AlertsSentFromService, true);

            //32-nov -- must clear alerts_subscribers list otherwise get repeated requests 
            string ec_alert_subscriber_channel_name_with_client_id = m_edgeclient_id + ".PULSE_ALERTS.alerts_subscribers";
            CollectionLibraryInterface.ECClearStream(m_edgeclient_id, ec_alert_subscriber_channel_name_with_client_id);
        }

        /// <summary>
        /// Reads both history request flags and serves one request per call: event history when its
        /// flag is set, otherwise sensor history. Sensor history uses the request's machine id,
        /// sensor id, type, range and density and fills the shared buffers, accelerometer data into
        /// the four-wide buffer and every other type into the one-wide buffer, and each returned
        /// sample is logged.
        /// </summary>
        private static void handleHistoryRequest()
        {
            //If both requests are set high, start with events log
            bool bHistoryEventsRequest = false;
            bool bDataHistoryRequest = false;

            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "History Request Changed.  Process the request!");

            // Read variables from EC
            CollectionLibraryInterface.ECReadFlag(m_edgeclient_id, DataCollectionWrapper.Enum_DataManager_Wrapper_EC_Flag_Type.HistoryReadStartRequestEventData, ref bHistoryEventsRequest);
            CollectionLibraryInterface.ECReadFlag(m_edgeclient_id, DataCollectionWrapper.Enum_DataManager_Wrapper_EC_Flag_Type.HistoryReadStartRequestSensorData, ref bDataHistoryRequest);

            if (bHistoryEventsRequest)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Start Read Event History");
                get_history_log();
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Done Read Event History");
            }
            else if (bDataHistoryRequest)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Read Sensor History");

                // Call library to read data from library
                DataCollectionWrapper.Enum_DataManager_Wrapper_Error error_code;

                uint sample_count = 0;

                DataCollectionWrapper.HistoryRequestParams historyRequestParam = new DataCollectionWrapper.HistoryRequestParams();
                CollectionLibraryInterface.ECReadHistoryRequestParams(m_edgeclient_id, ref historyRequestParam);

                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "History request params start:{0}, end:{1}, density:{2}, sensor ID:{3}, sensor type: {4}, machine ID: {5}",
                    historyRequestParam.start_time, historyRequestParam.end_time, historyRequestParam.density, historyRequestParam.sensor_id, historyRequestParam.sensor_type, historyRequestParam.machine_id);

                // sensor_type arrives as an int and is compared with the enum's numeric value; the
                // same int is cast back to the enum for the library call.
                if (historyRequestParam.sensor_type == (int)DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS)
                {
                    //Always read mult-dimensional array
                    error_code = CollectionLibraryInterface.GetHistoryWrapper(historyRequestParam.machine_id, (uint)historyRequestParam.sensor_id, (DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type)historyRequestParam.sensor_type, historyRequestParam.start_time, historyRequestParam.end_time,
                        ref m_historyAccelDataBuffer, ref m_timestampBuffer, ref sample_count, (DataCollectionWrapper.Enum_DataManager_Wrapper_Density)historyRequestParam.density);

                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "getHistoryWrapper result: {0}, samples read {1}", error_code.ToString(), sample_count);
                    if (error_code == DataCollectionWrapper.Enum_DataManager_Wrapper_Error.DM_ERROR_NONE)
                    {
                        // Only the first sample_count rows of the buffers hold this request's
                        // data; index 3 of each accelerometer row is the vector value logged here.
                        for (int c = 0; c < sample_count; c++)
                        {
                            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Accel Data read: time: {0} vector {1}", m_timestampBuffer[c], m_historyAccelDataBuffer[c][3]);
                        }
                    }
                }

                else
                {
                    error_code = CollectionLibraryInterface.GetHistoryWrapper(historyRequestParam.machine_id, (uint)historyRequestParam.sensor_id, (DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type)historyRequestParam.sensor_type, historyRequestParam.start_time, historyRequestParam.end_time,
                       ref m_historyDataBuffer, ref m_timestampBuffer, ref sample_count, (DataCollectionWrapper.Enum_DataManager_Wrapper_Density)historyRequestParam.density);

                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "getHistoryWrapper result: {0}, samples read {1}", error_code.ToString(), sample_count);
                    if (error_code == DataCollectionWrapper.Enum_DataManager_Wrapper_Error.DM_ERROR_NONE)
                    {
                        for (int c = 0; c < sample_count; c++)
                        {
                            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Data read: time: {0}, value: {1}", m_timestampBuffer[c], m_historyDataBuffer[c][0]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles a settings change seen in the edge-client stream, taking one branch per call in
        /// priority order. A reboot request clears its flag, reads it back for the log and queues
        /// RESET_CMD. A zero request clears its flag and queues tare and clear. Otherwise stream
        /// values are saved to JSON first and only then written back to the hub and streams, since
        /// writing first would replace the remote edits with the old JSON values.
        /// </summary>
        private static void handleSettingsChanged()
        {
            bool bSensorsZeroed = false;
            bool bRebootHub = false;

            //NOTE that PC settings changes alreay taken care in Program::Settings_Updated callback
            CollectionLibraryInterface.ECReadZeroSensorSettings(m_edgeclient_id, ref bSensorsZeroed);
            CollectionLibraryInterface.ECReadRebootHubSettings(m_edgeclient_id, ref bRebootHub);

            if (bRebootHub)
            {
                // The flag is written false before the reset is queued, so the same request is not
                // acted on again in a later pass.
                CollectionLibraryInterface.ECWriteRebootHubSettings(m_edgeclient_id, false);
                System.Threading.Thread.Sleep(500);

                //Read back to test that write passed HEX_NEXT
                CollectionLibraryInterface.ECReadRebootHubSettings(m_edgeclient_id, ref bRebootHub);

                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Reboot HUB set..queue reset command! cleared flag read back = {0}", bRebootHub);

                //Sample persistent host changes to stream
                CollectionLibraryInterface.ECDidSettingsChangeWrapper();
                QueueCommand(COMMAND_TYPE.PROTOCOL_COMMAND, PROTOCOL_COMMAND_ID.RESET_CMD, Event_ID.NoEvent, "", "", "", "");
            }
            else if (bSensorsZeroed)
            {
                CollectionLibraryInterface.ECWriteZeroSensorSettings(m_edgeclient_id, false);
                System.Threading.Thread.Sleep(500);

                //Sample persistent host changes to stream
                CollectionLibraryInterface.ECDidSettingsChangeWrapper();

                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Zero Sensors set..queue tare and clre commands!");
                tareSensors();                          //tare and clre commands
            }
            else
            {
                //read back full proces
                saveAllSettingsToJSON();                //Update current json file and config.dat to reflect new settings

                updateSensorSettings(true);             //Write new settings to the hub
                writeSystemSettingsFromJSONtoEC();
                writeAdvancedSettingsFromJSONtoEC();

                //Sample persistent host changes to stream
                CollectionLibraryInterface.ECDidSettingsChangeWrapper();
            }
        }

        /// <summary>
        /// Saves subscriber edits made through the GUI: when AlertsSentFromGui is set it clears the
        /// flag, reads the subscribers back from the stream, saves them to XML and reloads
        /// m_subscribers_list from that file. A failed stream read yields a partial or empty list,
        /// and that list is what is saved.
        /// </summary>
        private static void handleAlertSave()
        {
            bool bAlertFlag = false;
            //all subscriber changes made from the WINFORM..all subscribers are read back and updated once at a time
            //No direct updates to the JSON file for now!

            //POLL for 
            CollectionLibraryInterface.ECReadFlag(m_edgeclient_id, DataCollectionWrapper.Enum_DataManager_Wrapper_EC_Flag_Type.AlertsSentFromGui, ref bAlertFlag);

            if (bAlertFlag == false)
                return;

            //Read back updated alerts subscribers and alert category (ignore HV vs LV) and save to XML
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Saving alerts");

            CollectionLibraryInterface.ECWriteFlag(m_edgeclient_id, DataCollectionWrapper.Enum_DataManager_Wrapper_EC_Flag_Type.AlertsSentFromGui, false);
            System.Threading.Thread.Sleep(50);

            List<AlertsEntryData> local_subscribers = new List<AlertsEntryData>();
            local_subscribers = readAlertsSubscribersFromEC();

            //Save to XML and re-publish to GUI via callback
            m_alerts_interface.xml_save_subscribers(local_subscribers);

            //Refresh GUI visible list
            m_subscribers_list = m_alerts_interface.xml_load_subscribers();
        }

        /// <summary>
        /// Handles a test-notification request: it clears AlertsSendTestNotification and hands a
        /// fixed test event straight to AlertsNotification with sendImmediate set, bypassing
        /// QueueCommand, so nothing is saved to the event log. The outcome comes back later through
        /// AlertsNotification_OnAlertSendComplete, which writes the result and raises the
        /// completion flag.
        /// </summary>
        private static void handleAlertSendTestMessage()
        {
            bool bTestMessage = false;

            //POLL for 
            CollectionLibraryInterface.ECReadFlag(m_edgeclient_id, DataCollectionWrapper.Enum_DataManager_Wrapper_EC_Flag_Type.AlertsSendTestNotification, ref bTestMessage);

            if (bTestMessage == false)
                return;

            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Request to send test message/text received", m_reconnectCounter);
            CollectionLibraryInterface.ECWriteFlag(m_edgeclient_id, DataCollectionWrapper.Enum_DataManager_Wrapper_EC_Flag_Type.AlertsSendTestNotification, false);
            System.Threading.Thread.Sleep(50);

            //32-nov: have to display using directory means, no Events Queue Mutex!
            AlertsNotification.eventQueueEntry entry = new AlertsNotification.eventQueueEntry()
            {
                event_id = Event_ID.SensorBaseCritical,
                event_text = Resources.AlertsTestMessageStr,
                event_timestamp = System.DateTime.Now.ToString("yyyy\\-MM\\-dd HH\\:mm\\:ss\\.fff")
            };
            // SensorBaseCritical serves only as the event id the notifier receives; the text is
            // the localized test message.
            AlertsNotification.sendImmediate = true;
            AlertsNotification.addNewEventToQueue(entry);
        }

        /// <summary>
        /// Thins and empties old database rows at most once a day, or at once when
        /// m_force_database_cleanup is set. Rows older than DataBaseFullDataPeriod days are thinned
        /// for temperature, humidity, air pressure and luminance; rows older than
        /// DataBaseLimitedDataPeriod days are emptied for those plus both accelerometers and system
        /// status. A period of 0 skips that step. For example a limited period of 30 passes the
        /// date 30 days back, as yyyy-MM-dd, as the cutoff.
        /// </summary>
        private static void handleDatabaseCleanup()
        {
            //Check for conditions updating databse
            TimeSpan Span = DateTime.Now - m_last_database_cleanup_time;
            TimeSpan DBPeriod = TimeSpan.FromDays(1);
            if ((Span > DBPeriod) || (m_force_database_cleanup))
            {
                m_force_database_cleanup = false;

                //Reset serve..positive Timespan
                m_last_database_cleanup_time = DateTime.Now;

                // The two periods are the compress and delete days of the system settings, as
                // writeSystemSettingsFromJSONtoEC and saveAllSettingsToJSON pair them.
                DateTime limitedDataTime = DateTime.Now.AddDays(-Tools.DataBaseLimitedDataPeriod);
                DateTime fullDateTime = DateTime.Now.AddDays(-Tools.DataBaseFullDataPeriod);

                if (Tools.DataBaseFullDataPeriod != 0)  //0 = Unlimited
                {
                    string dateString = fullDateTime.ToString("yyyy\\-MM\\-dd");
                    // Sensor number 0 throughout; the accelerometers are emptied for sensors 0 and
                    // 1 but never thinned.
                    CollectionLibraryInterface.TableThinningWrapper(0, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS, dateString);
                    CollectionLibraryInterface.TableThinningWrapper(0, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS, dateString);
                    CollectionLibraryInterface.TableThinningWrapper(0, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS, dateString);
                    CollectionLibraryInterface.TableThinningWrapper(0, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS, dateString);

                }

                if (Tools.DataBaseLimitedDataPeriod != 0)
                {
                    string dateString = limitedDataTime.ToString("yyyy\\-MM\\-dd");
                    CollectionLibraryInterface.TableEmptyingWrapper(0, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS, dateString);
                    CollectionLibraryInterface.TableEmptyingWrapper(0, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS, dateString);
                    CollectionLibraryInterface.TableEmptyingWrapper(0, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS, dateString);
                    CollectionLibraryInterface.TableEmptyingWrapper(1, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS, dateString);
                    CollectionLibraryInterface.TableEmptyingWrapper(0, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS, dateString);
                    CollectionLibraryInterface.TableEmptyingWrapper(0, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS, dateString);
                    CollectionLibraryInterface.TableEmptyingWrapper(0, DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_SYSTEM_STATUS_CS, dateString);
                }
            }
        }

        //Handles machine-originated errors
        private static string mapMachineErrorCodeToString(string errorCodeLayer, string specificErrorCode)
        {
            // Returns localized text for a known pair of error layer and specific code, matched as
            // exact strings, with hex letters accepted in upper or lower case for the listed
            // codes. Any other pair gets the generic controller text, a space, the layer, "0000"
            // and the specific code, so layer "0x16" with code "05" gives the generic text
            // followed by "0x16000005".
            string eventString = "";

            switch (errorCodeLayer)
            {
                case "0x14":
                    switch (specificErrorCode)
                    {
                        case "32":
                            eventString = Resources.PCDMISControllerErrorProbeDeflected;
                            break;

                        case "40":
                            eventString = Resources.PCDMISControllerErrorEstopPressedStr;
                            break;

                        default:
                            eventString = Resources.PCDMISControllerErrorStr + " " + errorCodeLayer + "0000" + specificErrorCode;
                            break;

                    }
                    break;

                case "0x15":
                    switch (specificErrorCode)
                    {
                        case "12":
                            eventString = Resources.PCDMISControllerErrorExcessiveLagStr;
                            break;

                        case "13":
                            eventString = Resources.PCDMISControllerErrorOverpeedStr;
                            break;

                        case "1C":
                        case "1c":
                            eventString = Resources.PCDMISControllerErrorPHMOverloadStr;
                            break;

                        case "21":
                            eventString = Resources.PCDMISControllerErrorIxTStr;
                            break;

                        case "3B":
                        case "3b":
                            eventString = Resources.PCDMISControllerErrorTransducerStr;
                            break;

                        default:
                            eventString = Resources.PCDMISControllerErrorStr + " " + errorCodeLayer + "0000" + specificErrorCode;
                            break;

                    }
                    break;

                default:
                    eventString = Resources.PCDMISControllerErrorStr + " " + errorCodeLayer + "0000" + specificErrorCode;
                    break;
            }

            return eventString;

        }
        /// <summary>
        /// Forwards data from the second client to this service: each pulse event is queued for
        /// saving, with controller errors given readable text in param3, and the part name, run
        /// status and serial number records are written to the edge-client streams. Nothing happens
        /// while that client's id is null or empty.
        /// </summary>
        private static void handlePcdmisData()
        {
            if (String.IsNullOrEmpty(m_pcdmis_client_id))
            {
                return;
            }

            List<DataCollectionWrapper.PulseEvent> pulse_event = new List<DataCollectionWrapper.PulseEvent>();
            List<DataCollectionWrapper.GenericString> string_list = new List<DataCollectionWrapper.GenericString>();
            List<DataCollectionWrapper.GenericInt32> int_list = new List<DataCollectionWrapper.GenericInt32>();

            //Read Pulse Events
            CollectionLibraryInterface.ECReadPcdmisPulseEvents(m_pcdmis_client_id, ref pulse_event);

            string otherError;
            foreach (DataCollectionWrapper.PulseEvent pulse in pulse_event)
            {
                if (pulse.event_id == (int)Event_ID.PCDMISControllerError)
                {
                    // Controller errors carry the layer in param1 and the specific code in param2;
                    // the mapped text replaces param3 before queueing.
                    otherError = mapMachineErrorCodeToString(pulse.param1, pulse.param2);
                    pulse.param3 = otherError;
                }

                // Any int casts to Event_ID, so an id with no member here is still queued, but
                // QueueCommand then gives it no description; part-program events get param0
                // appended to their text.
                QueueCommand(COMMAND_TYPE.EVENT_SAVE_COMMAND, PROTOCOL_COMMAND_ID.NO_CMD, (Event_ID)pulse.event_id, pulse.param0, pulse.param1, pulse.param2, pulse.param3);
            }

            //Read PART NAME string
            CollectionLibraryInterface.ECReadPcdmisPartName(m_pcdmis_client_id, ref string_list);
            foreach (DataCollectionWrapper.GenericString g in string_list)
            {
                DataCollectionWrapper.GenericString item = g;
                CollectionLibraryInterface.ECWritePcdmisPartName(m_edgeclient_id, item);
            }

            //Read RUN STATUS
            CollectionLibraryInterface.ECReadPcdmisRunStatus(m_pcdmis_client_id, ref int_list);
            foreach (DataCollectionWrapper.GenericInt32 i in int_list)
            {
                //Write to Routine SS Clent
                CollectionLibraryInterface.ECWritePcdmisRunStatus(m_edgeclient_id, i);
            }

            //Read SERIAL NUMBER
            CollectionLibraryInterface.ECReadPcdmisSerialNumber(m_pcdmis_client_id, ref string_list);
            foreach (DataCollectionWrapper.GenericString p in string_list)
            {
                DataCollectionWrapper.GenericString item = p;
                CollectionLibraryInterface.ECWritePcdmisSerialNumber(m_edgeclient_id, item);
            }
        }

        private static void handleSystemStatus()
        {

        }

        /// <summary>
        /// Body of the polling thread. It sets the thread UI culture from the stored language, then
        /// loops while thread_running: every three seconds it refreshes the connection list and,
        /// every sixth time, the stream settings. Each pass drains the command queue first, then
        /// runs cleanup and the history, settings, alert and second-client handlers, then either
        /// polls seven sensor readings or counts down to a reconnect, and sleeps 100 ms.
        /// </summary>
        private static void ReadDataThread()
        {
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "ReadDataThread Entry");

            //State variables
            m_force_database_cleanup = true;
            // Carries a settings change reported during the periodic refresh forward to the
            // settings check later in the same pass.
            bool forceConfigurationUpdate = false;

            //64-nov
            string currentCulture = Tools.CurrentCulture;

            //64-nov - trap exception for invalid culture
            try
            {
                // An empty language means English; a name GetCultureInfo rejects throws, and the
                // catch resets both the stored language and the thread to "en".
                if (currentCulture.Equals(""))
                {
                    currentCulture = "en";
                }
                System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(currentCulture);
            }
            catch
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "ReadDataThread currentCulture excpetion caught..default to english last {0}", currentCulture);
                Tools.CurrentCulture = "en";
                System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("en");
            }

            // A stopwatch rather than a pass count times the periodic work, so it stays near three
            // seconds however long each pass takes.
            System.Diagnostics.Stopwatch timeDelay = new System.Diagnostics.Stopwatch();
            timeDelay.Start();

            while (thread_running)
            {
                //Read/write to stream every three seconds
                if (timeDelay.ElapsedMilliseconds > 3000)
                {
                    timeDelay.Restart();

                    List<string> monitor_client_list = new List<string>();
                    string mqtt_client_id="";
                    // Refreshes the second client's id, among others; the other outputs are not
                    // used here.
                    CollectionLibraryInterface.ECUpdateConnectionList(ref monitor_client_list, ref mqtt_client_id, ref m_pcdmis_client_id);

                    //Only send down configuration data whenever a wrapper function returns an UPDATES_SINCE_LAST_CHANGE during polling
                    // The variables: refresh_settings_counter, forceConfigurationUpdate are getting around this since write operations are queued
                    if (refresh_settings_counter++ >= REFRESH_SETTINGS_STREAMS_COUNTER)
                    {
                        // The first call's answer is kept so a change it reports still reaches
                        // handleSettingsChanged below; the second call after the write has its
                        // result discarded.
                        forceConfigurationUpdate = CollectionLibraryInterface.ECDidSettingsChangeWrapper();

                        writeSensorSettingsFromJSONtoEC();

                        CollectionLibraryInterface.ECDidSettingsChangeWrapper();
                        refresh_settings_counter = 0;
                    }
                }

                //Always handle queued commands first
                ProcessCommandQueue();

                //Check for conditions updating databse
                handleDatabaseCleanup();

                //Real time historyRequest (-> Reset via SET history<- string passback)
                if (CollectionLibraryInterface.ECDidHistoryRequestChangeWrapper())
                {
                    handleHistoryRequest();
                }

                //Real time settingsChanged (-> set via PUT settings<- string passback)
                if ((CollectionLibraryInterface.ECDidSettingsChangeWrapper()) || (forceConfigurationUpdate))
                {
                    // Cleared before handling, so a forced update runs only once.
                    forceConfigurationUpdate = false;

                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "PULSE_SETTINGS changed detected..save updates to JSON");

                    handleSettingsChanged();
                }

                handleAlertSendTestMessage();

                //31-oct added: handle updated alert list from GUI - real time - raise alert flag in C# and read alerts in code pass along new data to XML file
                handleAlertUpdate();

                //If flag as DC_ENGINE_WRITE_ALERTS_XML true -> save local lists to XML file (no stream for this)
                //Write flag to false
                handleAlertSave();

                //Check and save any PCDMIS data
                handlePcdmisData();

                //Read sensor data..this is pretty time consumimg because so many not connected
                if (m_Connected)
                {
                    // Sensor numbers must stay within the four-entry last-status arrays; the
                    // accelerometer is polled as 0 and 1, which getErrorCodeFromSensorStatus
                    // reports as ZRAM and BASE.
                    handleSensorStatusChanges(DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS, 0);

                    handleSensorStatusChanges(DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS, 0);

                    handleSensorStatusChanges(DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS, 0);

                    handleSensorStatusChanges(DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS, 0);

                    handleSensorStatusChanges(DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS, 0);

                    handleSensorStatusChanges(DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS, 1);

                    //System Status is special case - related thread blocked from when a disconnect event occurs
                    handleSensorStatusChanges(DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type.HEX_SYSTEM_STATUS_CS, 0);
                }
                else
                {
                    // The && short-circuits, so the countdown only runs while a hub is attached.
                    // The post-decrement tests the old value: starting from 30 the test fails 30
                    // times and succeeds on the 31st pass, when the counter is 0; the uint then
                    // wraps below zero and is reloaded to 30 after the attempt.
                    if ((m_HubAttached) && (m_reconnectCounter-- == 0))
                    {
                        attemptReconnect();
                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Live Mode Not Connected reconnect counter = {0}", m_reconnectCounter);
                        m_reconnectCounter = (uint)(RECONNECT_COUNTER_DIVIDEND / SLEEP_TIME_READ_DATA_THREAD);
                    }
                }

                //30-sep: Process system status
                handleSystemStatus();


                // A fixed 100 ms pause per pass, added to whatever time the handlers took.
                System.Threading.Thread.Sleep(SLEEP_TIME_READ_DATA_THREAD);
            }
        }
        #endregion
    }
}
