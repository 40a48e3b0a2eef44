// STAND-IN: replacement for the native DataManager library (not in the repository, can't be had)
// that 007's DataManagerWrapper reaches through cDataManager, NativeHeap, DensityEnum and
// CollectionTypeEnum. The work is done for real in DataManagerEngine (config, Hub.db through
// SQLite, edge client) and the hub device is the stand-in in HubDevice.cs.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// The native object the wrapper holds by pointer; it carries a handle to its engine.
/// </summary>
public struct DataManager
{
    internal IntPtr engine;

    public enum DataManagerErrorEnum
    {
        ErrorNone,
        ErrorInvalidParameter,
        ErrorConfigFileNotFound,
        ErrorConfigFileMachineIdNotFound,
        ErrorConfigFileIntTypeNotFound,
        ErrorDBNotConnected,
        ErrorHubNotConnected,
        ErrorLibraryNotInitialized,
        ErrorInvalidMethodForLibType,
        NullSpecifiedHexType,
        EcNotInitialized,
        EcExceptionThrown,
        ErrorEventReadNoRecords
    }

    public enum RequestResultTypeEnum
    {
        CS_EC_HISTORY_READ_STARTED,
        CS_EC_SEND_TEST_NOTIFICATION_RESULT
    }

    public enum BoolFlagTypeEnum
    {
        HistoryReadStartRequestSensorData,
        HistoryReadStartRequestEventData,
        AlertsRequestDataFromService,
        AlertsRequestDataFromGui,
        AlertsSentFromService,
        AlertsSentFromGui,
        ALERTS_SEND_TEST_NOTIFICATION,
        ALERTS_SEND_TEST_NOTIFICATION_COMPLETE
    }

    public class SystemSettings
    {
        public int clear_timeout_accel_1_seconds, range_finder_range_cm, range_finder_timeout_seconds, serial_port_number, database_mgmt_compress_days, database_mgmt_delete_days;
        public string machineSerialNum, machineType, machineLocation;
        public bool air_pressure_sensor_installed, luminance_sensor_installed, crash_sensor_installed, proximity_sensor_installed;
    }

    public class AdvancedSettings
    {
        public bool enable_miniview_popup, enable_pcdmis_automation, enable_splash_screen, enable_debug_logging, notifications_enabled;
        public string firmware_version, notification_email_address, notification_email_password, notification_smtp_server, log_file_directory, application_log_zones, language, password;
        public int notification_smtp_server_port;
    }

    public class AlertsEntryData
    {
        public string firstName, lastName, phoneNumber, carrier, email;
        public bool crashAlerts, vibrationAlerts, tempAlerts, humidityAlerts, airPressureAlerts, luminanceAlerts, ignoreWarningEvents, machineEvents;
        public string SMSProvider, SMSAuthIdNexmo, SMSAuthTokenNexmo, SMSPhoneNumberNexmo, SMSAuthIdTwilio, SMSAuthTokenTwilio, SMSPhoneNumberTwilio;
    }

    public class ProviderData
    {
        public string carrier, email, phoneNumberFormat;
        public int phoneNumberLength;
    }

    public class HistoryRequestParams
    {
        public int sensor_id, sensor_type, density;
        public string start_time, end_time, machine_id;
    }

    public class PulseEvent
    {
        public int event_id;
        public string timestamp, event_description, param0, param1, param2, param3;
    }

    public class GenericString
    {
        public string timestamp, value;
    }

    public class GenericInt32
    {
        public string timestamp;
        public int value;
    }

    public class GenericRequestResult
    {
        public bool status;
        public int error_id;
        public string error_message;
    }

    /// <summary>One history row: its time stamp and one value (four for accelerometers: x, y, z, vector).</summary>
    public class HistorySample
    {
        public string timestamp;
        public double[] values;
    }
}

public enum DensityEnum
{
    HEX_ALL_CS, HEX_1_SECOND_CS, HEX_2_SECONDS_CS, HEX_5_SECONDS_CS, HEX_10_SECONDS_CS, HEX_15_SECONDS_CS, HEX_30_SECONDS_CS,
    HEX_1_MINUTE_CS, HEX_2_MINUTES_CS, HEX_5_MINUTES_CS, HEX_10_MINUTES_CS, HEX_15_MINUTES_CS, HEX_20_MINUTES_CS, HEX_30_MINUTES_CS,
    HEX_1_HOUR_CS, HEX_2_HOURS_CS, HEX_3_HOURS_CS, HEX_4_HOURS_CS, HEX_6_HOURS_CS, HEX_8_HOURS_CS, HEX_12_HOURS_CS
}

