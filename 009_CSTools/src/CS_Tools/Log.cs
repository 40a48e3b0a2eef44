/*
 * Provides named log objects that write messages to an optional log file and raise a separate
 * event for each message kind, so that consoles or other listeners can show them. A static
 * registry of zones, guarded by one mutex, hands out Log instances by ID or by name. It creates a
 * zone on first request and takes IDs from a shared counter that skips IDs already in use; Global
 * and UserConsole are built when the type loads and are kept outside that list. File output stays
 * off until InitLogFile succeeds. After that, each logging method appends to the file under a
 * second static mutex and then raises its event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace CS_Tools
{
    public class Log
    {
        // Constructor
        private Log(string name, int id) {
            Name = name;
            ID = id;
        }
        public Log(string name)
        {
            // The counter is shared with the registry, so it is advanced under the zones mutex.
            // The new instance is not added to _Zones, so Zone lookups by name or ID never return
            // it.
            _ZonesMutex.WaitOne();
            Name = name;
            ID = _IdIncrementor++;
            _ZonesMutex.ReleaseMutex();
        }
        public Log()
        {
            // _Name stays empty, so Name reports "Log_" plus the ID drawn here.
            _ZonesMutex.WaitOne();
            ID = _IdIncrementor++;
            _ZonesMutex.ReleaseMutex();
        }

        // Static Data
        private static int _IdIncrementor = 256;
        /// <summary>
        /// Holds every zone created through Zone or the GetZoneId methods. Any access must hold
        /// _ZonesMutex; the Unsafe helpers assume the caller already does.
        /// </summary>
        private static List<Log> _Zones = new List<Log>();
        /// <summary>
        /// Guards _Zones and _IdIncrementor. A Mutex can be acquired again by the thread that owns
        /// it, which SafeGetZoneId relies on when it calls Zone(name) while already holding it.
        /// </summary>
        private static Mutex _ZonesMutex = new System.Threading.Mutex();
        /// <summary>
        /// A single mutex shared by all instances, so every file write and the file setup in
        /// UpdateLogFilePath run one at a time, even when they target different files.
        /// </summary>
        private static Mutex _LogFileMutex = new System.Threading.Mutex();
        /// <summary>
        /// Static fields are initialized in text order, so the mutex and the counter exist before
        /// this constructor runs. Global therefore takes ID 256 and UserConsole takes 257.
        /// </summary>
        private static Log _Global = new Log("Global");
        private static Log _UserConsolel = new Log("UserConsole");

        // Fields
        private string _Name = ""; // Public property created dynamically in case of error
        private int    _ID = -1; // default to invalid value to warn users if not set manually, -1 == Global
        private DateTime _CreationTime = DateTime.Now;
        /// <summary>
        /// Read by the CreateLogFile getter. Setting this to false stops every file append and
        /// makes InitLogFile refuse to run.
        /// </summary>
        private bool _DiskWritesAllowed = true; // all writes off - feature switch
        private bool _CreateLogTimestamp;
        private bool _CreateLogFile;
        private string _LogBaseName = "Log";
        private string _FileName = ""; // Public property created dynamically in case of error
        private string _LogDir = ".";
        private bool _EnableDebugging;
        private bool _DeleteOldLog = true;
        private bool _AutoCreateLogDir = true;

        #region Public API

        // Properties
        #region Static

        #region FriendlyAccess
        public static Log Global {
            get { return _Global; }
        }
        public static Log UserConsole
        {
            get { return _UserConsolel; }
        }
        #endregion
        #endregion Static

        #region Instance Properties

        public string Name {
            // An empty or whitespace name falls back to a generated one. For example, a log with
            // ID 300 and no name reports "Log_300".
            get { return (string.IsNullOrWhiteSpace(_Name)) ? "Log_" + ID : _Name; }
            set {
                if (_Name != value) {
                    _Name = value;
                }
            }
        }
        public int ID {
            get { return _ID; }
            private set { _ID = value; }
        }
        public DateTime CreationTime {
            get { return _CreationTime; }
            set { _CreationTime = value; }
        }
        public bool DiskWritesAllowed {
            get { return _DiskWritesAllowed; }
            set { _DiskWritesAllowed = value; }
        }
        /// <summary>
        /// Whether or not to insert a timestamp inbetween base name and '.log'  Hmm...it is possibke to get collisions
        /// </summary>
        public bool CreateLogTimestamp {
            get { return _CreateLogTimestamp; }
            private set { _CreateLogTimestamp = value; }
        }
        public bool CreateLogFile  {
            // File output needs both flags: InitLogFile sets the private flag, and
            // DiskWritesAllowed can switch output off again later without clearing it.
            get { return _CreateLogFile && DiskWritesAllowed; }
            private set { _CreateLogFile = value; }
        }
        public string LogBaseName {
            get { return _LogBaseName; }
            private set { _LogBaseName = value; }
        }
        public string FileName {
            get
            {
                // The name is built on every read only while no explicit file name is set.
                // InitLogFile always stores one, so the timestamp is added only when _FileName is
                // empty.
                if (string.IsNullOrWhiteSpace(_FileName))
                {
                    string tempFileName = Name;
                    // The format string itself starts with an underscore, so the name and the time
                    // are joined by a double underscore before ".log" is appended.
                    if (CreateLogTimestamp) { tempFileName = tempFileName + "_" + CreationTime.ToString("_yyyy_MM_dd__HH_mm_ss"); }
                    tempFileName += ".log";
                    return tempFileName;
                }
                else
                {
                    return _FileName;
                }
            }
            set {
                _FileName = value;
            }
        }
        /// <summary>
        /// Directory to save log file.  This can be a full path, or relitive path to app excuting directory
        /// </summary>
        public string LogDir {
            get { return _LogDir; }
            private set { _LogDir = value; }
        }
        /// <summary>
        /// Full path to log file (LogDir + Filename)
        /// </summary>
        public string LogPath { get { return Path.Combine(LogDir, FileName); } }
        public bool EnableDebugging {
            get { return _EnableDebugging; }
            set { _EnableDebugging = value; }
        }
        public bool DeleteOldLog  {
            get { return _DeleteOldLog; }
            private set { _DeleteOldLog = value; }
        }
        /// <summary>
        /// Should LogDir be created if it does not exist
        /// </summary>
        public bool AutoCreateLogDir {
            get { return _AutoCreateLogDir; }
            private set { _AutoCreateLogDir = value; }
        }
        #endregion Instance Properties
        
        // Events
        public delegate void MessageDelegate(string message);
        /// <summary>
        /// Each logging method raises exactly one of these events after its file write. Handlers
        /// run on the caller's thread.
        /// </summary>
        public event MessageDelegate OnConsoleMessage;
        public event MessageDelegate OnAppendConsoleMessage;
        public event MessageDelegate OnLastConsoleMessage;
        public event MessageDelegate OnDebugMessage;
        public event MessageDelegate OnErrorMessage;
        public event MessageDelegate OnWarningMessage;
        public event MessageDelegate OnSuccessMessage;

        public delegate void ClearMessageDelegate();
        public event ClearMessageDelegate OnClearMessages;

        // Enums
        public enum MessageType {TypeConsole, TypeAppendConsole, TypeOverwriteLast, TypeDebug, TypeDevDebug, TypeDevError, TypeError, TypeWarning, TypeSuccess, TypeClear };

        // Static Functions
        public static bool GetZoneIdByName(string zoneName, out int zoneID)
        {
            // Passing -1 returns the ID of an existing zone with this name, or creates one under
            // the next free ID.
            return SafeGetZoneId(zoneName, -1, out zoneID);
        }
        /// <summary>
        /// Asks for a zone with a specific ID. It returns false when the zone cannot be created, or
        /// when a zone with this name already exists under a different ID, because SafeGetZoneId
        /// returns that existing ID.
        /// </summary>
        public static bool GetZoneIdById(string zoneName, int requestedId)
        {
            int outputId;
            
            // try and ensure that the zone is created
            if ( !SafeGetZoneId(zoneName, requestedId, out outputId)) { return false; }

            // Check for Errors
            if (requestedId != outputId)
            {
                Log.Global.Error(typeof(Log).Name + "." + MethodBase.GetCurrentMethod().Name + " requestedId=" + requestedId + " does not match zoneId=" + outputId);
                return false;
            }
            // Looks the zone up again by ID and only warns if the name stored there differs; the
            // result stays true.
            if (Zone(outputId).Name != zoneName)
            {
                Global.Warning("Zone Name Mismatch: input= " + zoneName + " output= " + Zone(outputId).Name);
            }
            return true;
        }

        /// <summary>
        /// Never returns null. An unknown ID creates a zone named "Zone" plus the ID, with exactly
        /// that ID; for example, Zone(5) yields "Zone5". The counter is left unchanged.
        /// </summary>
        public static Log Zone(int id)
        {
            try {
                _ZonesMutex.WaitOne();
                return UnsafeZone(id);
            } finally {
                _ZonesMutex.ReleaseMutex();
            }
        }
        
        /// <summary>
        /// An unknown name creates a zone under the next free counter ID.
        /// </summary>
        public static Log Zone(string name)
        {
            try {
                _ZonesMutex.WaitOne();
                return UnsafeZone(name);
            } finally {
                _ZonesMutex.ReleaseMutex();
            }
        }

        #region Private
        /// <summary>
        /// Linear scans of _Zones. The caller must hold _ZonesMutex.
        /// </summary>
        private static bool UnsafeZoneExists(int id) {
            // is this zone already created?
            foreach (Log zone in _Zones) {
                if (zone.ID == id) {
                    return true;
                }
            }
            return false;
        }
        
        private static bool UnsafeZoneExists(string name) {
            // is this zone already created?
            foreach (Log zone in _Zones)
            {
                if (zone.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        private static Log UnsafeZone(int id) {
            // -1 maps to Global, which is not in _Zones and carries its own counter ID rather than
            // -1.
            if (id == -1) { return Global; }
            
            // is this zone already created?
            foreach (Log zone in _Zones) {
                if (zone.ID == id) {
                    // then return it
                    return zone;
                }
            }

            // If not found, then create a new zone
            Log newZone = new Log("Zone" + id, id); ;
            _Zones.Add(newZone);
            return newZone;

        }

        private static Log UnsafeZone(string name) {

            // is this zone already created?
            foreach (Log zone in _Zones) {
                if (zone.Name == name) {
                    // then return it
                    return zone;
                }
            }

            // If not found, then create a new zone
            while (UnsafeZoneExists(_IdIncrementor)) { _IdIncrementor++; }
            Log newZone = new Log(name, _IdIncrementor);
            _IdIncrementor++;
            _Zones.Add(newZone);
            return newZone;
        }

        /// <summary>
        /// Holds the zones mutex for the whole lookup-or-create, so two threads asking for the same
        /// name cannot both create it. zoneID is -1 whenever the method returns false.
        /// </summary>
        private static bool SafeGetZoneId(string zoneName, int requestedId, out int zoneID)
        {
            try
            {
                _ZonesMutex.WaitOne();
                // Init output variable
                zoneID = -1;

                // if the zone does not exist then create it
                Log newZone = null;
                // Without a requested ID, an existing zone of that name wins; otherwise the zone
                // takes the next free counter ID, the same way UnsafeZone(name) assigns it.
                if (requestedId == -1)
                {
                    if (UnsafeZoneExists(zoneName))
                    {
                        zoneID = UnsafeZone(zoneName).ID;
                        return true;
                    }
                    while (UnsafeZoneExists(_IdIncrementor))
                    {
                        // find the next available ID
                        _IdIncrementor++;
                    }
                    newZone = new Log(zoneName, _IdIncrementor);
                    _IdIncrementor++;
                }
                else
                {
                    if (UnsafeZoneExists(zoneName))
                    {
                        // A name match wins over the requested ID. The caller then sees the
                        // existing ID, which GetZoneIdById compares against its request.
                        zoneID = Zone(zoneName).ID;
                        return true;
                    }
                    // A requested ID that belongs to a differently named zone is refused rather
                    // than shared.
                    if (UnsafeZoneExists(requestedId))
                    {
                        Global.Error(typeof(Log).Name + "." + MethodBase.GetCurrentMethod().Name + " requestedId=" + requestedId + " already used");
                        return false;
                    }
                    newZone = new Log(zoneName, requestedId);
                }

                if (newZone == null)
                {
                    Global.Error(typeof(Log).Name + "." + MethodBase.GetCurrentMethod().Name + " newZone is null");
                    return false;
                }
                _Zones.Add(newZone);
                zoneID = newZone.ID;
                return true;
            }
            finally
            {
                _ZonesMutex.ReleaseMutex();
            }
        }

        #endregion Private

        #region String Formatting
        #region Static/Private
        /// <summary>
        /// The "/" in this custom format is replaced by the current culture's date separator, so
        /// the output can vary by machine.
        /// </summary>
        private static string TimeNowStr() { return DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"); }
        /// <summary>
        /// Puts the timestamp on its own line, followed by indented File, Line, Function and
        /// Message lines. DevErr prefixes the message with a newline, so the message text starts on
        /// the line after "Message=".
        /// </summary>
        private static string FormatVerbose(string message, string callingMethod, string sourceFilePath, int sourceLineNumber) {
            return
                TimeNowStr()
                + Environment.NewLine
                + "    File="      + sourceFilePath
                + Environment.NewLine
                + "    Line="      + sourceLineNumber
                + Environment.NewLine
                + "    Function="  + callingMethod + "() "
                + Environment.NewLine
                + "    Message="   + message;
        }
        /// <summary>
        /// Uses only the time, the method name and the message; the file path and line number are
        /// accepted but left out.
        /// </summary>
        private static string FormatShort(string message, string callingMethod, string sourceFilePath, int sourceLineNumber) {
            return TimeNowStr() + " " + callingMethod + "() " + message;
        }

        /// <summary>
        /// Function String with trailing parenthesis:  e.g. RequestInstruments()
        /// </summary>
        /// <param name="function"></param>
        /// <returns></returns>
        public static string FuncStr(object obj, string function) { return FuncStr(obj.GetType().Name, function); }
        /// <summary>
        /// Builds a method label; for example, ("Log", "Init") gives "Log.Init()". The object
        /// overload uses the runtime type name of obj.
        /// </summary>
        public static string FuncStr(string className, string function) { return className + "." + function + "()"; }
        /// <summary>
        /// The CallerFilePath and CallerLineNumber attributes supply the calling site's file and
        /// line when the argument is omitted, so these return where they were called from.
        /// </summary>
        public static string SourcePath([CallerFilePath] string sourceFilePath = "") { return sourceFilePath; }
        public static int SourceLine([CallerLineNumber] int sourceLineNumber = 0) { return sourceLineNumber; }
        #endregion Static/Private
        #endregion formatting

        #region Zoneless
        // log function by type
        public void Console(string message)
        {
            // Only the file copy gets a timestamp; subscribers receive the bare message.
            AppendToLogFileNL(TimeNowStr() + ": " + message);
            if (OnConsoleMessage != null)
            {
                OnConsoleMessage(message);
            }
        }
        public void AppendConsole(string message)
        {
            // Writes without a newline, so successive calls continue the same line in the file.
            AppendToLogFile(message);
            if (OnAppendConsoleMessage != null)
            { 
                OnAppendConsoleMessage(message);
            }
        }
        public void OverwriteLast(string message)
        {
            // The file just gets a new line; replacing the last shown line is left to
            // OnLastConsoleMessage subscribers.
            AppendToLogFileNL(message);
            if (OnLastConsoleMessage != null)
            { 
                OnLastConsoleMessage(message);
            }
        }
        /// <summary>
        /// Debug text messages (alwasy to active *.log file and emits to console if enabled)
        /// </summary>
        /// <param name="message"></param>
        public void Debug(string message)
        { 
            // With debugging off, neither the file nor subscribers see the message.
            if (EnableDebugging) 
            { 
                AppendToLogFileNL("[DBG]" + message);
                if (OnDebugMessage != null) { 
                    OnDebugMessage(message);
                }
            }
        }
        public void DevDbg(string message = "", [CallerMemberName] string callingMethod = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        { 
            if (EnableDebugging) {
                // A leading newline moves the message text below the "time method()" header built
                // by FormatShort.
                if (!string.IsNullOrWhiteSpace(message)) { message = Environment.NewLine + message; }
                string messageToPost = FormatShort(message, callingMethod, sourceFilePath, sourceLineNumber);

                AppendToLogFileNL(messageToPost);
                if (OnDebugMessage != null) { OnDebugMessage(messageToPost); }
            }
        }

        /// <summary>
        /// Forwards the caller information it received, so the log names the method that called
        /// StdDevErr rather than StdDevErr itself.
        /// </summary>
        public void StdDevErr(Exception ex, string message = "Failed because: ", [CallerMemberName] string callingMethod = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            DevErr(
                message + Environment.NewLine +
                ex.Message + Environment.NewLine + 
                "ExceptionType: " + ex.GetType().ToString(), 
            callingMethod, sourceFilePath, sourceLineNumber);
        }
        public void DevErr(string message = "", [CallerMemberName] string callingMethod = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Unlike DevDbg, this runs whether or not debugging is enabled.
            if (!string.IsNullOrWhiteSpace(message)) { message = Environment.NewLine + message; }
            string messageToPost = FormatVerbose(message, callingMethod, sourceFilePath, sourceLineNumber);

            // The "[ERROR!!!] " tag goes only to the file; the event carries the formatted text
            // without it.
            AppendToLogFileNL("[ERROR!!!] " + messageToPost);
            if (OnErrorMessage != null) { OnErrorMessage(messageToPost); }
        }

        public void Error(string message)
        {
            AppendToLogFileNL("[ERROR!!!]" + message);
            if (OnErrorMessage != null) { OnErrorMessage(message); }
        }
        public void Warning(string message)
        { 
            AppendToLogFileNL("[WARN]" + message);
            if (OnWarningMessage != null) { OnWarningMessage(message); }
        }
        public void Success(string message)
        { 
            // No Prefix on Success!!!
            AppendToLogFileNL(message);
            if (OnSuccessMessage != null) { OnSuccessMessage(message); }
        }

        /// <summary>
        /// Only notifies subscribers; nothing is written to the file.
        /// </summary>
        public void Clear() {
            if (OnClearMessages != null) { OnClearMessages(); }
        }

        /// <summary>
        /// TypeDevDebug, TypeDevError and TypeClear have no case here. They reach the default
        /// branch, which reports the unsupported type through DevErr and then logs the message as a
        /// warning.
        /// </summary>
        public void LogMessageType(MessageType logType, string message)
        {
            switch (logType)
            {
                case MessageType.TypeConsole:
                    Console(message);
                    break;
                case MessageType.TypeAppendConsole:
                    AppendConsole(message);
                    break;
                case MessageType.TypeOverwriteLast:
                    OverwriteLast(message);
                    break;
                case MessageType.TypeDebug:
                    Debug(message);
                    break;
                case MessageType.TypeError:
                    Error(message);
                    break;
                case MessageType.TypeWarning:
                    Warning(message);
                    break;
                case MessageType.TypeSuccess:
                    Success(message);
                    break;
                default:
                    DevErr("Log.MessageType " + logType.ToString() + " is not supported for this method");
                    Warning(message);
                    break;
            }
        }

        #endregion Zoneless

        #region Log File
        /// <summary>
        /// Runs after InitLogFile has set the path properties, since LogPath is built from them.
        /// The order matters: the old file is deleted first, the directory is ensured next, and
        /// then a fresh empty file is created and stamped. Each failure is logged through Error and
        /// does not stop the following steps.
        /// </summary>
        private void UpdateLogFilePath()
        {
            try
            {
                _LogFileMutex.WaitOne();
                // Delete file if requested
                if (DeleteOldLog && File.Exists(LogPath))
                {
                    try
                    {
                        File.Delete(LogPath);
                    }
                    catch (Exception ex)
                    {
                        Error("Failed to delete file: " + LogPath + Environment.NewLine + "because: " + ex.Message);
                    }
                }
                // Create Directory if requested
                if (AutoCreateLogDir && !Directory.Exists(LogDir))
                {
                    try
                    {
                        Directory.CreateDirectory(LogDir);
                    }
                    catch (Exception ex)
                    {
                        Error("Failed to create directory: " + LogDir + Environment.NewLine + "because: " + ex.Message);
                    }
                }
                // Create new File
                if (CreateLogFile && (!File.Exists(LogPath))) {
                    try
                    {
                        var myFile = File.Create(LogPath);
                        myFile.Close();
                    }
                    catch (Exception ex)
                    {
                        Error("Failed to create File: " + LogPath + Environment.NewLine + "because: " + ex.Message);
                    }
                    // Runs even when File.Create failed. Both it and Error take _LogFileMutex
                    // again while this thread already holds it, which a Mutex allows.
                    AppendToLogFileNL("Log File Created " + DateTime.Now.ToString());
                }
            } finally {
                _LogFileMutex.ReleaseMutex();
            }
        }//End 
        /// <summary>
        /// Each call opens, appends to and closes the file, so entries from several instances
        /// sharing a path interleave line by line.
        /// </summary>
        private void AppendToLogFileNL(string message)
        {
            _LogFileMutex.WaitOne();
            try {
                if (CreateLogFile) {
                    // AppendAllText throws on I/O failure; the finally releases the mutex either way.
                    File.AppendAllText(LogPath, message + Environment.NewLine);
                }
            } finally {
                _LogFileMutex.ReleaseMutex();
            }
        }//End
        /// <summary>
        /// Same as AppendToLogFileNL, but without the trailing newline; used by AppendConsole.
        /// </summary>
        private void AppendToLogFile(string message)
        {
            _LogFileMutex.WaitOne();
            try
            {
                if (CreateLogFile)
                {
                    File.AppendAllText(LogPath, message);
                }
            }
            finally
            {
                _LogFileMutex.ReleaseMutex();
            }
        }//End
        #endregion

        #region Init
        /// <summary>
        /// Initializes log object for log files
        /// </summary>
        /// <param name="fullLogPath">Full path of the log file (dir,filename, extension)</param>
        /// <param name="autoCreateLogDir">Automtically create the directory if not exists</param>
        /// <param name="createLogTimestamp">Practically makes LogPath useless</param>
        /// <param name="deleteOldLog">Delete the old log when object is initialized</param>
        /// <returns></returns>
        public bool InitLogFile(string fullLogPath, bool autoCreateLogDir=true, bool createLogTimestamp=false, bool deleteOldLog=true)
        {
            // GetDirectoryName returns an empty string for a bare file name, which is passed on as
            // the current directory.
            string dirPath = Path.GetDirectoryName(fullLogPath);
            // Path.GetDirectoryName returns null or empty for a bare file name, so "log.txt"
            // resolves to "./log.txt".
            if (string.IsNullOrEmpty(dirPath)) { dirPath = "."; }
            string fileName = Path.GetFileName(fullLogPath);
            return InitLogFile(dirPath, fileName, autoCreateLogDir, createLogTimestamp, deleteOldLog);
        }
        /// <summary>
        /// Initializes log object for log files
        /// </summary>
        /// <param name="logDir">Directory in which to save the log file</param>
        /// <param name="logFileName">Name of log file (filename, extension)</param>
        /// <param name="autoCreateLogDir">Automtically create the directory if not exists</param>
        /// <param name="createLogTimestamp">Practically makes LogPath useless</param>
        /// <param name="deleteOldLog">Delete the old log when object is initialized</param>
        /// <returns></returns>
        public bool InitLogFile(string logDir, string logFileName, bool autoCreateLogDir = true, bool createLogTimestamp = false, bool deleteOldLog = true)
        {
            // Refuses before touching the disk; nothing is changed and Error's own file write is
            // also suppressed, since CreateLogFile reads the same switch.
            if (!DiskWritesAllowed) { Error("Cannot create log file DiskWritesAllowed: " + DiskWritesAllowed); return false; }
            
            // If path does not exist, then attempt to create it
            if (!Directory.Exists(logDir)) {
                // When autoCreateLogDir is false, a missing directory is not an error here; the
                // writable check below decides.
                if (autoCreateLogDir) {
                    try {
                        Directory.CreateDirectory(logDir);
                    } catch (Exception ex) {
                        Error("Failed to create directory: " + logDir + Environment.NewLine + "because: " + ex.Message);
                        return false;
                    }
                }
            }
            
            // Ensure we have permissions to write to that directory
            if (!CommonTools.IsDirectoryWritable(logDir, false))
            {
                // Returning here leaves every path property and the file flag unchanged, so an
                // earlier successful setup stays in effect.
                Error("No write access to folder: " + logDir);
                return false;
            }

            // Set before the path properties and before UpdateLogFilePath, which needs it to
            // create and stamp the file.
            CreateLogFile = true; // because you wouldnt be calling this if you didn't want it....I think
            
            AutoCreateLogDir = autoCreateLogDir;
            CreateLogTimestamp = createLogTimestamp;
            DeleteOldLog = deleteOldLog;
            LogDir = logDir;
            FileName = logFileName;
            // Must come after all the assignments above, because it builds the path from them and
            // acts on the delete and create flags.
            UpdateLogFilePath();

            return true;

        }//End
        #endregion Init

        //--------------------------------------------------------------------------------------------------------------
        public void DeregisterConsumer(ILogConsumer consumer) {
            // A null consumer is reported on Global, not on this instance.
            if (consumer == null) { Log.Global.DevErr("Consumer is null"); return; }
            
            OnAppendConsoleMessage      -= consumer.LogOnAppendConsoleMessage;
            OnClearMessages             -= consumer.LogOnClearMessages;
            OnConsoleMessage            -= consumer.LogOnConsoleMessage;
            OnErrorMessage              -= consumer.LogOnErrorMessage;
            OnDebugMessage              -= consumer.LogOnDebugMessage;
            OnLastConsoleMessage        -= consumer.LogOnLastConsoleMessage;
            OnSuccessMessage            -= consumer.LogOnSuccessMessage;
            OnWarningMessage            -= consumer.LogOnWarningMessage;
        }
        //--------------------------------------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------------------------------------
        public void RegisterConsumer(ILogConsumer consumer) {
            // Subscribes all eight handlers. Registering the same consumer twice delivers each
            // message to it twice, and each DeregisterConsumer call removes only one subscription
            // per event.
            if (consumer == null) { Log.Global.DevErr("Consumer is null"); return; }
            
            OnAppendConsoleMessage      += consumer.LogOnAppendConsoleMessage;
            OnClearMessages             += consumer.LogOnClearMessages;
            OnConsoleMessage            += consumer.LogOnConsoleMessage;
            OnDebugMessage              += consumer.LogOnDebugMessage;
            OnErrorMessage              += consumer.LogOnErrorMessage;
            OnLastConsoleMessage        += consumer.LogOnLastConsoleMessage;
            OnSuccessMessage            += consumer.LogOnSuccessMessage;
            OnWarningMessage            += consumer.LogOnWarningMessage;
        }
        //--------------------------------------------------------------------------------------------------------------
        #endregion Public API

    }//End Class Log
}//End namespace CS_Tools
