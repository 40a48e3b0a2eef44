/*
 * Connects the monitoring UI to a background service client. One worker thread polls the service's
 * sensor, event, system-status and part-information streams and pushes each reading into
 * DataManager, HistoryControl and Tools.SystemHealthStatus. Initialize must run first: it checks
 * that the MQTT broker is up, initializes the shared ECSingletons.m_ec_interface, waits for a
 * service client, fixes its client ID and then starts ReadDataThread. Other threads steer the
 * worker only through shared static state: QueueCommand adds mutex-guarded commands that the
 * worker drains on each live pass, and setHistoryReadRange plus dataMode request a one-off history
 * read whose end is signalled by historyReadCompleted. Alert subscribers, mobile providers and
 * test notifications are exchanged with the service through field-by-field copies and flag
 * handshakes, and Dispose ends the worker loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using static CS_PCDMIS_Automation.PcdmisTypes;
using CS_PulseEC_Interface;
using CS_Tools;
using MachineMonitoringHub;
using MachineMonitoringHub.Properties;
using ZedGraph;
using PulseECInterface;
using DataCollectionWrapper;

namespace MachineMonitoringHub
{
    /// <summary>
    /// Static-only holder: the private constructor prevents instances, and all state lives in
    /// static fields shared between the calling UI thread and the single worker thread that
    /// Initialize starts.
    /// </summary>
    public class DataCollectionWrapperInterface
    {
        /// <summary>
        /// Kind of a queued command. processCommandQueue acts only on PROTOCOL_COMMAND; entries of
        /// any other kind are still removed from the queue but cause no stream write.
        /// </summary>
        public enum COMMAND_TYPE
        {
            PROTOCOL_COMMAND = 0,
            EVENT_SAVE_COMMAND = 1,
            LIBRARY_DISCONNECT_COMMAND = 2,
            LAST_ENTRY = 3
        }

        /// <summary>
        /// Selects what each worker pass does. LIVE polls every stream, HISTORY runs one history
        /// read and then switches back to LIVE, and NO_DATA skips both, so the pass only resets
        /// status, refreshes the connection and sleeps.
        /// </summary>
        public enum Data_Mode
        {
            LIVE_DATA_MODE = 0,
            HISTORY_DATA_MODE,
            NO_DATA_MODE
        }

        /// <summary>
        /// Only RESET_CMD, TARE_CMD and CLR_CMD have handlers in processCommandQueue; an entry with
        /// any other ID is dequeued without writing anything to the service.
        /// </summary>
        public enum PROTOCOL_COMMAND_ID
        {
            NO_CMD = 0,
            RESET_CMD = 1,
            TARE_CMD = 2,
            SHUTDOWN_CMD = 3,
            KILL_CMD = 4,
            CLR_CMD = 5,
            LAST_ENTRY = 6
        }

        private enum SensorDataEnum
        {
            // ReSharper disable once UnusedMember.Local
            SensorData = 0,

            // ReSharper disable once UnusedMember.Local
            Timestamp,

            // ReSharper disable once UnusedMember.Local
            Status,

            // ReSharper disable once UnusedMember.Local
            Param0,

            // ReSharper disable once UnusedMember.Local
            Param1,

            // ReSharper disable once UnusedMember.Local
            Param2,

            // ReSharper disable once UnusedMember.Local
            Param3
        }

        /// <summary>
        /// Machine serial copied from settings in Initialize; it is sent as machine_id in the
        /// event-log history request made by getEventHistoryLogData.
        /// </summary>
        private static string MachineID;

        /// <summary>
        /// Timestamp of the last event that ProcessPulseEvent logged. The worker rereads the same
        /// current event on every pass, so a new log entry is made only when this value changes.
        /// </summary>
        private static string m_last_event_timestamp = "";

        /// <summary>
        /// Worker created in Initialize with the default foreground setting, so the process stays
        /// alive until its loop ends.
        /// </summary>
        private static Thread ReadSensorDataThread = null;

        private static List<string> g_client_ids = new List<string>();

        /// <summary>
        /// Loop condition for ReadDataThread; it is cleared by Dispose, or by the worker itself
        /// when the service is no longer alive.
        /// </summary>
        private static bool thread_running = true;

        /// <summary>
        /// Path the user picked in export_data's save dialog.
        /// </summary>
        private static string sensor_data_csv_file_name = "";

        // ReSharper disable once InconsistentNaming
        private static Mutex ec_mutex = new Mutex();

        /// <summary>
        /// Other code sets this to HISTORY_DATA_MODE to request a history read; the worker sets it
        /// back to LIVE_DATA_MODE after that single read.
        /// </summary>
        public static Data_Mode dataMode = Data_Mode.LIVE_DATA_MODE;

        /// <summary>
        /// Range for the next history read: setHistoryReadRange fills it, handleHistoryRead sends
        /// it to the service and export_data uses its sensor type and ID for the suggested file
        /// name.
        /// </summary>
        private static history_data m_get_history_data =
            new history_data();

        /// <summary>
        /// One queued request. Being a struct, List.Add stores a copy, so later changes to the
        /// caller's variable do not reach the queue.
        /// </summary>
        private struct commandQueueItem
        {
            public COMMAND_TYPE commandType;
            public PROTOCOL_COMMAND_ID protocolCommandID;
            public string param0;
            public string param1;
            public string param2;
            public string param3;
        }

        #region multi-thread protection

        /// <summary>
        /// Main form used by the worker to run its error dialog on the UI thread through Invoke.
        /// </summary>
        private static MainHub m_main_hub_form;

        /// <summary>
        /// FIFO command list guarded by commandQueueMutex; it stays null until Initialize creates
        /// it.
        /// </summary>
        private static List<commandQueueItem> m_CommandQueue;

        /// <summary>
        /// Set true by the worker only while getEventHistoryLogData loads the stored event log at
        /// the start of live mode.
        /// </summary>
        private static bool _readingHistoryLog = false;

        public static bool ReadingHistoryLog
        {
            get { return _readingHistoryLog; }
            set { _readingHistoryLog = value; }
        }

        /// <summary>
        /// Guards m_CommandQueue. A System.Threading.Mutex is owned by the thread that waited on
        /// it, so each WaitOne here is paired with ReleaseMutex on the same thread.
        /// </summary>
        private static readonly Mutex commandQueueMutex = new Mutex();

        #endregion multi-thread protection

        // ReSharper disable once EmptyConstructor
        private DataCollectionWrapperInterface()
        {
        }

        /// <summary>
        /// Parameters of one history request; sensor_id is stored as given, and handleHistoryRead
        /// adds one to it only when reading the data back.
        /// </summary>
        struct history_data
        {
            public string machine_id;
            public UInt32 sensor_id;
            public Enum_DataManager_Wrapper_Collection_Type sensor_type;
            public string start_time;
            public string end_time;
            public Enum_DataManager_Wrapper_Density density;
        };

        #region Data Handling Methods

        /// <summary>
        /// Needed before the worker meets the lost-service path, which reads IsHandleCreated on
        /// this form and invokes the dialog through it.
        /// </summary>
        public static void setMainWinformHandle(MainHub t_main_hub_form)
        {
            m_main_hub_form = t_main_hub_form;
        }

        /// <summary>
        /// Only clears the loop flag; the worker finishes the pass it is in, including any polling
        /// waits inside it, before the loop exits, and Application.Exit is not called on this path.
        /// </summary>
        public static void Dispose()
        {
            thread_running = false;
        }

        /// <summary>
        /// Adds a command for the worker; nothing is sent here. Commands are written on the
        /// worker's next live pass that has a selected client ID.
        /// </summary>
        public static void QueueCommand(COMMAND_TYPE type, PROTOCOL_COMMAND_ID commandID, EcTypes.Event_ID t_event_id,
            string param0, string param1, string param2, string param3)
        {
            // The mutex is held while the entry is built and added, so processCommandQueue never
            // sees the list part-way through a change.
            commandQueueMutex.WaitOne();

            // build new entry
            commandQueueItem newEntry = new commandQueueItem();
            newEntry.commandType = type;
            newEntry.param0 = param0;
            newEntry.param1 = param1;
            newEntry.param2 = param2;
            newEntry.param3 = param3;
            newEntry.protocolCommandID = commandID;

            // Before Initialize has run the queue is null, and the command is discarded without
            // any error.
            if (m_CommandQueue != null)
            {
                if (type == COMMAND_TYPE.EVENT_SAVE_COMMAND)
                {
                    // currently unsupported ...
                }

                m_CommandQueue.Add(newEntry);
            }
            commandQueueMutex.ReleaseMutex();
        }

        // run in a separate thread
        private static void processCommandQueue()
        {
            // The mutex is held for the whole drain, including the stream writes, so a
            // QueueCommand call on another thread waits until every pending command has been
            // written.
            commandQueueMutex.WaitOne();
            // Counted after the mutex is taken, so the loop sees exactly the entries present at
            // that moment.
            bool processQueue = m_CommandQueue.Any();
            try
            {
                while (processQueue)
                {
                    // First followed by RemoveAt(0) takes the oldest entry, so commands run in the
                    // order they were queued; e.g. tareSensors' TARE then CLR.
                    commandQueueItem newReq = m_CommandQueue.First();
                    m_CommandQueue.RemoveAt(0);
                    switch (newReq.commandType)
                    {
                        case COMMAND_TYPE.PROTOCOL_COMMAND:
                        {
                            switch (newReq.protocolCommandID)
                            {
                                // The reboot request is written to the reboot-hub setting stream
                                // of the currently selected service client.
                                case PROTOCOL_COMMAND_ID.RESET_CMD:
                                {
                                    // Write reboot hub command
                                    EdgeClientTypeCollection.RebootHub settingRebootHub =
                                        new EdgeClientTypeCollection.RebootHub();
                                    settingRebootHub.reboot_hub_flag = true;
                                    HubStreams.SettingRebootHub(ECSingletons.m_ec_interface.SelectedPulseServiceClientId)
                                        .Write(settingRebootHub);
                                }
                                    break;

                                case PROTOCOL_COMMAND_ID.TARE_CMD:
                                {
                                    // Write zero sensors command
                                    EdgeClientTypeCollection.ZeroSensors settingZeroHubSensor =
                                        new EdgeClientTypeCollection.ZeroSensors();
                                    settingZeroHubSensor.zero_sensors_flag = true;
                                    HubStreams.SettingZeroSensors(
                                        ECSingletons.m_ec_interface.SelectedPulseServiceClientId)
                                        .Write(settingZeroHubSensor);
                                }
                                    break;

                                // CLR_CMD writes the same zero-sensors setting as TARE_CMD, so a
                                // tareSensors call produces two zero-sensor writes on the next
                                // pass.
                                case PROTOCOL_COMMAND_ID.CLR_CMD:
                                {
                                    // Write zero sensors command
                                    EdgeClientTypeCollection.ZeroSensors settingZeroHubSensor =
                                        new EdgeClientTypeCollection.ZeroSensors();
                                    settingZeroHubSensor.zero_sensors_flag = true;
                                    HubStreams.SettingZeroSensors(
                                        ECSingletons.m_ec_interface.SelectedPulseServiceClientId)
                                        .Write(settingZeroHubSensor);
                                }
                                    break;
                            }
                        }
                            break;
                    }

                    // No other thread can add while the mutex is held, so the loop ends once the
                    // entries that were present when the drain began are gone.
                    processQueue = m_CommandQueue.Any();
                }
            }
            finally
            {
                // Releasing in finally means a stream write that throws cannot leave the mutex
                // owned and QueueCommand blocked for good.
                commandQueueMutex.ReleaseMutex();
            }
        }

        #endregion Data Handling Methods

        private static bool _historyReadCompleted = false;

        /// <summary>
        /// The setter logs every assignment; setHistoryReadRange clears the backing field directly,
        /// so that reset is not logged.
        /// </summary>
        public static bool historyReadCompleted
        {
            get { return _historyReadCompleted; }

            set
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "Set history complete = {0}", value);
                _historyReadCompleted = value;
            }
        }

        /// <summary>
        /// Polls the system-status stream until a reading stamped later than the moment waiting
        /// began appears, so a value left from before the call never counts. It sets the connected
        /// flag in SystemHealthStatus to true on success and false on timeout, and the loop reads
        /// again at once without sleeping. ReadDataThread calls it with 4 and does not use the
        /// result.
        /// </summary>
        public static bool isHubReady(int t_wait_time)
        {
            bool isReady = false;
            EcTypes.ErrorStatus currentEcStatus = EcTypes.ErrorStatus.NO_ERROR;

            DateTime waitStartTime = DateTime.Now;
            bool done = false;
            while (!done)
            {
                TimeSpan timeSpan = DateTime.Now - waitStartTime;
                // t_wait_time is compared with the Seconds component of the elapsed span; once
                // that is reached the else branch ends the wait as not ready.
                if (timeSpan.Seconds < t_wait_time)
                {
                    // Read power status
                    EdgeClientTypeCollection.UData dataUData = new EdgeClientTypeCollection.UData();
                    currentEcStatus =
                        HubStreams.SystemStatus(ECSingletons.m_ec_interface.SelectedPulseServiceClientId)
                            .Read(out dataUData);
                    if (currentEcStatus == EcTypes.ErrorStatus.NO_ERROR)
                    {
                        // A timestamp consisting of the single NUL character is the marker this
                        // code uses for a stream with no reading yet, so it is skipped before
                        // parsing.
                        if (dataUData.Timestamp != "\0")
                        {
                            DateTime timestamp = DateTime.Parse(dataUData.Timestamp);

                            // Strictly later than waitStartTime: a reading taken one second after
                            // the call began qualifies, one taken just before it does not.
                            if (timestamp > waitStartTime)
                            {
                                isReady = true;
                                done = true;
                                Tools.SystemHealthStatus.ApplyConnected(true);
                                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "HUB Ready After waiting {0} seconds",
                                    timeSpan.Seconds);
                            }
                        }
                    }
                }
                else
                {
                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "HUB Not Ready After waiting {0} seconds",
                        timeSpan.Seconds);
                    Tools.SystemHealthStatus.ApplyConnected(false);
                    done = true;
                }
            }
            return isReady;
        }

        #region Command Queue Handling Methods

        /// <summary>
        /// Maps the three configuration-file errors to localized resource strings; any other code
        /// yields an empty string.
        /// </summary>
        private static string convertErrorEnumToString(Enum_DataManager_Wrapper_Error error_code)
        {
            string msg = "";

            switch (error_code)
            {
                case Enum_DataManager_Wrapper_Error.DM_ERROR_CONFIG_FILE_INTTYPE_NOT_FOUND:
                    msg = Resources.WrapperErrorCodeConfigIntNotFoundStr;
                    break;
                case Enum_DataManager_Wrapper_Error.DM_ERROR_CONFIG_FILE_MACHINE_ID_NOT_FOUND:
                    msg = Resources.WrapperErrorCodeConfigMachineIDNotFoundStr;
                    break;
                case Enum_DataManager_Wrapper_Error.DM_ERROR_CONFIG_FILE_NOT_FOUND:
                    msg = Resources.WrapperErrorCodeConfigFileNotFoundStr;
                    break;
                default:
                    //should not get here
                    break;
            }

            return msg;
        }

        /// <summary>
        /// Two checks in order: the status of an installed Windows service with this name, then any
        /// running process with the same name, so a broker started by hand rather than as a service
        /// also counts. An exception from either check, such as ServiceController failing when no
        /// such service is installed, is logged as a warning and the next check runs; false comes
        /// back only when neither finds it.
        /// </summary>
        private static bool isMqttBrokerRunning() {
            string service_name = "mosquitto";
            try {
                ServiceController sc = new ServiceController();
                sc.ServiceName = service_name;
                if (sc.Status == ServiceControllerStatus.Running) {
                    return true;
                }
            }
            catch (Exception t_ex) {
                Log.Global.Warning("Caught an exception checking for "+service_name+" service because: "+ Environment.NewLine + t_ex.Message);
            }

            try {
                // GetProcessesByName takes the process name without the .exe extension.
                var processes = Process.GetProcessesByName(service_name);
                if (processes.Length > 0) {
                    return true;
                }
            }
            catch (Exception t_ex) {
                Log.Global.Warning("Caught an exception checking for " + service_name + " service because: " + Environment.NewLine + t_ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Order matters: the queue is created first, the broker check runs before the interface is
        /// initialized, and the client ID and settings are fixed before the worker starts because
        /// ReadDataThread uses them at once. At the first failed step it writes a message to the
        /// user console and returns false, and no worker is started.
        /// </summary>
        public static bool Initialize()
        {
            double[] null_database = new double[7];

            //create command queue ...
            m_CommandQueue = new List<commandQueueItem>();

            EcTypes.ErrorStatus errorStatus;

            // Without a running broker the interface is never initialized and Initialize stops
            // here.
            if (!isMqttBrokerRunning()) {
                Log.UserConsole.Console(Resources.LogStatusMQTTBrokerNotRunningStr);
                return false;
            }

            // Initializes the shared interface in the GUI role, pointing it at the configured
            // config and log directories.
            errorStatus = ECSingletons.m_ec_interface.Initialize(EcTypes.ECRole.Pulse_GUI, Tools.ConfigAppGui.ConfigDirectory,  Tools.ConfigAppGui.LogDirectory);
            // An exception inside the interface gets a message that includes its last exception
            // text; any other status except NO_ERROR gets a generic message.
            if (errorStatus == EcTypes.ErrorStatus.ERROR_EC_EXCEPTION) {
                var ecInitError = Resources.LogStatusECInitErrorStr
                    + " " + ECSingletons.m_ec_interface.get_last_ec_wrapper_exception_msg()
                    + ". " + Resources.LogStatusExitApplicationStr;
                Log.UserConsole.Console(ecInitError);
                return false;
            }
            else if (errorStatus != EcTypes.ErrorStatus.NO_ERROR) {
                var ecInitError = Resources.LogStatusECInitErrorStr + " - " + Resources.LogStatusExitApplicationStr;
                Log.UserConsole.Console(ecInitError);
                return false;
            }
            else {
                Log.UserConsole.Console(Resources.LogStatusSearchingServiceStr);

                Stopwatch sw = new Stopwatch();
                sw.Start();
                // UpdateConnections is retried every 500 ms until the service is reported alive or
                // Tools.EdgeClientInitTimeout milliseconds pass; e.g. a limit of 10000 allows
                // about 20 attempts.
                while (sw.ElapsedMilliseconds < Tools.EdgeClientInitTimeout) {
                    UpdateConnections();
                    if (ECSingletons.m_ec_interface.PulseServiceAlive) {
                        break;
                    }
                    Thread.Sleep(500);

                }
                // Checked again after the loop because the loop also ends when the time runs out.
                if (!ECSingletons.m_ec_interface.PulseServiceAlive) {
                    var err_msg = Resources.ErrorMsgNoPulseDeviceFound;

                    Log.UserConsole.Console(err_msg);
                    return false;
                }

                string pulseServiceClientId = "";
                // The role lookup replaces whatever ID UpdateConnections selected; if it fails,
                // the same no-device message is shown as for a missing service.
                if (ECSingletons.m_ec_interface.GetClientId(EcTypes.ECRole.Pulse_Service,
                    out pulseServiceClientId)) {

                    ECSingletons.m_ec_interface.SelectedPulseServiceClientId = pulseServiceClientId;

                } else
                {
                    var err_msg = Resources.ErrorMsgNoPulseDeviceFound;

                    Log.UserConsole.Console(err_msg);
                    return false;
                }
                // Tools.PulseServiceClientId is a copy made once here and used by the alert
                // methods, whereas SelectedPulseServiceClientId is replaced by UpdateConnections
                // on every worker pass and used by the stream reads.
                Tools.PulseServiceClientId = ECSingletons.m_ec_interface.SelectedPulseServiceClientId;

                // Settings are initialized before MachineID is read and before the worker starts,
                // since ReadDataThread reads the language and system settings immediately.
                SettingsManager.Settings.Initialize();
                MachineID = SettingsManager.Settings.System.MachineSerial;

                // Subscribed before the worker starts; the interface's send-complete notification
                // is handled by AlertsSendTestMessage_OnSendComplete.
                PulseECInterface.ECInterface.SendCompletedCallback +=
                    AlertsSendTestMessage_OnSendComplete;

                ReadSensorDataThread = new Thread(ReadDataThread);
                ReadSensorDataThread.Start();

                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER,
                    "DataCollectionWrapperInterfaceInitialize Completed!");

                return (true);
            }
        }

        #endregion Command Queue Handling Methods

        #region Alerts

        private static string _testSendResultMsg = "";

        public static string TestSendResultMsg
        {
            get { return _testSendResultMsg; }
            set { _testSendResultMsg = value; }
        }

        /// <summary>
        /// Handles the interface's send-complete notification for a test alert. A false value is
        /// only logged. On true it reads the result from the service, writes the service's complete
        /// flag back to false so the next test begins from a cleared flag, logs the outcome and
        /// sets TestSendCompleted and TestSendResultMsg for code that polls them after
        /// sendTestEmail.
        /// </summary>
        private static void AlertsSendTestMessage_OnSendComplete(bool t_value)
        {
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER,
                "AlertsSendTestMessage_OnSendComplete value={0}", t_value);

            if (!t_value)
            {
                return;
            }


            EdgeClientTypeCollection.GenericRequestStatus dataResult = new EdgeClientTypeCollection.GenericRequestStatus();
            dataResult.ErrorID = 0;
            dataResult.ErrorMessage = "Failed send";
            dataResult.status = false;

            if (t_value)
            {
                ECSingletons.m_ec_interface.read_alerts_send_test_alert_result(
                    ECSingletons.m_ec_interface.SelectedPulseServiceClientId,
                    out dataResult);
                ECSingletons.m_ec_interface.write_alerts_test_send_complete(
                    ECSingletons.m_ec_interface.SelectedPulseServiceClientId,
                    false);

                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER,
                    "Send Test notification results: status={0}, ID={1}, results message= {2}",
                    dataResult.status, dataResult.ErrorID, dataResult.ErrorMessage);
                TestSendCompleted = true;
                TestSendResultMsg = dataResult.ErrorMessage;
            }
        }

        private static bool _testSendCompleted = false;

        public static bool TestSendCompleted
        {
            get { return _testSendCompleted; }
            set { _testSendCompleted = value; }
        }

        /// <summary>
        /// Queues TARE then CLR; both are written on the worker's next live pass, in that order.
        /// </summary>
        public static void tareSensors()
        {
            QueueCommand(COMMAND_TYPE.PROTOCOL_COMMAND, PROTOCOL_COMMAND_ID.TARE_CMD, default(EcTypes.Event_ID), "", "", "",
                "");
            QueueCommand(COMMAND_TYPE.PROTOCOL_COMMAND, PROTOCOL_COMMAND_ID.CLR_CMD, default(EcTypes.Event_ID), "", "", "",
                "");
        }

        /// <summary>
        /// Stores the range only; the read starts when dataMode is set to HISTORY_DATA_MODE and the
        /// worker reaches its next pass. Clearing the completion flag here means a poller waits for
        /// this request instead of seeing the previous read's result.
        /// </summary>
        public static void setHistoryReadRange(string t_machine_id,
            UInt32 t_sensor_id, Enum_DataManager_Wrapper_Collection_Type t_sensor_type, string t_start_time,
            string t_end_time, Enum_DataManager_Wrapper_Density t_density)
        {
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO,
                "setHistoryReadRange machine {0} sensor {1} id {2} start time {3} end time {4} density {5}",
                t_machine_id, t_sensor_type, t_sensor_id, t_start_time, t_end_time, t_density);

            m_get_history_data.machine_id = t_machine_id;
            m_get_history_data.sensor_id = t_sensor_id;
            m_get_history_data.sensor_type = t_sensor_type;
            m_get_history_data.start_time = t_start_time;
            m_get_history_data.end_time = t_end_time;
            m_get_history_data.density = t_density;

            _historyReadCompleted = false;
        }

        /// <summary>
        /// Turns a sensor status bit field into one ErrorEnum. It returns NO_ERROR unless at least
        /// one of bits 1, 2 or 8 is set, and only then looks at the type-specific bits. Bit 8 is
        /// tested last in every case, so it wins over anything else set. A type without a case, or
        /// a status with no matching bit for its type, leaves NO_ERROR.
        /// </summary>
        private static ErrorEnum getErrorCodeFromSensorStatus(int t_sensor_status,
            Enum_DataManager_Wrapper_Collection_Type t_sensor_type, uint t_sensor_id)
        {
            ErrorEnum retVal = ErrorEnum.NO_ERROR;
            if ((t_sensor_status & (2 | 1 | 8)) == 0)
            {
                return retVal;
            }

            switch (t_sensor_type)
            {
                case Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS:

                    // ID 0 maps to the ZRAM codes and any other ID to the BASE codes; the worker
                    // passes 0 for AccelSensor1 and 1 for AccelSensor2. Later tests override
                    // earlier ones: status 3 (bits 1 and 2) gives CRITICAL, and 11 adds bit 8 and
                    // gives DISCONNECTED.
                    if (t_sensor_id == 0)
                    {
                        if ((t_sensor_status & 1) != 0)
                            retVal = ErrorEnum.ZRAM_WARNING;

                        if ((t_sensor_status & 2) != 0)
                            retVal = ErrorEnum.ZRAM_CRITICAL;

                        if ((t_sensor_status & 8) != 0)
                            retVal = ErrorEnum.ZRAM_DISCONNECTED;
                    }
                    else
                    {
                        if ((t_sensor_status & 1) != 0)
                            retVal = ErrorEnum.BASE_WARNING;

                        if ((t_sensor_status & 2) != 0)
                            retVal = ErrorEnum.BASE_CRITICAL;

                        if ((t_sensor_status & 8) != 0)
                            retVal = ErrorEnum.BASE_DISCONNECTED;
                    }

                    break;
                case Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS:
                    if ((t_sensor_status & 1) != 0)
                        retVal = ErrorEnum.HUMIDITY_WARNING;

                    if ((t_sensor_status & 2) != 0)
                        retVal = ErrorEnum.HUMIDITY_CRITICAL;

                    if ((t_sensor_status & 8) != 0)
                        retVal = ErrorEnum.HUMIDITY_DISCONNECTED;

                    break;

                case Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS:

                    // For temperature the first matching bit wins in the order 128, 64, 256, 512,
                    // 16, 32, and bit 8 can still replace the result. Example: status 145
                    // (128+16+1) passes the gate and gives TEMP_LOW_CRITICAL; 153 adds 8 and gives
                    // TEMP_DISCONNECTED.
                    if ((128 & t_sensor_status) != 0)
                        retVal = ErrorEnum.TEMP_LOW_CRITICAL;
                    else if ((64 & t_sensor_status) != 0)
                        retVal = ErrorEnum.TEMP_HIGH_CRITICAL;
                    else if ((256 & t_sensor_status) != 0)
                        retVal = ErrorEnum.TEMP_SWING_1_HR_CRITICAL;
                    else if ((512 & t_sensor_status) != 0)
                        retVal = ErrorEnum.TEMP_SWING_24_HR_CRITICAL;
                    else if ((16 & t_sensor_status) != 0)
                        retVal = ErrorEnum.TEMP_HIGH_WARNING;
                    else if ((32 & t_sensor_status) != 0)
                        retVal = ErrorEnum.TEMP_LOW_WARNING;

                    if ((t_sensor_status & 8) != 0)
                        retVal = ErrorEnum.TEMP_DISCONNECTED;

                    break;

                case Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS:
                    // Same priority scheme as temperature without the swing bits: 128, 64, 16, 32,
                    // after which bit 8 overrides.
                    if ((128 & t_sensor_status) != 0)
                        retVal = ErrorEnum.AIRPRESSURE_LOW_CRITICAL;
                    else if ((64 & t_sensor_status) != 0)
                        retVal = ErrorEnum.AIRPRESSURE_HIGH_CRITICAL;
                    else if ((16 & t_sensor_status) != 0)
                        retVal = ErrorEnum.AIRPRESSURE_HIGH_WARNING;
                    else if ((32 & t_sensor_status) != 0)
                        retVal = ErrorEnum.AIRPRESSURE_LOW_WARNING;

                    if ((t_sensor_status & 8) != 0)
                        retVal = ErrorEnum.AIRPRESSURE_DISCONNECTED;
                    break;

                case Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS:
                    if ((128 & t_sensor_status) != 0)
                        retVal = ErrorEnum.LUMINANCE_LOW_CRITICAL;
                    else if ((64 & t_sensor_status) != 0)
                        retVal = ErrorEnum.LUMINANCE_HIGH_CRITICAL;
                    else if ((16 & t_sensor_status) != 0)
                        retVal = ErrorEnum.LUMINANCE_HIGH_WARNING;
                    else if ((32 & t_sensor_status) != 0)
                        retVal = ErrorEnum.LUMINANCE_LOW_WARNING;

                    if ((t_sensor_status & 8) != 0)
                        retVal = ErrorEnum.LUMINANCE_DISCONNECTED;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Asks the user for a CSV path and stores it in sensor_data_csv_file_name; no sensor data
        /// is written here. The suggested name is a type letter plus the stored sensor ID:
        /// temperature sensor 2 gives Pulse_T2, humidity uses H and every other type G.
        /// </summary>
        public static void export_data()
        {
            Stream myStream;
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            saveFileDialog1.Filter = "csv files (*.csv)|*.csv|All files (*.*)|*.*";
            // FilterIndex is one-based, so 2 preselects the All files entry rather than the CSV
            // filter.
            saveFileDialog1.FilterIndex = 2;
            saveFileDialog1.DefaultExt = "csv";

            string tmpStr = "G";
            if (m_get_history_data.sensor_type == Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS)
            {
                tmpStr = "H";
            }
            else if (m_get_history_data.sensor_type == Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS)
            {
                tmpStr = "T";
            }
            saveFileDialog1.FileName = string.Format("Pulse_{0}{1}", tmpStr, m_get_history_data.sensor_id);
            saveFileDialog1.RestoreDirectory = true;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // OpenFile creates the chosen file, or empties an existing one, and the stream is
                // closed at once, leaving an empty file at the stored path.
                if ((myStream = saveFileDialog1.OpenFile()) != null)
                {
                    sensor_data_csv_file_name = saveFileDialog1.FileName;
                    myStream.Close();
                }
            }
        }

        public static void WriteAlertsUpdate()
        {
            // after new data is written this must be called so the service application knows
            //  that the data is ready to be processed
            ECSingletons.m_ec_interface.write_alerts_update(Tools.PulseServiceClientId, true);
        }

        public static bool CheckAlertsDataReady()
        {
            // this will return false if the service has not yet processed the last update
            return ECSingletons.m_ec_interface.IsAlertsDataReady(Tools.PulseServiceClientId);
        }

        /// <summary>
        /// TestSendCompleted is cleared before the trigger is written, so a completion that arrives
        /// quickly is not wiped out afterwards; the result arrives through
        /// AlertsSendTestMessage_OnSendComplete. Nothing happens when the shared interface is null.
        /// </summary>
        public static void sendTestEmail()
        {
            if (ECSingletons.m_ec_interface != null)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "Start Send Test notification");
                TestSendCompleted = false;
                ECSingletons.m_ec_interface.write_send_test_alert(
                    ECSingletons.m_ec_interface.SelectedPulseServiceClientId, true);
            }
        }

        /// <summary>
        /// Reads the subscriber list from the service using the client ID fixed in Initialize and
        /// copies every field into a new AlertsEntryData, keeping the order.
        /// </summary>
        public static List<AlertsEntryData> GetSubscriberList()
        {
            List<EdgeClientTypeCollection.AlertsSubscribers> t_ec_subscribe_list = null;

            if (ECSingletons.m_ec_interface != null)
            {
                t_ec_subscribe_list = new List<EdgeClientTypeCollection.AlertsSubscribers>();
                ECSingletons.m_ec_interface.read_alerts_subscribers(Tools.PulseServiceClientId,
                    out t_ec_subscribe_list);
            }

            List<AlertsEntryData> subscriber_list = new List<AlertsEntryData>();

            // i advances together with the foreach, so each [i] below is the element currently
            // being enumerated.
            int i = 0;
            foreach (EdgeClientTypeCollection.AlertsSubscribers ec_subscribe in t_ec_subscribe_list)
            {
                AlertsEntryData subscribe_entry = new AlertsEntryData();
                subscribe_entry.firstName = t_ec_subscribe_list[i].firstName;
                subscribe_entry.lastName = t_ec_subscribe_list[i].lastName;
                subscribe_entry.phoneNumber = t_ec_subscribe_list[i].phoneNumber;
                subscribe_entry.carrier = t_ec_subscribe_list[i].carrier;
                subscribe_entry.email = t_ec_subscribe_list[i].email;
                subscribe_entry.crashAlerts = t_ec_subscribe_list[i].crashAlerts;
                subscribe_entry.vibrationAlerts = t_ec_subscribe_list[i].vibrationAlerts;
                subscribe_entry.tempAlerts = t_ec_subscribe_list[i].tempAlerts;
                subscribe_entry.humidityAlerts = t_ec_subscribe_list[i].humidityAlerts;
                subscribe_entry.airPressureAlerts = t_ec_subscribe_list[i].airPressureAlerts;
                subscribe_entry.luminanceAlerts = t_ec_subscribe_list[i].luminanceAlerts;
                subscribe_entry.ignoreWarningEvents = t_ec_subscribe_list[i].ignoreWarningEvents;
                subscribe_entry.machineEvents = t_ec_subscribe_list[i].machineEvents;
                subscribe_entry.SMSProvider = t_ec_subscribe_list[i].SMSProvider;

                subscribe_entry.SMSAuthIdNexmo = t_ec_subscribe_list[i].SMSAuthIdNexmo;
                subscribe_entry.SMSAuthTokenNexmo = t_ec_subscribe_list[i].SMSAuthTokenNexmo;
                subscribe_entry.SMSPhoneNumberNexmo = t_ec_subscribe_list[i].SMSPhoneNumberNexmo;

                subscribe_entry.SMSAuthIdTwilio = t_ec_subscribe_list[i].SMSAuthIdTwilio;
                subscribe_entry.SMSAuthTokenTwilio = t_ec_subscribe_list[i].SMSAuthTokenTwilio;
                subscribe_entry.SMSPhoneNumberTwilio = t_ec_subscribe_list[i].SMSPhoneNumberTwilio;

                subscriber_list.Add(subscribe_entry);
                i++;
            }

            return subscriber_list;
        }

        /// <summary>
        /// Appends converted entries to t_ec_subscribe_list, which the caller must already have
        /// created; it is the reverse of the copy in GetSubscriberList, field for field.
        /// </summary>
        private static void copySubscribeListToECAlertsList(List<AlertsEntryData> t_subscriber_list,
            List<EdgeClientTypeCollection.AlertsSubscribers> t_ec_subscribe_list)
        {
            int i = 0;
            foreach (AlertsEntryData entry in t_subscriber_list)
            {
                EdgeClientTypeCollection.AlertsSubscribers subscribe_entry =
                    new EdgeClientTypeCollection.AlertsSubscribers();
                subscribe_entry.firstName = t_subscriber_list[i].firstName;
                subscribe_entry.lastName = t_subscriber_list[i].lastName;
                subscribe_entry.phoneNumber = t_subscriber_list[i].phoneNumber;
                subscribe_entry.carrier = t_subscriber_list[i].carrier;
                subscribe_entry.email = t_subscriber_list[i].email;
                subscribe_entry.crashAlerts = t_subscriber_list[i].crashAlerts;
                subscribe_entry.vibrationAlerts = t_subscriber_list[i].vibrationAlerts;
                subscribe_entry.tempAlerts = t_subscriber_list[i].tempAlerts;
                subscribe_entry.humidityAlerts = t_subscriber_list[i].humidityAlerts;
                subscribe_entry.airPressureAlerts = t_subscriber_list[i].airPressureAlerts;
                subscribe_entry.luminanceAlerts = t_subscriber_list[i].luminanceAlerts;
                subscribe_entry.ignoreWarningEvents = t_subscriber_list[i].ignoreWarningEvents;
                subscribe_entry.machineEvents = t_subscriber_list[i].machineEvents;
                subscribe_entry.SMSProvider = t_subscriber_list[i].SMSProvider;

                subscribe_entry.SMSAuthIdNexmo = t_subscriber_list[i].SMSAuthIdNexmo;
                subscribe_entry.SMSAuthTokenNexmo = t_subscriber_list[i].SMSAuthTokenNexmo;
                subscribe_entry.SMSPhoneNumberNexmo = t_subscriber_list[i].SMSPhoneNumberNexmo;

                subscribe_entry.SMSAuthIdTwilio = t_subscriber_list[i].SMSAuthIdTwilio;
                subscribe_entry.SMSAuthTokenTwilio = t_subscriber_list[i].SMSAuthTokenTwilio;
                subscribe_entry.SMSPhoneNumberTwilio = t_subscriber_list[i].SMSPhoneNumberTwilio;

                t_ec_subscribe_list.Add(subscribe_entry);
                i++;
            }
        }

        /// <summary>
        /// Raises the alerts-update flag, then polls every 500 ms, at most 10 times (about 5
        /// seconds), for the service to report the data ready. It returns when the limit is reached
        /// even if the service never answers, so callers continue either way.
        /// </summary>
        private static void clearAlertsSamplesInService()
        {
            const int MaxWaitTime = 5; // seconds
            const int MillisecondsPerSecond = 1000;

            WriteAlertsUpdate();
            for (int clearing_delay = 0; clearing_delay < MaxWaitTime*2; clearing_delay++)
            {
                if (CheckAlertsDataReady())
                {
                    break;
                }

                Thread.Sleep(MillisecondsPerSecond/2);
            }
        }

        /// <summary>
        /// Runs the update handshake in clearAlertsSamplesInService first, then converts the whole
        /// list and writes it in a single call. When the shared interface is null the list is still
        /// converted, but nothing is written.
        /// </summary>
        public static void SaveSubscriberList(List<AlertsEntryData> t_subscriber_list)
        {
            List<EdgeClientTypeCollection.AlertsSubscribers> t_ec_subscribe_list =
                new List<EdgeClientTypeCollection.AlertsSubscribers>();
            clearAlertsSamplesInService();
            copySubscribeListToECAlertsList(t_subscriber_list, t_ec_subscribe_list);
            if (ECSingletons.m_ec_interface != null)
            {
                ECSingletons.m_ec_interface.write_alerts_subscribers(Tools.PulseServiceClientId,
                    t_ec_subscribe_list);
            }
        }

        /// <summary>
        /// Appends one EC provider entry per mobile provider; the caller supplies and owns the
        /// target list.
        /// </summary>
        private static void copyProvidersListToECProvidersList(List<AlertsMobileProviders> t_providers_list,
            List<EdgeClientTypeCollection.AlertsProviders> t_ec_providers_list)
        {
            int i = 0;
            foreach (AlertsMobileProviders entry in t_providers_list)
            {
                EdgeClientTypeCollection.AlertsProviders provider_entry = new EdgeClientTypeCollection.AlertsProviders();
                provider_entry.carrier = t_providers_list[i].carrier;
                provider_entry.email = t_providers_list[i].email;
                provider_entry.phoneNumberFormat = t_providers_list[i].phoneNumberFormat;
                provider_entry.phoneNumberLength = t_providers_list[i].phoneNumberLength;

                t_ec_providers_list.Add(provider_entry);
                i++;
            }
        }

        /// <summary>
        /// Appends converted entries to t_providers_list, so the caller must pass a created list
        /// for anything to be added.
        /// </summary>
        private static void copyECProvidersListToProviderList(List<AlertsMobileProviders> t_providers_list,
            List<EdgeClientTypeCollection.AlertsProviders> t_ec_providers_list)
        {
            int i = 0;
            foreach (EdgeClientTypeCollection.AlertsProviders entry in t_ec_providers_list)
            {
                AlertsMobileProviders provider_entry = new AlertsMobileProviders();
                provider_entry.carrier = t_ec_providers_list[i].carrier;
                provider_entry.email = t_ec_providers_list[i].email;
                provider_entry.phoneNumberFormat = t_ec_providers_list[i].phoneNumberFormat;
                provider_entry.phoneNumberLength = t_ec_providers_list[i].phoneNumberLength;

                t_providers_list.Add(provider_entry);
                i++;
            }
        }

        /// <summary>
        /// Reads providers from the service and converts them; t_providers_list is created only
        /// when the shared interface exists, and that list is what is returned.
        /// </summary>
        public static List<AlertsMobileProviders> GetProviderList()
        {
            List<AlertsMobileProviders> t_providers_list = null;
            List<EdgeClientTypeCollection.AlertsProviders> t_ec_providers_list =
                new List<EdgeClientTypeCollection.AlertsProviders>();

            if (ECSingletons.m_ec_interface != null)
            {
                t_providers_list = new List<AlertsMobileProviders>();
                ECSingletons.m_ec_interface.read_alerts_providers(Tools.PulseServiceClientId,
                    out t_ec_providers_list);
            }

            copyECProvidersListToProviderList(t_providers_list, t_ec_providers_list);

            return t_providers_list;
        }

        #endregion Alerts

        /// <summary>
        /// Runs one history request as a flag handshake: write the parameters, clear the completed
        /// flag, raise the start flag, poll for completion, then lower the start flag. The data for
        /// the requested sensor is then read back, the matching DataManager series is cleared and
        /// refilled, and historyReadCompleted is set. Only the worker calls it, and only when a
        /// client ID is selected.
        /// </summary>
        private static void handleHistoryRead()
        {
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "GetHistory data mode");
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO,
                "GetHistory Data MachID {0}, Sensor Type {1}, Sensor ID {2}, Start: {3}, End: {4}, density: {5}",
                m_get_history_data.machine_id, m_get_history_data.sensor_type, m_get_history_data.sensor_id,
                m_get_history_data.start_time, m_get_history_data.end_time, m_get_history_data.density);

            //read EC_data

            var requestParams = new EdgeClientTypeCollection.GetHistoryDataRequestParams();

            requestParams.sensor_type = (int) m_get_history_data.sensor_type;
            requestParams.sensor_id = (int) m_get_history_data.sensor_id;
            requestParams.start_time = m_get_history_data.start_time;
            requestParams.end_time = m_get_history_data.end_time;
            requestParams.machine_id = m_get_history_data.machine_id;
            requestParams.density = (int) m_get_history_data.density;

            ECSingletons.m_ec_interface.write_history_request_params(
                ECSingletons.m_ec_interface.SelectedPulseServiceClientId, requestParams);

            // The completed flag is cleared before the start flag is raised, so a true read in the
            // poll below belongs to this request rather than an earlier one.
            ECSingletons.m_ec_interface.write_history_request_completed(
                ECSingletons.m_ec_interface.SelectedPulseServiceClientId, false);
            ECSingletons.m_ec_interface.write_history_start_request(
                ECSingletons.m_ec_interface.SelectedPulseServiceClientId, true);

            Boolean gotData = false;
            // Up to 100 polls 100 ms apart, roughly 10 seconds, ending early once the service
            // reports completion. After a timeout the code still lowers the start flag and reads
            // back whatever data the service holds.
            for (var timeout = 100; timeout > 0; timeout--)
            {
                Thread.Sleep(100);
                ECSingletons.m_ec_interface.read_history_request_completed(
                    ECSingletons.m_ec_interface.SelectedPulseServiceClientId,
                    out gotData);
                if (gotData)
                {
                    break;
                }
            }

            // The start flag is lowered whether or not the poll saw completion.
            ECSingletons.m_ec_interface.write_history_start_request(
                ECSingletons.m_ec_interface.SelectedPulseServiceClientId, false);

            List<EdgeClientTypeCollection.StandardSensorData> sensor_data_entries =
                new List<EdgeClientTypeCollection.StandardSensorData>();
            List<EdgeClientTypeCollection.GData> accel_data_entries =
                new List<EdgeClientTypeCollection.GData>();

            // Accelerometer history comes back as GData with a vector and three axis values, every
            // other type as StandardSensorData with one value, so the list that is read depends on
            // the type.
            if (requestParams.sensor_type == (short) PulseECInterface.ECInterface.EnumSensorType.HEX_ACCEL_CS)
            {
                ECSingletons.m_ec_interface.read_history_sensor_data(
                    ECSingletons.m_ec_interface.SelectedPulseServiceClientId,
                    requestParams.sensor_id + 1, //add sensor Id offset, 
                    (PulseECInterface.ECInterface.EnumSensorType) requestParams.sensor_type,
                    out accel_data_entries);

                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER,
                    "History data accel entries = {0} for sensor type {1} number {2}",
                    accel_data_entries.Count, m_get_history_data.sensor_type, m_get_history_data.sensor_id);

                foreach (EdgeClientTypeCollection.GData entry in accel_data_entries)
                {
                    var sensor_entry = entry;
                    if (sensor_entry.Timestamp != "\0")
                    {
                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER,
                            "{0} vector value={1} x={2} y={3} z={4} status={5}",
                            sensor_entry.Timestamp, sensor_entry.vector_value, sensor_entry.x_axis_value,
                            sensor_entry.y_axis_value,
                            sensor_entry.z_axis_value, sensor_entry.status);
                    }
                }
            }
            else
            {
                ECSingletons.m_ec_interface.read_history_sensor_data(
                    ECSingletons.m_ec_interface.SelectedPulseServiceClientId,
                    requestParams.sensor_id + 1, //add sensor Id offset, 
                    (PulseECInterface.ECInterface.EnumSensorType) requestParams.sensor_type,
                    out sensor_data_entries);

                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER,
                    "History data entries = {0} for sensor type {1} number {2}",
                    sensor_data_entries.Count, m_get_history_data.sensor_type, m_get_history_data.sensor_id);

                foreach (EdgeClientTypeCollection.StandardSensorData entry in sensor_data_entries)
                {
                    var sensor_entry = entry;
                    if (sensor_entry.time_stamp != "\0")
                    {
                        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER, "{0} value={1} status={2}",
                            sensor_entry.time_stamp, sensor_entry.value, sensor_entry.status);
                    }
                }
            }
            CultureInfo culture = CultureInfo.InvariantCulture;
            switch (m_get_history_data.sensor_type)
            {
                case Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS:
                {
                    AccelData accel_data = new AccelData(0, 0, 0, 0);

                    // ID 0 refills the ZRAM accelerometer series and any other ID the BASE series,
                    // the same split getErrorCodeFromSensorStatus makes.
                    if (requestParams.sensor_id == 0)
                    {
                        // Clearing first leaves the series holding only the requested range
                        // instead of mixing it with live readings added earlier.
                        DataManager.clearAccelRam();

                        foreach (EdgeClientTypeCollection.GData entry in accel_data_entries)
                        {
                            var sensor_entry = entry;

                            // One accel_data object is reused for every entry; its fields are
                            // overwritten before each call to updateAccelRam.
                            accel_data.vector = sensor_entry.vector_value;
                            accel_data.x = sensor_entry.x_axis_value;
                            accel_data.y = sensor_entry.y_axis_value;
                            accel_data.z = sensor_entry.z_axis_value;

                            if (sensor_entry.Timestamp != "\0")
                            {
                                DataManager.updateAccelRam(accel_data, sensor_entry.Timestamp);
                            }
                        }
                    }
                    else
                    {
                        DataManager.clearAccelBase();
                        foreach (EdgeClientTypeCollection.GData entry in accel_data_entries)
                        {
                            var sensor_entry = entry;

                            accel_data.vector = sensor_entry.vector_value;
                            accel_data.x = sensor_entry.x_axis_value;
                            accel_data.y = sensor_entry.y_axis_value;
                            accel_data.z = sensor_entry.z_axis_value;

                            if (sensor_entry.Timestamp != "\0")
                            {
                                DataManager.updateAccelBase(accel_data, sensor_entry.Timestamp);
                            }
                        }
                    }
                    break;
                }

                case Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS:
                {
                    DataManager.clearTemperature();

                    int index = 0;
                    foreach (EdgeClientTypeCollection.StandardSensorData sensor_entry in sensor_data_entries)
                    {
                        if (sensor_entry.time_stamp != "\0")
                        {
                            DataManager.updateTemperature(sensor_entry.value, sensor_entry.time_stamp);
                        }
                        index++;
                    }
                    break;
                }

                case Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS:
                {
                    DataManager.clearHumidity();

                    foreach (EdgeClientTypeCollection.StandardSensorData sensor_entry in sensor_data_entries)
                    {
                        if (sensor_entry.time_stamp != "\0")
                        {
                            DataManager.updateHumidity(sensor_entry.value, sensor_entry.time_stamp);
                        }
                    }
                    break;
                }

                case Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS:
                {
                    DataManager.clearLuminance();

                    foreach (EdgeClientTypeCollection.StandardSensorData sensor_entry in sensor_data_entries)
                    {
                        if (sensor_entry.time_stamp != "\0")
                        {
                            DataManager.updateLuminance(sensor_entry.value, sensor_entry.time_stamp);
                        }
                    }
                    break;
                }

                case Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS:
                {
                    DataManager.clearAirPressure();

                    foreach (EdgeClientTypeCollection.StandardSensorData sensor_entry in sensor_data_entries)
                    {
                        if (sensor_entry.time_stamp != "\0")
                        {
                            DataManager.updateAirPressure(sensor_entry.value, sensor_entry.time_stamp);
                        }
                    }
                    break;
                }
            }
            // Completion is raised once DataManager is refilled, so a UI thread that polls this
            // flag reads the whole history.
            historyReadCompleted = true;
        }

        /// <summary>
        /// Refreshes the interface's connection lists and selects the first active client, or the
        /// empty string when none is active. ReadDataThread checks for that empty ID before any
        /// history or live reads.
        /// </summary>
        private static void UpdateConnections()
        {
            List<string> activeClientIds;
            List<string> stateOkClientIds;
            List<string> noAgentClientIds;

            ECSingletons.m_ec_interface.UpdateConnectionList(out activeClientIds, out stateOkClientIds,
                out noAgentClientIds);

            // Create list used to find selected Pulse service
            if (activeClientIds.Count > 0)
            {
                ECSingletons.m_ec_interface.SelectedPulseServiceClientId = activeClientIds[0];
            }
            else
            {
                ECSingletons.m_ec_interface.SelectedPulseServiceClientId = "";
            }
        }

        /// <summary>
        /// Loads the stored event log when live mode starts: request a range ending now, wait for
        /// the service to finish, then add every event to the expanded history log and the last
        /// five in list order to the short log.
        /// </summary>
        private static void getEventHistoryLogData()
        {
            // The completed flag is cleared before the request is sent, so the poll below does not
            // pick up a completion left from an earlier request.
            ECSingletons.m_ec_interface.write_history_event_log_request_completed(
                ECSingletons.m_ec_interface.SelectedPulseServiceClientId, false);
            Thread.Sleep(100);
            var requestParams = new EdgeClientTypeCollection.GetHistoryDataRequestParams();

            SystemSettingsManager systemSettings = SettingsManager.Settings.System;
            // The range is four times the database delete-days setting, e.g. 30 gives 120 days; a
            // setting of 0 falls back to 365 days.
            int days_to_get = 4 * systemSettings.DatabaseMgmtDeleteDays;
            if (days_to_get == 0)
            {
                days_to_get = 365;
            }
            DateTime curr_time = DateTime.Now;
            TimeSpan timeSpan = new TimeSpan(days_to_get, 0, 0, 0, 0);

            DateTime start_time = curr_time.Subtract(timeSpan);

            // start_time_str holds now and end_time_str the earlier moment; the next two
            // assignments cross them, so the request's start_time is the earlier time and end_time
            // is now. The escaped separators make the dash, colon and dot literal, so the current
            // culture's time separator cannot change them.
            string start_time_str = curr_time.ToString("yyyy\\-MM\\-dd HH\\:mm\\:ss\\.fff");
            string end_time_str = start_time.ToString("yyyy\\-MM\\-dd HH\\:mm\\:ss\\.fff");
            requestParams.end_time = start_time_str;
            requestParams.start_time = end_time_str;
            requestParams.machine_id = MachineID;
            // Sensor fields are set to 0 for the event-log request, since the same parameter
            // stream also carries sensor history requests.
            requestParams.sensor_id = 0;
            requestParams.sensor_type = 0;
            ECSingletons.m_ec_interface.write_history_request_params(
                ECSingletons.m_ec_interface.SelectedPulseServiceClientId, requestParams);

            ECSingletons.m_ec_interface.write_history_event_log_start_request(
                ECSingletons.m_ec_interface.SelectedPulseServiceClientId, true);

            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER,
                "Waiting for service to complete event Log read start time: {0}", DateTime.Now);

            Boolean gotData = false;
            // 20000 / 100 gives 200 polls 100 ms apart, about 20 seconds, twice the wait
            // handleHistoryRead allows for sensor history.
            for (var timeout = 20000 / 100; timeout > 0; timeout--)
            {
                Thread.Sleep(100);
                ECSingletons.m_ec_interface.read_history_event_log_request_completed(
                    ECSingletons.m_ec_interface.SelectedPulseServiceClientId,
                    out gotData);
                if (gotData)
                {
                    break;
                }
            }

            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER,
                "Done waiting for service to complete event Log read end time: {0}", DateTime.Now);

            if (gotData)
            {
                List<EdgeClientTypeCollection.PulseEvent> pulseEvent =
                    new List<EdgeClientTypeCollection.PulseEvent>();

                ECSingletons.m_ec_interface.read_history_event_log(
                    ECSingletons.m_ec_interface.SelectedPulseServiceClientId,
                    out pulseEvent);

                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER,
                    "Service completed event log read! Adding events to history log. Total events={0}, start add: {1} ",
                    pulseEvent.Count, DateTime.Now);

                // num_events counts down as events are visited, so the check below is true only
                // for the last five in list order; e.g. with 8 events the 4th through 8th go to
                // the short log.
                int num_events = pulseEvent.Count();
                foreach (EdgeClientTypeCollection.PulseEvent hub_event in pulseEvent)
                {
                    --num_events;
                    HistoryControl.HistoryLog newLog = new HistoryControl.HistoryLog();
                    newLog.timestamp = hub_event.Timestamp;
                    // For a NoEvent entry with a non-empty Param3, Param3 becomes the message;
                    // otherwise the service's event description is used.
                    if ((hub_event.Param3 != "") && (hub_event.EventID == (int) EcTypes.Event_ID.NoEvent))
                    {
                        newLog.message = hub_event.Param3;
                    }
                    else
                    {
                        newLog.message = hub_event.EventDescription;
                    }
                    EcTypes.Event_ID event_id = (EcTypes.Event_ID) hub_event.EventID;
                    newLog.errorType = event_id;
                    // Entries carrying the NUL timestamp marker are left out of both logs, though
                    // they still count down num_events.
                    if (hub_event.Timestamp != "\0")
                    {
                        if (num_events < 5)
                        {
                            HistoryControl.addToLog(newLog, newLog.errorType, false);
                        }
                        HistoryControl.addToExpandedLog(newLog);
                    }
                }

                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_WRAPPER,
                    "Completed adding events to history log end time={0}", DateTime.Now);
            }
            else
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO,
                    "Service timed out reading event log read!");
            }

            // The start flag is lowered after a timeout as well as after success.
            ECSingletons.m_ec_interface.write_history_event_log_start_request(
                ECSingletons.m_ec_interface.SelectedPulseServiceClientId, false);
        }

        /// <summary>
        /// Applies the current event from the event stream. Connect and disconnect events update
        /// SystemHealthStatus on every call, while a log entry is added only when the timestamp
        /// differs from the previous one. Unlike the startup load, entries go to the short log with
        /// the last argument true.
        /// </summary>
        private static bool ProcessPulseEvent(EdgeClientTypeCollection.PulseEvent pulseEvent)
        {
            if (pulseEvent.Timestamp != "\0")
            {
                if (pulseEvent.EventID == (int) EcTypes.Event_ID.HubDisconnected)
                {
                    Tools.SystemHealthStatus.ApplyConnected(false);
                }
                else if (pulseEvent.EventID == (int) EcTypes.Event_ID.HubConnected)
                {
                    Tools.SystemHealthStatus.ApplyConnected(true);
                }

                if (m_last_event_timestamp != pulseEvent.Timestamp)
                {
                    m_last_event_timestamp = pulseEvent.Timestamp;
                    HistoryControl.HistoryLog newLog = new HistoryControl.HistoryLog();
                    newLog.timestamp = pulseEvent.Timestamp;
                    if ((pulseEvent.Param3 != "") && (pulseEvent.EventID == (int) EcTypes.Event_ID.NoEvent))
                    {
                        newLog.message = pulseEvent.Param3;
                    }
                    else
                    {
                        newLog.message = pulseEvent.EventDescription;
                    }
                    EcTypes.Event_ID eventId = (EcTypes.Event_ID) pulseEvent.EventID;
                    newLog.errorType = eventId;
                    HistoryControl.addToLog(newLog, newLog.errorType, true);
                }
            }

            return true;
        }

        #region Read Data Thread

        /// <summary>
        /// Worker loop started by Initialize. It sets the thread's UI culture, waits up to about
        /// four seconds for the hub plus two more, then repeats until thread_running is cleared:
        /// reset health, refresh the connection, stop if the service is gone, run a pending history
        /// read, or in live mode drain commands, load the event log once and read every stream. The
        /// six active*Cons values live outside the loop, so a sensor whose read returns a status
        /// other than NO_ERROR or ERROR_SENSOR_DISCONNECTED keeps its last error code.
        /// </summary>
        private static void ReadDataThread()
        {
            string timestampStr = "";
            uint sensorStatus = 0;
            AccelData accel_data_hub_ram = new AccelData(0, 0, 0, 0);
            AccelData accel_data_hub_base = new AccelData(0, 0, 0, 0);
            bool readStartHistoryLog = false;
            EcTypes.ErrorStatus currentEcStatus = EcTypes.ErrorStatus.NO_ERROR;

            // Last error code per sensor, kept across passes and applied to SystemHealthStatus
            // after each live pass.
            ErrorEnum activeZramSensorCons = ErrorEnum.NO_ERROR;
            ErrorEnum activeBaseSensorCons = ErrorEnum.NO_ERROR;
            ErrorEnum activeTemperatureSensorCons = ErrorEnum.NO_ERROR;
            ErrorEnum activeHumiditySensorCons = ErrorEnum.NO_ERROR;
            ErrorEnum activeLuminanceSensorCons = ErrorEnum.NO_ERROR;
            ErrorEnum activeAirPressureSensorCons = ErrorEnum.NO_ERROR;

            // The language setting chooses this thread's UI culture, which decides the language of
            // the Resources text in the dialog shown when the service drops.
            string cultureName = SettingsManager.Settings.Advanced.Language;
            // An empty, unset ("\0") or "us" language setting falls back to "en", so
            // GetCultureInfo is never called with an empty or unknown name for those cases.
            if (cultureName.Equals("") || cultureName.Equals("\0") || cultureName.Equals("us"))
            {
                cultureName = "en";
            }
            // ReSharper disable once RedundantAssignment
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(cultureName);

            // Waits up to about four seconds for a fresh system-status reading and sets the
            // connected flag; the result is not used, and the two-second sleep follows before
            // polling starts.
            isHubReady(4);
            Thread.Sleep(2000);
            bool forceClose = false;
            while (thread_running)
            {
                // ResetStatus runs at the start of each pass, before that pass's events, sensor
                // errors and system status are applied.
                Tools.SystemHealthStatus.ResetStatus();
                UpdateConnections();

                // A lost service ends the application: the dialog runs on the UI thread through
                // Invoke, which blocks the worker until the user closes it, then the loop stops
                // and Application.Exit runs after it. The dialog is skipped when the form has no
                // handle yet.
                if (!ECSingletons.m_ec_interface.PulseServiceAlive) {
                    string errMsg = Resources.ErrorMsgPulseDeviceDropped;
                    if (m_main_hub_form.IsHandleCreated) {
                        m_main_hub_form.Invoke((Action) (() => {
                            MessageBox.Show(errMsg, Resources.HeadePulseStr, MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                        }));
                    }
                    thread_running = false;
                    forceClose = true;
                    break;
                }

                // A history request takes the whole pass; dataMode returns to live afterwards even
                // when no client was selected and nothing was read.
                if (dataMode == Data_Mode.HISTORY_DATA_MODE)
                {
                    if (!ECSingletons.m_ec_interface.SelectedPulseServiceClientId.Equals(""))
                    {
                        handleHistoryRead();
                    }
                    dataMode = Data_Mode.LIVE_DATA_MODE;
                }

                else if (dataMode == Data_Mode.LIVE_DATA_MODE)
                {
                    if (!ECSingletons.m_ec_interface.SelectedPulseServiceClientId.Equals(""))
                    {
                        processCommandQueue();
                        // The stored event log is loaded only on the first live pass with a client
                        // ID; readStartHistoryLog is local, so this happens once per worker
                        // thread.
                        if (!readStartHistoryLog)
                        {
                            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO,
                                "Start request to read event Log history");
                            ReadingHistoryLog = true;
                            getEventHistoryLogData();
                            ReadingHistoryLog = false;
                            readStartHistoryLog = true;
                        }

                        // read event stream status
                        EdgeClientTypeCollection.PulseEvent pulseEvent =
                            new EdgeClientTypeCollection.PulseEvent();
                        // ReadCurrent returns the latest event; repeats of the same event across
                        // passes are filtered by ProcessPulseEvent.
                        currentEcStatus =
                            HubStreams.PulseEvent(
                                ECSingletons.m_ec_interface.SelectedPulseServiceClientId)
                                .ReadCurrent(
                                    out pulseEvent);

                        timestampStr = pulseEvent.Timestamp;

                        if (currentEcStatus == EcTypes.ErrorStatus.NO_ERROR)
                        {
                            if (!ProcessPulseEvent(pulseEvent))
                            {
                                Log.Global.DevErr("Process Pulse Event Failed");
                            }
                        }

                        // Sensor streams are read only while the hub is marked connected;
                        // otherwise the series are left alone, and the block after the ApplyError
                        // calls marks every sensor disconnected.
                        if (Tools.SystemHealthStatus.HubConnected)
                        {
                            EdgeClientTypeCollection.GData accelerometerSensor =
                                new EdgeClientTypeCollection.GData();

                            currentEcStatus =
                                HubStreams.AccelSensor1(
                                    ECSingletons.m_ec_interface.SelectedPulseServiceClientId)
                                    .ReadCurrent(out accelerometerSensor);
                            // timestampStr and sensorStatus are taken before the read status is
                            // checked; the same pattern repeats for each sensor below.
                            timestampStr = accelerometerSensor.Timestamp;
                            sensorStatus = (uint) accelerometerSensor.status;

                            // NO_ERROR updates the series and derives the error from the status
                            // bits; ERROR_SENSOR_DISCONNECTED stamps the local time and forces the
                            // DISCONNECTED code; any other status changes nothing for this sensor
                            // in this pass.
                            if (currentEcStatus == EcTypes.ErrorStatus.NO_ERROR)
                            {
                                accel_data_hub_ram.x = accelerometerSensor.x_axis_value;
                                accel_data_hub_ram.y = accelerometerSensor.y_axis_value;
                                accel_data_hub_ram.z = accelerometerSensor.z_axis_value;
                                accel_data_hub_ram.vector = accelerometerSensor.vector_value;

                                DataManager.updateAccelRam(accel_data_hub_ram, timestampStr);

                                // Sensor ID 0 selects the ZRAM codes in
                                // getErrorCodeFromSensorStatus; the second accelerometer below
                                // passes 1 for the BASE codes.
                                activeZramSensorCons = getErrorCodeFromSensorStatus(
                                    (int) sensorStatus,
                                    Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS,
                                    0);

                                ErrorData data = new ErrorData(activeZramSensorCons, "");
                                DataManager.updateError(data, DataCollection.SensorType.ACCEL_RAM, timestampStr);
                            }
                            else if (currentEcStatus == EcTypes.ErrorStatus.ERROR_SENSOR_DISCONNECTED)
                            {
                                // The entry is stamped with the local clock, in the same escaped
                                // format used for the event-log request, instead of the stream's
                                // timestamp.
                                timestampStr = DateTime.Now.ToString("yyyy\\-MM\\-dd HH\\:mm\\:ss\\.fff");
                                activeZramSensorCons = ErrorEnum.ZRAM_DISCONNECTED;

                                ErrorData data = new ErrorData(activeZramSensorCons, "");
                                DataManager.updateError(data, DataCollection.SensorType.ACCEL_RAM, timestampStr);
                            }

                            currentEcStatus =
                                HubStreams.AccelSensor2(
                                    ECSingletons.m_ec_interface.SelectedPulseServiceClientId)
                                    .ReadCurrent(out accelerometerSensor);
                            timestampStr = accelerometerSensor.Timestamp;
                            sensorStatus = (uint) accelerometerSensor.status;
                            if (currentEcStatus == EcTypes.ErrorStatus.NO_ERROR)
                            {
                                accel_data_hub_base.x = accelerometerSensor.x_axis_value;
                                accel_data_hub_base.y = accelerometerSensor.y_axis_value;
                                accel_data_hub_base.z = accelerometerSensor.z_axis_value;
                                accel_data_hub_base.vector = accelerometerSensor.vector_value;
                                DataManager.updateAccelBase(accel_data_hub_base, timestampStr);

                                // ID 1 routes this sensor to the BASE codes; any nonzero ID would
                                // do the same.
                                activeBaseSensorCons = getErrorCodeFromSensorStatus(
                                    (int) sensorStatus,
                                    Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS,
                                    1);

                                ErrorData data = new ErrorData(activeBaseSensorCons, "");
                                DataManager.updateError(data, DataCollection.SensorType.ACCEL_BASE, timestampStr);
                            }
                            else if (currentEcStatus == EcTypes.ErrorStatus.ERROR_SENSOR_DISCONNECTED)
                            {
                                timestampStr = DateTime.Now.ToString("yyyy\\-MM\\-dd HH\\:mm\\:ss\\.fff");
                                activeBaseSensorCons = ErrorEnum.BASE_DISCONNECTED;

                                ErrorData data = new ErrorData(activeBaseSensorCons, "");
                                DataManager.updateError(data, DataCollection.SensorType.ACCEL_BASE, timestampStr);
                            }

                            EdgeClientTypeCollection.TData temperatureSensor =
                                new EdgeClientTypeCollection.TData();

                            currentEcStatus =
                                HubStreams.TemperatureSensor1(
                                    ECSingletons.m_ec_interface.SelectedPulseServiceClientId)
                                    .ReadCurrent(out temperatureSensor);
                            timestampStr = temperatureSensor.Timestamp;
                            sensorStatus = (uint) temperatureSensor.status;
                            if (currentEcStatus == EcTypes.ErrorStatus.NO_ERROR)
                            {
                                DataManager.updateTemperature(temperatureSensor.temp_value_celsius, timestampStr);
                                activeTemperatureSensorCons = getErrorCodeFromSensorStatus(
                                    (int) sensorStatus,
                                    Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS,
                                    0);

                                ErrorData data = new ErrorData(activeTemperatureSensorCons, "");
                                DataManager.updateError(data, DataCollection.SensorType.TEMPERATURE, timestampStr);
                            }
                            else if (currentEcStatus == EcTypes.ErrorStatus.ERROR_SENSOR_DISCONNECTED)
                            {
                                timestampStr = DateTime.Now.ToString("yyyy\\-MM\\-dd HH\\:mm\\:ss\\.fff");
                                activeTemperatureSensorCons = ErrorEnum.TEMP_DISCONNECTED;

                                ErrorData data = new ErrorData(activeTemperatureSensorCons, "");
                                DataManager.updateError(data, DataCollection.SensorType.TEMPERATURE, timestampStr);
                            }

                            EdgeClientTypeCollection.HData humiditySensor =
                                new EdgeClientTypeCollection.HData();

                            currentEcStatus =
                                HubStreams.HumiditySensor1(
                                    ECSingletons.m_ec_interface.SelectedPulseServiceClientId)
                                    .ReadCurrent(out humiditySensor);
                            timestampStr = humiditySensor.Timestamp;
                            sensorStatus = (uint) humiditySensor.status;
                            if (currentEcStatus == EcTypes.ErrorStatus.NO_ERROR)
                            {
                                DataManager.updateHumidity(humiditySensor.humidity_value_percentage, timestampStr);

                                activeHumiditySensorCons = getErrorCodeFromSensorStatus(
                                    (int) sensorStatus,
                                    Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS,
                                    0);

                                ErrorData data = new ErrorData(activeHumiditySensorCons, "");
                                DataManager.updateError(data, DataCollection.SensorType.HUMIDITY, timestampStr);
                            }
                            else if (currentEcStatus == EcTypes.ErrorStatus.ERROR_SENSOR_DISCONNECTED)
                            {
                                timestampStr = DateTime.Now.ToString("yyyy\\-MM\\-dd HH\\:mm\\:ss\\.fff");
                                activeHumiditySensorCons = ErrorEnum.HUMIDITY_DISCONNECTED;

                                ErrorData data = new ErrorData(activeHumiditySensorCons, "");
                                DataManager.updateError(data, DataCollection.SensorType.HUMIDITY, timestampStr);
                            }

                            EdgeClientTypeCollection.PData airPressureSensor =
                                new EdgeClientTypeCollection.PData();

                            currentEcStatus =
                                HubStreams.PressureSensor1(
                                    ECSingletons.m_ec_interface.SelectedPulseServiceClientId)
                                    .ReadCurrent(out airPressureSensor);
                            timestampStr = airPressureSensor.Timestamp;
                            sensorStatus = (uint) airPressureSensor.status;
                            if (currentEcStatus == EcTypes.ErrorStatus.NO_ERROR)
                            {
                                // Values are stored in the units the stream fields carry: psi
                                // here, lumens for luminance, a percentage for humidity and
                                // Celsius for temperature.
                                DataManager.updateAirPressure(airPressureSensor.pressure_value_psi,
                                    timestampStr);

                                activeAirPressureSensorCons = getErrorCodeFromSensorStatus(
                                    (int) sensorStatus,
                                    Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS,
                                    0);

                                ErrorData data = new ErrorData(activeAirPressureSensorCons, "");
                                DataManager.updateError(data, DataCollection.SensorType.AIRPRESSURE, timestampStr);
                            }
                            else if (currentEcStatus == EcTypes.ErrorStatus.ERROR_SENSOR_DISCONNECTED)
                            {
                                timestampStr = DateTime.Now.ToString("yyyy\\-MM\\-dd HH\\:mm\\:ss\\.fff");
                                activeAirPressureSensorCons = ErrorEnum.AIRPRESSURE_DISCONNECTED;

                                ErrorData data = new ErrorData(activeAirPressureSensorCons, "");
                                DataManager.updateError(data, DataCollection.SensorType.AIRPRESSURE, timestampStr);
                            }

                            EdgeClientTypeCollection.LData luminanceSensor =
                                new EdgeClientTypeCollection.LData();

                            currentEcStatus =
                                HubStreams.LightSensor1(
                                    ECSingletons.m_ec_interface.SelectedPulseServiceClientId)
                                    .ReadCurrent(out luminanceSensor);
                            timestampStr = luminanceSensor.Timestamp;
                            sensorStatus = (uint) luminanceSensor.status;
                            if (currentEcStatus == EcTypes.ErrorStatus.NO_ERROR)
                            {
                                DataManager.updateLuminance(luminanceSensor.luminance_value_lumens, timestampStr);

                                activeLuminanceSensorCons = getErrorCodeFromSensorStatus(
                                    (int) sensorStatus,
                                    Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS,
                                    0);

                                ErrorData data = new ErrorData(activeLuminanceSensorCons, "");
                                DataManager.updateError(data, DataCollection.SensorType.LUMINANCE, timestampStr);
                            }
                            else if (currentEcStatus == EcTypes.ErrorStatus.ERROR_SENSOR_DISCONNECTED)
                            {
                                timestampStr = DateTime.Now.ToString("yyyy\\-MM\\-dd HH\\:mm\\:ss\\.fff");
                                activeLuminanceSensorCons = ErrorEnum.LUMINANCE_DISCONNECTED;

                                ErrorData data = new ErrorData(activeLuminanceSensorCons, "");
                                DataManager.updateError(data, DataCollection.SensorType.LUMINANCE, timestampStr);
                            }

                            // read power status
                            EdgeClientTypeCollection.UData dataUData = new EdgeClientTypeCollection.UData();
                            // The system status value is passed to ApplyHubSystemStatus; a failed
                            // read is only logged at debug level.
                            currentEcStatus =
                                HubStreams.SystemStatus(
                                    ECSingletons.m_ec_interface.SelectedPulseServiceClientId)
                                    .ReadCurrent(out dataUData);
                            // With the hub connected, this is the timestamp the end-of-pass
                            // system-health update uses.
                            timestampStr = dataUData.Timestamp;
                            if (currentEcStatus == EcTypes.ErrorStatus.NO_ERROR)
                            {
                                Tools.SystemHealthStatus.ApplyHubSystemStatus(dataUData.system_status_value);
                            }
                            else
                            {
                                Log.Global.DevDbg("Failed to read read_system_status_data");
                            }
                        }

                        // read PCDMIS partName
                        EdgeClientTypeCollection.GenericString tmpString =
                            new EdgeClientTypeCollection.GenericString();
                        // The part-name, run-status and serial-number streams are read on every
                        // live pass with a client, even while the hub is not connected; a failed
                        // read is only logged and the Tools values keep their previous content.
                        currentEcStatus =
                            PcdmisStreams.PartName(ECSingletons.m_ec_interface.SelectedPulseServiceClientId)
                                .ReadCurrent(out tmpString);
                        string err_msg;
                        if (currentEcStatus == EcTypes.ErrorStatus.NO_ERROR)
                        {
                            Tools.PcdmisPartName = tmpString.Value;
                        }
                        else
                        {
                            err_msg =
                                PcdmisStreams.PartName(ECSingletons.m_ec_interface.SelectedPulseServiceClientId)
                                    .LastECExceptionErrorMsg;
                            Log.Global.DevDbg("Failed to read Pcdmis partName " + err_msg);
                        }

                        // read PCDMIS state
                        EdgeClientTypeCollection.GenericInt32 pcdmisRunStatus =
                            new EdgeClientTypeCollection.GenericInt32();
                        currentEcStatus =
                            PcdmisStreams.RunStatus(ECSingletons.m_ec_interface.SelectedPulseServiceClientId)
                                .ReadCurrent(out pcdmisRunStatus);
                        if (currentEcStatus == EcTypes.ErrorStatus.NO_ERROR)
                        {
                            Tools.SystemHealthStatus.PcdmisRunStatus = (RunStatus) pcdmisRunStatus.Value;
                        }
                        else
                        {
                            err_msg =
                                PcdmisStreams.RunStatus(ECSingletons.m_ec_interface.SelectedPulseServiceClientId)
                                    .LastECExceptionErrorMsg;
                            Log.Global.DevDbg("Failed to read Pcdmis RunStatus");
                        }


                        // read PCDMIS SERIALnUMBER
                        EdgeClientTypeCollection.GenericString serialNumber =
                            new EdgeClientTypeCollection.GenericString();
                        currentEcStatus =
                            PcdmisStreams.SerialNumber(ECSingletons.m_ec_interface.SelectedPulseServiceClientId)
                                .ReadCurrent(out serialNumber);
                        if (currentEcStatus == EcTypes.ErrorStatus.NO_ERROR)
                        {
                            Tools.PcdmisSerialNumber = serialNumber.Value;
                        }
                        else
                        {
                            err_msg =
                                PcdmisStreams.SerialNumber(ECSingletons.m_ec_interface.SelectedPulseServiceClientId)
                                    .LastECExceptionErrorMsg;
                            Log.Global.DevDbg("Failed to read Pcdmis SerialNumber");
                        }
                    }

                    // All six last-known sensor errors are applied on every live pass, including
                    // values carried over from earlier passes when this pass did not read that
                    // sensor.
                    Tools.SystemHealthStatus.ApplyError(activeTemperatureSensorCons);
                    Tools.SystemHealthStatus.ApplyError(activeHumiditySensorCons);
                    Tools.SystemHealthStatus.ApplyError(activeBaseSensorCons);
                    Tools.SystemHealthStatus.ApplyError(activeZramSensorCons);
                    Tools.SystemHealthStatus.ApplyError(activeAirPressureSensorCons);
                    Tools.SystemHealthStatus.ApplyError(activeLuminanceSensorCons);

                    // With the hub disconnected every series gets a DISCONNECTED error.
                    // timestampStr then holds the event stream's timestamp, or a value from an
                    // earlier pass when no client was selected, and the NUL marker is replaced by
                    // the local clock.
                    if (!Tools.SystemHealthStatus.HubConnected)
                    {
                        if (timestampStr == "\0")
                            timestampStr = DateTime.Now.ToString("yyyy\\-MM\\-dd HH\\:mm\\:ss\\.fff");
                        DataManager.updateSystemHealth(Tools.SystemHealthStatus.Status, timestampStr);
                        ErrorData data = new ErrorData(ErrorEnum.TEMP_DISCONNECTED, "");
                        DataManager.updateError(data, DataCollection.SensorType.TEMPERATURE, timestampStr);
                        data = new ErrorData(ErrorEnum.ZRAM_DISCONNECTED, "");
                        DataManager.updateError(data, DataCollection.SensorType.ACCEL_RAM, timestampStr);
                        data = new ErrorData(ErrorEnum.BASE_DISCONNECTED, "");
                        DataManager.updateError(data, DataCollection.SensorType.ACCEL_BASE, timestampStr);
                        data = new ErrorData(ErrorEnum.HUMIDITY_DISCONNECTED, "");
                        DataManager.updateError(data, DataCollection.SensorType.HUMIDITY, timestampStr);
                        data = new ErrorData(ErrorEnum.AIRPRESSURE_DISCONNECTED, "");
                        DataManager.updateError(data, DataCollection.SensorType.AIRPRESSURE, timestampStr);
                        data = new ErrorData(ErrorEnum.LUMINANCE_DISCONNECTED, "");
                        DataManager.updateError(data, DataCollection.SensorType.LUMINANCE, timestampStr);
                    }
                    else if (timestampStr != "\0")
                    {
                        DataManager.updateSystemHealth(Tools.SystemHealthStatus.Status, timestampStr);
                    }
                }
                // Cleared at the end of the first pass in any mode, so SystemInitializing stays
                // true only until the worker has completed one pass.
                Tools.SystemInitializing = false;
                // The 50 ms pause is the minimum gap between passes; the stream reads and any
                // polling waits add to it.
                Thread.Sleep(50);
            }

            // Set only on the lost-service path; a loop ended through Dispose returns without
            // calling Application.Exit.
            if (forceClose)
            {
                Application.Exit();
            }
        }

        #endregion Read Data Thread
    }
}