/// <summary>
/// The library's own sensor numbering. 007 converts a wrapper type t to the member numbered t - 4,
/// so here 0 is the accelerometer, 1 humidity, 2 temperature, 3 air pressure, 4 luminance and 5
/// system status; HEX_DEFAULT_CS is any other.
/// </summary>
public enum CollectionTypeEnum
{
    HEX_NO_SENSOR_CS, HEX_RGB_CS, HEX_ILLUM_CS, HEX_SLIDER_CS, HEX_ACCEL_CS, HEX_HUMIDITY_CS, HEX_DEFAULT_CS
}

public static unsafe class NativeHeap
{
    public static void* New(int size)
    {
        return Marshal.AllocHGlobal(size).ToPointer();
    }

    /// <summary>A copy of the string in native memory, freed with Delete.</summary>
    public static char* NewString(string value)
    {
        return (char*)Marshal.StringToHGlobalUni(value ?? "").ToPointer();
    }

    public static void Delete(void* p)
    {
        if (p != null)
            Marshal.FreeHGlobal(new IntPtr(p));
    }
}

/// <summary>
/// The native entry points: each takes the DataManager it works on first, as the native member
/// functions do, and hands the call to that manager's engine.
/// </summary>
public static unsafe class cDataManager
{
    static DataManagerEngine E(DataManager* dm)
    {
        return (DataManagerEngine)GCHandle.FromIntPtr(dm->engine).Target;
    }

    static string S(char* p)
    {
        return p == null ? null : new string(p);
    }

    public static DataManager* New(int libraryType)
    {
        DataManager* dm = (DataManager*)NativeHeap.New(sizeof(DataManager));
        dm->engine = GCHandle.ToIntPtr(GCHandle.Alloc(new DataManagerEngine(libraryType)));
        return dm;
    }

    public static void Destroy(DataManager* dm)
    {
        if (dm == null) return;
        GCHandle handle = GCHandle.FromIntPtr(dm->engine);
        ((DataManagerEngine)handle.Target).Dispose();
        handle.Free();
    }

    public static DataManager.DataManagerErrorEnum Connect(DataManager* dm) { return E(dm).Connect(1); }
    public static DataManager.DataManagerErrorEnum Connect(DataManager* dm, int comPort) { return E(dm).Connect(comPort); }
    public static DataManager.DataManagerErrorEnum ConnectLocalDatabase(DataManager* dm) { return E(dm).ConnectLocalDatabase(); }
    public static DataManager.DataManagerErrorEnum Disconnect(DataManager* dm) { return dm == null ? DataManager.DataManagerErrorEnum.ErrorLibraryNotInitialized : E(dm).Disconnect(); }

    public static DataManager.DataManagerErrorEnum SetConfigFilePath(DataManager* dm, char* path) { return E(dm).SetConfigFilePath(S(path)); }
    public static DataManager.DataManagerErrorEnum SetLogFilePath(DataManager* dm, char* path, int level) { return E(dm).SetLogFilePath(S(path), level); }
    public static DataManager.DataManagerErrorEnum SetMachineID(DataManager* dm, char* id) { return E(dm).SetMachineID(S(id)); }
    public static DataManager.DataManagerErrorEnum Initialize(DataManager* dm, char* iniPath, char* dbPath) { return E(dm).Initialize(S(iniPath), S(dbPath)); }
    public static char* GetLastErrorMessage(DataManager* dm) { return NativeHeap.NewString(E(dm).LastErrorMessage); }
    public static char* GetFirmwareVersion(DataManager* dm) { return NativeHeap.NewString(E(dm).FirmwareVersion); }
    public static DataManager.DataManagerErrorEnum SendFirmwareCommand(DataManager* dm, char* command) { return E(dm).SendFirmwareCommand(S(command)); }

    public static DataManager.DataManagerErrorEnum GetCurrent(DataManager* dm, char* machineId, uint sensorId, CollectionTypeEnum type, double* value, char** timestamp, int* status)
    {
        string ts;
        DataManager.DataManagerErrorEnum result = E(dm).GetCurrent(S(machineId), sensorId, type, out *value, out ts, out *status);
        *timestamp = NativeHeap.NewString(ts);
        return result;
    }

    public static DataManager.DataManagerErrorEnum SaveEvent(DataManager* dm, int eventId, char* description, char* timestamp, char* p0, char* p1, char* p2, char* p3)
    {
        return E(dm).SaveEvent(eventId, S(description), S(timestamp), S(p0), S(p1), S(p2), S(p3));
    }

    public static DataManager.DataManagerErrorEnum GetEventHistoryLog(DataManager* dm, char* machineId, char* start, char* end)
    {
        return E(dm).GetEventHistoryLog(S(machineId), S(start), S(end));
    }

