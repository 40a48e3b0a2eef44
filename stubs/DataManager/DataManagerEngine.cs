// STAND-IN part of the DataManager replacement (see DataManager.cs): the work behind cDataManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Err = DataManager.DataManagerErrorEnum;

/// <summary>
/// One data manager: reads its config, keeps Hub.db, talks to the hub on its COM port and is the
/// service's edge client (EC).
/// </summary>
class DataManagerEngine : IDisposable
{
    public const string TimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
    static readonly int[] DensitySeconds = { 0, 1, 2, 5, 10, 15, 30, 60, 120, 300, 600, 900, 1200, 1800, 3600, 7200, 10800, 14400, 21600, 28800, 43200 };

    readonly int m_libraryType;
    string m_configPath, m_logPath, m_dbPath, m_machineId, m_readingsPath;
    int m_logLevel;
    bool m_initialized;
    HubDatabase m_db;
    HubDevice m_hub;
    readonly Dictionary<string, HubReading> m_current = new Dictionary<string, HubReading>();
    readonly object m_lock = new object();

    public EdgeClientStreams EC { get; private set; }
    public string LastErrorMessage { get; private set; }
    public string FirmwareVersion { get; private set; }

    public DataManagerEngine(int libraryType)
    {
        m_libraryType = libraryType;
        LastErrorMessage = "";
        FirmwareVersion = "";
        EC = new EdgeClientStreams(this);
    }

    public static string Now()
    {
        return DateTime.Now.ToString(TimeFormat, CultureInfo.InvariantCulture);
    }

    /// <summary>Wrapper's sensor numbering (4 accelerometer … 9 system status) for a library type; -1 for none.</summary>
    public static int TypeNumber(CollectionTypeEnum type)
    {
        return type == CollectionTypeEnum.HEX_DEFAULT_CS ? -1 : (int)type + 4;
    }

    public void Log(string message)
    {
        if (string.IsNullOrEmpty(m_logPath) || m_logLevel <= 0) return;
        try { File.AppendAllText(m_logPath, Now() + " " + message + Environment.NewLine); }
        catch (IOException) { }
    }

    Err Fail(Err error, string message)
    {
        LastErrorMessage = message;
        Log(error + ": " + message);
        return error;
    }

    public Err SetConfigFilePath(string path) { m_configPath = path; return Err.ErrorNone; }
    public Err SetLogFilePath(string path, int level) { m_logPath = path; m_logLevel = level; return Err.ErrorNone; }
    public Err SetMachineID(string id) { m_machineId = id; return Err.ErrorNone; }

    /// <summary>
    /// Reads the config (lines key=value: MachineId, IntType, HubReadingsFile), keeps the Hub.db
    /// path and starts the edge client from its ini.
    /// </summary>
    public Err Initialize(string iniPath, string dbPath)
    {
        if (string.IsNullOrEmpty(m_configPath) || !File.Exists(m_configPath))
            return Fail(Err.ErrorConfigFileNotFound, "DataManager config file not found: " + m_configPath);
        Dictionary<string, string> config = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (string line in File.ReadAllLines(m_configPath))
        {
            int eq = line.IndexOf('=');
            if (!line.TrimStart().StartsWith("#") && eq > 0)
                config[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
        }
        string value;
        if (!config.TryGetValue("MachineId", out value) || value == "")
            return Fail(Err.ErrorConfigFileMachineIdNotFound, "MachineId missing in " + m_configPath);
        if (string.IsNullOrEmpty(m_machineId)) m_machineId = value;
        int intType;
        if (!config.TryGetValue("IntType", out value) || !int.TryParse(value, out intType))
            return Fail(Err.ErrorConfigFileIntTypeNotFound, "IntType missing in " + m_configPath);
        if (!config.TryGetValue("HubReadingsFile", out value) || value == "") value = "hub_readings.txt";
        m_readingsPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(m_configPath)), value);
        string example = Path.Combine(Path.GetDirectoryName(typeof(DataManagerEngine).Assembly.Location), "hub_readings.txt");
        if (!File.Exists(m_readingsPath) && File.Exists(example))
            File.Copy(example, m_readingsPath);
        m_dbPath = dbPath;