    public static DataManager.DataManagerErrorEnum GetHistory(DataManager* dm, char* machineId, uint sensorId, CollectionTypeEnum type, char* start, char* end, DensityEnum density, List<DataManager.HistorySample> samples)
    {
        return E(dm).GetHistory(S(machineId), sensorId, type, S(start), S(end), density, samples);
    }

    public static DataManager.DataManagerErrorEnum TableThinning(DataManager* dm, uint sensorId, CollectionTypeEnum type, char* date) { return E(dm).TableThinning(sensorId, type, S(date)); }
    public static DataManager.DataManagerErrorEnum TableEmptying(DataManager* dm, uint sensorId, CollectionTypeEnum type, char* date) { return E(dm).TableEmptying(sensorId, type, S(date)); }

    // Edge client
    public static char* ECGetClientID(DataManager* dm) { return NativeHeap.NewString(E(dm).EC.ClientId); }
    public static DataManager.DataManagerErrorEnum ECUpdateConnectionList(DataManager* dm, List<string> monitors, char** mqttId, char** pcdmisId)
    {
        string mqtt, pcdmis;
        DataManager.DataManagerErrorEnum result = E(dm).EC.UpdateConnectionList(monitors, out mqtt, out pcdmis);
        *mqttId = NativeHeap.NewString(mqtt);
        *pcdmisId = NativeHeap.NewString(pcdmis);
        return result;
    }
    public static bool ECDidSettingsChange(DataManager* dm) { return E(dm).EC.DidSettingsChange(); }
    public static bool ECDidHistoryRequestChange(DataManager* dm) { return E(dm).EC.DidHistoryRequestChange(); }
    public static DataManager.DataManagerErrorEnum ECReadFlag(DataManager* dm, char* id, DataManager.BoolFlagTypeEnum flag, bool* value) { return E(dm).EC.ReadFlag(S(id), flag, out *value); }
    public static DataManager.DataManagerErrorEnum ECWriteFlag(DataManager* dm, char* id, DataManager.BoolFlagTypeEnum flag, bool value) { return E(dm).EC.WriteFlag(S(id), flag, value); }
    public static DataManager.DataManagerErrorEnum ECWriteRequestResult(DataManager* dm, char* id, DataManager.RequestResultTypeEnum type, DataManager.GenericRequestResult result) { return E(dm).EC.WriteRequestResult(S(id), type, result); }
    public static DataManager.DataManagerErrorEnum ECWriteAdvancedSettings(DataManager* dm, char* id, DataManager.AdvancedSettings s) { return E(dm).EC.WriteAdvancedSettings(S(id), s); }
    public static DataManager.DataManagerErrorEnum ECReadAdvancedSettings(DataManager* dm, char* id, DataManager.AdvancedSettings s) { return E(dm).EC.ReadAdvancedSettings(S(id), s); }
    public static DataManager.DataManagerErrorEnum ECWriteSystemSettings(DataManager* dm, char* id, DataManager.SystemSettings s) { return E(dm).EC.WriteSystemSettings(S(id), s); }
    public static DataManager.DataManagerErrorEnum ECReadSystemSettings(DataManager* dm, char* id, DataManager.SystemSettings s) { return E(dm).EC.ReadSystemSettings(S(id), s); }
    public static DataManager.DataManagerErrorEnum ECWriteZeroSensorSettings(DataManager* dm, char* id, bool value) { return E(dm).EC.WriteBool(S(id), EdgeClientStreams.ZeroSensors, value); }
    public static DataManager.DataManagerErrorEnum ECReadZeroSensorSettings(DataManager* dm, char* id, bool* value) { return E(dm).EC.ReadBool(S(id), EdgeClientStreams.ZeroSensors, out *value); }
    public static DataManager.DataManagerErrorEnum ECWriteRebootHubSettings(DataManager* dm, char* id, bool value) { return E(dm).EC.WriteBool(S(id), EdgeClientStreams.RebootHub, value); }
    public static DataManager.DataManagerErrorEnum ECReadRebootHubSettings(DataManager* dm, char* id, bool* value) { return E(dm).EC.ReadBool(S(id), EdgeClientStreams.RebootHub, out *value); }
    public static DataManager.DataManagerErrorEnum ECWriteAlertsSubscribers(DataManager* dm, char* id, DataManager.AlertsEntryData entry) { return E(dm).EC.WriteAlertsSubscriber(S(id), entry); }
    public static DataManager.DataManagerErrorEnum ECReadAlertsSubscribers(DataManager* dm, char* id, List<DataManager.AlertsEntryData> entries) { return E(dm).EC.ReadAlertsSubscribers(S(id), entries); }
    public static DataManager.DataManagerErrorEnum ECWriteAlertsProviders(DataManager* dm, char* id, DataManager.ProviderData provider) { return E(dm).EC.WriteAlertsProvider(S(id), provider); }

    // HEX_ILLUM_CS is the temperature sensor in the library's numbering (see CollectionTypeEnum).
    public static DataManager.DataManagerErrorEnum ECWriteTemperatureSettings(DataManager* dm, char* id, int window, float criticalHigh, float warningHigh, float criticalLow, float warningLow, float swing1h, float swing24h, int rate)
    {
        return E(dm).EC.WriteSensorSettings(S(id), window, CollectionTypeEnum.HEX_ILLUM_CS, new[] { criticalHigh, warningHigh, criticalLow, warningLow, swing1h, swing24h }, rate);
    }

    public static DataManager.DataManagerErrorEnum ECWriteSensorSettings(DataManager* dm, char* id, int window, CollectionTypeEnum type, float criticalHigh, float warningHigh, float criticalLow, float warningLow, int rate)
    {
        return E(dm).EC.WriteSensorSettings(S(id), window, type, new[] { criticalHigh, warningHigh, criticalLow, warningLow }, rate);
    }

    public static DataManager.DataManagerErrorEnum ECReadSensorSettings(DataManager* dm, char* id, int window, CollectionTypeEnum type, float* criticalHigh, float* warningHigh, float* criticalLow, float* warningLow, int* rate)
    {
        float[] v = new float[6];
        DataManager.DataManagerErrorEnum result = E(dm).EC.ReadSensorSettings(S(id), window, type, v, out *rate);
        *criticalHigh = v[0]; *warningHigh = v[1]; *criticalLow = v[2]; *warningLow = v[3];
        return result;
    }

    public static DataManager.DataManagerErrorEnum ECReadSettingsTemperature(DataManager* dm, char* id, int window, float* criticalHigh, float* warningHigh, float* criticalLow, float* warningLow, float* swing1h, float* swing24h, int* rate)
    {
        float[] v = new float[6];
        DataManager.DataManagerErrorEnum result = E(dm).EC.ReadSensorSettings(S(id), window, CollectionTypeEnum.HEX_ILLUM_CS, v, out *rate);
        *criticalHigh = v[0]; *warningHigh = v[1]; *criticalLow = v[2]; *warningLow = v[3]; *swing1h = v[4]; *swing24h = v[5];
        return result;
    }

    public static DataManager.DataManagerErrorEnum ECReadHistoryRequestParams(DataManager* dm, char* id, DataManager.HistoryRequestParams p) { return E(dm).EC.ReadHistoryRequestParams(S(id), p); }
    public static DataManager.DataManagerErrorEnum ECClearStream(DataManager* dm, char* id, char* streamName) { return E(dm).EC.ClearStream(S(id), S(streamName)); }
    public static DataManager.DataManagerErrorEnum ECReadPcdmisPulseEvents(DataManager* dm, char* id, List<DataManager.PulseEvent> events) { return E(dm).EC.ReadPcdmisPulseEvents(S(id), events); }
    public static DataManager.DataManagerErrorEnum ECReadPcdmisPartName(DataManager* dm, char* id, List<DataManager.GenericString> values) { return E(dm).EC.ReadPcdmisStrings(S(id), EdgeClientStreams.PartName, values); }
    public static DataManager.DataManagerErrorEnum ECReadPcdmisSerialNumber(DataManager* dm, char* id, List<DataManager.GenericString> values) { return E(dm).EC.ReadPcdmisStrings(S(id), EdgeClientStreams.SerialNumber, values); }
    public static DataManager.DataManagerErrorEnum ECReadPcdmisRunStatus(DataManager* dm, char* id, List<DataManager.GenericInt32> values) { return E(dm).EC.ReadPcdmisRunStatus(S(id), values); }
    public static DataManager.DataManagerErrorEnum ECWritePcdmisPartName(DataManager* dm, char* id, DataManager.GenericString value) { return E(dm).EC.WritePcdmisString(S(id), EdgeClientStreams.PartName, value); }
    public static DataManager.DataManagerErrorEnum ECWritePcdmisSerialNumber(DataManager* dm, char* id, DataManager.GenericString value) { return E(dm).EC.WritePcdmisString(S(id), EdgeClientStreams.SerialNumber, value); }
    public static DataManager.DataManagerErrorEnum ECWritePcdmisRunStatus(DataManager* dm, char* id, DataManager.GenericInt32 value) { return E(dm).EC.WritePcdmisRunStatus(S(id), value); }
}