        try
        {
            string error = EC.Initialize(iniPath);
            if (error != null)
                return Fail(Err.EcExceptionThrown, error);
        }
        catch (Exception e)
        {
            return Fail(Err.EcExceptionThrown, e.Message);
        }
        m_initialized = true;
        Log("Initialized library type " + m_libraryType + ", machine " + m_machineId + ", hub readings from " + m_readingsPath);
        return Err.ErrorNone;
    }

    public Err Connect(int comPort)
    {
        if (!m_initialized) return Err.ErrorLibraryNotInitialized;
        if (comPort < 1) return Fail(Err.ErrorHubNotConnected, "No hub on COM" + comPort);
        Disconnect();
        lock (m_lock)
            m_hub = new HubDevice(comPort, m_readingsPath, OnHubLine);
        EC.PublishHubConnected(true);
        Log("Hub connected on COM" + comPort);
        return Err.ErrorNone;
    }

    public Err Disconnect()
    {
        HubDevice hub;
        lock (m_lock) { hub = m_hub; m_hub = null; }
        if (hub == null) return Err.ErrorHubNotConnected;
        hub.Dispose();
        EC.PublishHubConnected(false);
        return Err.ErrorNone;
    }

    public Err ConnectLocalDatabase()
    {
        if (!m_initialized) return Err.ErrorLibraryNotInitialized;
        try
        {
            lock (m_lock)
                if (m_db == null) m_db = new HubDatabase(m_dbPath);
        }
        catch (Exception e)
        {
            return Fail(Err.ErrorDBNotConnected, e.Message);
        }
        return Err.ErrorNone;
    }

    /// <summary>Each line the hub writes: a version answer or a reading, which is kept, stored and published.</summary>
    void OnHubLine(string line)
    {
        if (line.StartsWith("V,"))
        {
            FirmwareVersion = line.Substring(2);
            return;
        }
        HubReading reading = HubReading.Parse(line, Now());
        HubDatabase db;
        lock (m_lock)
        {
            m_current[m_machineId + "|" + reading.SensorType + "|" + reading.SensorId] = reading;
            db = m_db;
        }
        try
        {
            if (db != null) db.AddReading(m_machineId, reading);
            EC.PublishReading(reading);
        }
        catch (Exception e)
        {
            Log("Reading not kept: " + e.Message);
        }
    }

    public Err SendFirmwareCommand(string command)
    {
        HubDevice hub = m_hub;
        if (hub == null) return Err.ErrorHubNotConnected;
        try
        {
            hub.Write(command);
        }
        catch (Exception e)
        {
            return Fail(Err.ErrorInvalidParameter, "Bad firmware command " + command.Trim() + ": " + e.Message);
        }
        return Err.ErrorNone;
    }

    public Err GetCurrent(string machineId, uint sensorId, CollectionTypeEnum type, out double value, out string timestamp, out int status)
    {
        HubReading r;
        value = 0; timestamp = ""; status = 0;
        if (TypeNumber(type) < 0) return Err.NullSpecifiedHexType;
        lock (m_lock)
            if (!m_current.TryGetValue(machineId + "|" + TypeNumber(type) + "|" + sensorId, out r))
                return Err.ErrorEventReadNoRecords;
        value = r.Value; timestamp = r.Timestamp; status = r.Status;
        return Err.ErrorNone;
    }

    public Err SaveEvent(int eventId, string description, string timestamp, string p0, string p1, string p2, string p3)
    {
        if (m_db == null) return Err.ErrorDBNotConnected;
        DataManager.PulseEvent e = new DataManager.PulseEvent
        {
            event_id = eventId, event_description = description ?? "", timestamp = string.IsNullOrEmpty(timestamp) ? Now() : timestamp,
            param0 = p0 ?? "", param1 = p1 ?? "", param2 = p2 ?? "", param3 = p3 ?? ""
        };
        m_db.AddEvent(m_machineId, e);
        EC.PublishEvent(e);
        return Err.ErrorNone;
    }

    /// <summary>Reads the machine's event log (all of it without a range) and publishes it to the history streams.</summary>
    public Err GetEventHistoryLog(string machineId, string start, string end)
    {
        if (m_db == null) return Err.ErrorDBNotConnected;
        List<DataManager.PulseEvent> events = m_db.GetEvents(machineId, start, end);
        EC.PublishEventLog(events);
        return events.Count == 0 ? Err.ErrorEventReadNoRecords : Err.ErrorNone;
    }

    /// <summary>Reads one sensor's readings at the density asked, fills samples and publishes them to the history streams.</summary>
    public Err GetHistory(string machineId, uint sensorId, CollectionTypeEnum type, string start, string end, DensityEnum density, List<DataManager.HistorySample> samples)
    {
        if (m_db == null) return Err.ErrorDBNotConnected;
        int typeNumber = TypeNumber(type);
        if (typeNumber < 0) return Err.NullSpecifiedHexType;
        samples.AddRange(m_db.GetHistory(machineId, typeNumber, sensorId, start, end, DensitySeconds[(int)density], typeNumber == 4));
        EC.PublishHistory(typeNumber, sensorId, samples);
        return Err.ErrorNone;
    }

    public Err TableThinning(uint sensorId, CollectionTypeEnum type, string date)
    {
        if (m_db == null) return Err.ErrorDBNotConnected;
        Log("Thinned " + m_db.Thin(TypeNumber(type), sensorId, date) + " rows of type " + TypeNumber(type) + " before " + date);
        return Err.ErrorNone;
    }

    public Err TableEmptying(uint sensorId, CollectionTypeEnum type, string date)
    {
        if (m_db == null) return Err.ErrorDBNotConnected;
        Log("Emptied " + m_db.Empty(TypeNumber(type), sensorId, date) + " rows of type " + TypeNumber(type) + " before " + date);
        return Err.ErrorNone;
    }

    public void Dispose()
    {
        Disconnect();
        EC.Dispose();
        lock (m_lock)
        {
            if (m_db != null) m_db.Dispose();
            m_db = null;
        }
    }
}
