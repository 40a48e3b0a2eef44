// STAND-IN part of the DataManager replacement (see DataManager.cs): the service's edge client
// (role Pulse_Service) through 003 CS_PulseEC_Interface. It publishes readings, status and events
// to the service's PULSE_DATA streams, keeps the PULSE_SETTINGS, PULSE_ALERTS and PULSE_HISTORY
// streams and flags of both handshakes, and reads the bridge's PCDMIS_DATA streams.
using System;
using System.Collections.Generic;
using System.Linq;
using Core.TypeSystem;
using CS_PulseEC_Interface;
using ECT = CS_PulseEC_Interface.EdgeClientTypeCollection;
using Err = DataManager.DataManagerErrorEnum;

class EdgeClientStreams : IDisposable
{
    public const string ZeroSensors = "zero_sensors", RebootHub = "reboot_hub", PartName = "part_name", SerialNumber = "serial_number";

    static readonly string[] SettingsStreams =
    {
        "sensor_settings_temp_sensor_1", "sensor_settings_humidity_sensor_1", "sensor_settings_pressure_sensor_1", "sensor_settings_light_sensor_1",
        "sensor_settings_accel_sensor_1", "sensor_settings_accel_sensor_2", "system_settings", "advanced_settings", ZeroSensors, RebootHub
    };

    readonly DataManagerEngine m_engine;
    readonly List<StreamSubscription> m_subscriptions = new List<StreamSubscription>();
    readonly Dictionary<string, List<object>> m_pcdmisReceived = new Dictionary<string, List<object>>();
    volatile bool m_settingsChanged, m_historyRequested, m_initialized;

    public EdgeClientStreams(DataManagerEngine engine)
    {
        m_engine = engine;
        ClientId = "";
    }

    public string ClientId { get; private set; }

    static StreamRepository Repo { get { return ECSingletons.ECWrapper.GetStreamRepo(); } }

    /// <summary>
    /// Starts the edge client from the ini (its ClientName gives the role, and with it this
    /// client's streams) and watches the settings and history request streams. Null on success.
    /// </summary>
    public string Initialize(string iniPath)
    {
        EcTypes.ErrorStatus status = ECSingletons.ECManager.IsInitialized ? EcTypes.ErrorStatus.NO_ERROR : ECSingletons.ECManager.InitEdgeClient(iniPath);
        if (status != EcTypes.ErrorStatus.NO_ERROR)
            return "Edge client initialization failed: " + status;
        ClientId = EdgeClientTools.GetThisClientId();
        foreach (string name in SettingsStreams)
            Watch(ClientId + ".PULSE_SETTINGS." + name, s => m_settingsChanged = true);
        foreach (string name in new[] { "start_get_history_data_request", "start_get_history_event_log_data_request" })
            Watch(ClientId + ".PULSE_HISTORY." + name, s => { if (s.GetBool(s.EntryId("flag_value"))) m_historyRequested = true; });
        m_initialized = true;
        return null;
    }

    void Watch(string fullName, Action<Sample> onWrite)
    {
        StreamSubscription subscription = new StreamSubscription(SubscriptionRules.HasStreamChangeType(StreamChangeType.Write), args => onWrite(args.sample));
        m_subscriptions.Add(subscription);
        Repo.GetStream(fullName).Subscribe(subscription);
    }

    /// <summary>Runs one stream operation, turning a missing edge client or stream into an error code.</summary>
    Err Do(Action action)
    {
        if (!m_initialized) return Err.EcNotInitialized;
        try
        {
            action();
            return Err.ErrorNone;
        }
        catch (Exception e)
        {
            m_engine.Log("Edge client: " + e.Message);
            return Err.EcExceptionThrown;
        }
    }

    static Err Check(EcTypes.ErrorStatus status)
    {
        return status == EcTypes.ErrorStatus.NO_ERROR ? Err.ErrorNone : Err.EcExceptionThrown;
    }

    void Push(string group, string stream, Action<Sample> fill)
    {
        Repo.GetStream(ClientId + "." + group + "." + stream).PushNew(fill);
    }

    static void Set(Sample s, string entry, object value)
    {
        ushort id = s.EntryId(entry);
        if (value is string) s.Set(id, (string)value);
        else if (value is int) s.Set(id, 0u, (int)value);
        else if (value is bool) s.Set(id, 0u, (bool)value);
        else s.Set(id, 0u, Convert.ToSingle(value));
    }

    #region PULSE_DATA

    public void PublishHubConnected(bool connected)
    {
        Do(() =>
        {
            Push("PULSE_DATA", "hub_connected_status", s => { Set(s, "Timestamp", DataManagerEngine.Now()); Set(s, "Value", connected); });
            if (connected)
                Push("PULSE_CONFIGURATION", "sensor_configuration", s =>
                {
                    Set(s, "accel_sensor_count", 2); Set(s, "als_sensor_count", 1); Set(s, "humidity_sensor_count", 1);
                    Set(s, "temp_sensor_count", 1); Set(s, "pressure_sensor_count", 1);
                });
        });
    }

    public void PublishReading(HubReading r)
    {
        string[] streams = { "accel_sensor_" + (r.SensorId + 1), "humidity_sensor_1", "temp_sensor_1", "pressure_sensor_1", "light_sensor_1", "system_status" };
        string[] valueEntries = { "vector_value", "humidity_value_percentage", "temp_value_celsius", "pressure_value_psi", "luminance_value_lumens", "system_status_value" };
        int i = r.SensorType - 4;
        Do(() => Push("PULSE_DATA", streams[i], s =>
        {
            Set(s, "Timestamp", r.Timestamp);
            if (r.SensorType == 9)
            {
                Set(s, "system_status_value", r.Status);
                return;
            }
            Set(s, valueEntries[i], r.Value);
            Set(s, "status", r.Status);
            if (r.SensorType == 4) { Set(s, "x_axis_value", r.X); Set(s, "y_axis_value", r.Y); Set(s, "z_axis_value", r.Z); }
        }));
    }

    public void PublishEvent(DataManager.PulseEvent e)
    {
        Do(() => Push("PULSE_DATA", "pulse_events", s => FillEvent(s, e)));
    }

    static void FillEvent(Sample s, DataManager.PulseEvent e)
    {
        Set(s, "EventID", e.event_id); Set(s, "Timestamp", e.timestamp); Set(s, "EventDescription", e.event_description);
        Set(s, "Param0", e.param0); Set(s, "Param1", e.param1); Set(s, "Param2", e.param2); Set(s, "Param3", e.param3);
    }

    #endregion

    #region PULSE_HISTORY

    /// <summary>Replaces the event log history for the desktop program, then raises its completed flag.</summary>
    public void PublishEventLog(List<DataManager.PulseEvent> events)
    {
        Do(() =>
        {
            Repo.GetStream(ClientId + ".PULSE_HISTORY.pulse_events_history").Clear(Stream.CLEAR_FLAG.WRITERS);
            foreach (DataManager.PulseEvent e in events)
                Push("PULSE_HISTORY", "pulse_events_history", s => FillEvent(s, e));
            Push("PULSE_HISTORY", "get_history_event_log_request_completed", s => Set(s, "flag_value", true));
        });
    }

    /// <summary>Replaces one sensor's history for the desktop program, writes the result and raises the completed flag.</summary>
    public void PublishHistory(int type, uint sensorId, List<DataManager.HistorySample> samples)
    {
        string[] names = { "accel_sensor", "humidity_sensor", "temp_sensor", "pressure_sensor", "light_sensor", "system_status_sensor" };
        string stream = names[type - 4] + "_" + (sensorId + 1) + "_history";
        Do(() =>
        {
            Repo.GetStream(ClientId + ".PULSE_HISTORY." + stream).Clear(Stream.CLEAR_FLAG.WRITERS);
            foreach (DataManager.HistorySample h in samples)
                Push("PULSE_HISTORY", stream, s =>
                {
                    Set(s, "Timestamp", h.timestamp);
                    Set(s, "status", 0);
                    if (type != 4) { Set(s, "value", h.values[0]); return; }
                    Set(s, "x_axis_value", h.values[0]); Set(s, "y_axis_value", h.values[1]); Set(s, "z_axis_value", h.values[2]); Set(s, "vector_value", h.values[3]);
                });
        });
        WriteHistoryResult(0, samples.Count, "");
        Do(() => Push("PULSE_HISTORY", "get_history_data_request_completed", s => Set(s, "flag_value", true)));
    }

    void WriteHistoryResult(int error, int samplesRead, string message)
    {
        Do(() => Push("PULSE_HISTORY", "get_history_data_request_results", s =>
        {
            Set(s, "error_code", error); Set(s, "samples_read", samplesRead); Set(s, "error_message", message ?? "");
        }));
    }

    public bool DidHistoryRequestChange()
    {
        bool changed = m_historyRequested;
        m_historyRequested = false;
        return changed;
    }

    public Err ReadHistoryRequestParams(string id, DataManager.HistoryRequestParams p)
    {
        return Do(() =>
        {
            ECT.GetHistoryDataRequestParams r;
            ECSingletons.m_ec_interface.read_history_data_request_params(id, out r);
            p.sensor_id = r.sensor_id; p.sensor_type = r.sensor_type; p.density = r.density;
            p.start_time = r.start_time.EcToString(); p.end_time = r.end_time.EcToString(); p.machine_id = r.machine_id.EcToString();
        });
    }

    #endregion

    #region Flags and results

    static string FlagStream(DataManager.BoolFlagTypeEnum flag)
    {
        switch (flag)
        {
            case DataManager.BoolFlagTypeEnum.HistoryReadStartRequestSensorData: return "PULSE_HISTORY.start_get_history_data_request";
            case DataManager.BoolFlagTypeEnum.HistoryReadStartRequestEventData: return "PULSE_HISTORY.start_get_history_event_log_data_request";
            case DataManager.BoolFlagTypeEnum.AlertsRequestDataFromService: return "PULSE_ALERTS.request_alerts_from_service_flag";
            case DataManager.BoolFlagTypeEnum.AlertsRequestDataFromGui: return "PULSE_ALERTS.request_alerts_from_gui_flag";
            case DataManager.BoolFlagTypeEnum.AlertsSentFromService: return "PULSE_ALERTS.alerts_sent_from_service_flag";
            case DataManager.BoolFlagTypeEnum.AlertsSentFromGui: return "PULSE_ALERTS.alerts_sent_from_gui_flag";
            case DataManager.BoolFlagTypeEnum.ALERTS_SEND_TEST_NOTIFICATION: return "PULSE_ALERTS.send_test_alert";
            default: return "PULSE_ALERTS.send_test_alert_complete";
        }
    }

    public Err ReadFlag(string id, DataManager.BoolFlagTypeEnum flag, out bool value)
    {
        bool read = false;
        Err result = Do(() => Repo.GetStream(id + "." + FlagStream(flag)).GetLatest(s => read = s.GetBool(s.EntryId("flag_value"))));
        value = read;
        return result;
    }

    public Err WriteFlag(string id, DataManager.BoolFlagTypeEnum flag, bool value)
    {
        return Do(() => Repo.GetStream(id + "." + FlagStream(flag)).PushNew(s => Set(s, "flag_value", value)));
    }

    public Err WriteRequestResult(string id, DataManager.RequestResultTypeEnum type, DataManager.GenericRequestResult result)
    {
        if (type == DataManager.RequestResultTypeEnum.CS_EC_HISTORY_READ_STARTED)
        {
            WriteHistoryResult(result.error_id, 0, result.error_message);
            return Err.ErrorNone;
        }
        return Do(() => Repo.GetStream(id + ".PULSE_ALERTS.send_test_alert_result").PushNew(s =>
        {
            Set(s, "status", result.status); Set(s, "ErrorID", result.error_id); Set(s, "ErrorMessage", result.error_message ?? "");
        }));
    }

    public Err ClearStream(string id, string fullName)
    {
        return Do(() => Repo.GetStream(fullName).Clear(Stream.CLEAR_FLAG.DATA));
    }

    #endregion

    #region PULSE_SETTINGS

    public bool DidSettingsChange()
    {
        bool changed = m_settingsChanged;
        m_settingsChanged = false;
        return changed;
    }

    /// <summary>The settings stream of a library sensor type; the window picks the first or second accelerometer.</summary>
    static EdgeClientStream SettingsStream(string id, int window, CollectionTypeEnum type)
    {
        switch (DataManagerEngine.TypeNumber(type))
        {
            case 4: return window == 2 ? HubStreams.SettingsAccelSensor2(id) : HubStreams.SettingsAccelSensor1(id);
            case 5: return HubStreams.SettingsHumiditySensor1(id);
            case 6: return HubStreams.SettingsTempSensor1(id);
            case 7: return HubStreams.SettingsPressureSensor1(id);
            case 8: return HubStreams.SettingsLightSensor1(id);
            default: throw new ArgumentException("no settings for sensor type " + type);
        }
    }

    /// <summary>values: critical high, warning high, critical low, warning low, then the two temperature swings.</summary>
    public Err WriteSensorSettings(string id, int window, CollectionTypeEnum type, float[] v, int rate)
    {
        if (!m_initialized) return Err.EcNotInitialized;
        try
        {
            EdgeClientStream stream = SettingsStream(id, window, type);
            switch (DataManagerEngine.TypeNumber(type))
            {
                case 4: return Check(stream.Write(new ECT.AccelSensorSettings { critical = v[0], warning = v[1], update_rate = rate }));
                case 6: return Check(stream.Write(new ECT.TempSensorSettings { hi_critical = v[0], hi_warning = v[1], low_critical = v[2], low_warning = v[3], one_hr_swing = v[4], twenty_four_hr_swing = v[5], update_rate = rate }));
                default: return Check(stream.Write(new ECT.CommonThresholdSettings { hi_critical = v[0], hi_warning = v[1], low_critical = v[2], low_warning = v[3], update_rate = rate }));
            }
        }
        catch (ArgumentException)
        {
            return Err.NullSpecifiedHexType;
        }
    }

    public Err ReadSensorSettings(string id, int window, CollectionTypeEnum type, float[] v, out int rate)
    {
        rate = 0;
        if (!m_initialized) return Err.EcNotInitialized;
        try
        {
            EdgeClientStream stream = SettingsStream(id, window, type);
            switch (DataManagerEngine.TypeNumber(type))
            {
                case 4:
                    ECT.AccelSensorSettings a;
                    Err accel = Check(stream.Read(out a));
                    v[0] = a.critical; v[1] = a.warning; rate = a.update_rate;
                    return accel;
                case 6:
                    ECT.TempSensorSettings t;
                    Err temp = Check(stream.Read(out t));
                    v[0] = t.hi_critical; v[1] = t.hi_warning; v[2] = t.low_critical; v[3] = t.low_warning; v[4] = t.one_hr_swing; v[5] = t.twenty_four_hr_swing; rate = t.update_rate;
                    return temp;
                default:
                    ECT.CommonThresholdSettings c;
                    Err common = Check(stream.Read(out c));
                    v[0] = c.hi_critical; v[1] = c.hi_warning; v[2] = c.low_critical; v[3] = c.low_warning; rate = c.update_rate;
                    return common;
            }
        }
        catch (ArgumentException)
        {
            return Err.NullSpecifiedHexType;
        }
    }

    public Err WriteSystemSettings(string id, DataManager.SystemSettings n)
    {
        if (!m_initialized) return Err.EcNotInitialized;
        return Check(HubStreams.SettingsSystem(id).Write(new ECT.SystemSettings
        {
            clear_timeout_accel_1_seconds = n.clear_timeout_accel_1_seconds, range_finder_range_cm = n.range_finder_range_cm,
            range_finder_timeout_seconds = n.range_finder_timeout_seconds, serial_port_number = n.serial_port_number,
            database_mgmt_compress_days = n.database_mgmt_compress_days, database_mgmt_delete_days = n.database_mgmt_delete_days,
            machine_serial = n.machineSerialNum ?? "", machine_type = n.machineType ?? "", machine_location = n.machineLocation ?? "",
            air_pressure_sensor_installed = n.air_pressure_sensor_installed, luminance_sensor_installed = n.luminance_sensor_installed,
            crash_sensor_installed = n.crash_sensor_installed, proximity_sensor_installed = n.proximity_sensor_installed
        }));
    }

    public Err ReadSystemSettings(string id, DataManager.SystemSettings n)
    {
        if (!m_initialized) return Err.EcNotInitialized;
        ECT.SystemSettings s;
        Err result = Check(HubStreams.SettingsSystem(id).Read(out s));
        n.clear_timeout_accel_1_seconds = s.clear_timeout_accel_1_seconds; n.range_finder_range_cm = s.range_finder_range_cm;
        n.range_finder_timeout_seconds = s.range_finder_timeout_seconds; n.serial_port_number = s.serial_port_number;
        n.database_mgmt_compress_days = s.database_mgmt_compress_days; n.database_mgmt_delete_days = s.database_mgmt_delete_days;
        n.machineSerialNum = s.machine_serial.EcToString(); n.machineType = s.machine_type.EcToString(); n.machineLocation = s.machine_location.EcToString();
        n.air_pressure_sensor_installed = s.air_pressure_sensor_installed; n.luminance_sensor_installed = s.luminance_sensor_installed;
        n.crash_sensor_installed = s.crash_sensor_installed; n.proximity_sensor_installed = s.proximity_sensor_installed;
        return result;
    }

    public Err WriteAdvancedSettings(string id, DataManager.AdvancedSettings n)
    {
        if (!m_initialized) return Err.EcNotInitialized;
        return Check(HubStreams.SettingsAdvanced(id).Write(new ECT.AdvancedSettings
        {
            enable_miniview_popup = n.enable_miniview_popup, enable_pcdmis_automation = n.enable_pcdmis_automation, enable_splash_screen = n.enable_splash_screen,
            enable_debug_logging = n.enable_debug_logging, log_file_directory = n.log_file_directory ?? "", application_log_zones = n.application_log_zones ?? "",
            firmware_version = n.firmware_version ?? "", notification_smtp_server = n.notification_smtp_server ?? "", notification_smtp_server_port = n.notification_smtp_server_port,
            notification_email_address = n.notification_email_address ?? "", notification_email_password = n.notification_email_password ?? "",
            language = n.language ?? "", password = n.password ?? "", notifications_enabled = n.notifications_enabled
        }));
    }

    public Err ReadAdvancedSettings(string id, DataManager.AdvancedSettings n)
    {
        if (!m_initialized) return Err.EcNotInitialized;
        ECT.AdvancedSettings s;
        Err result = Check(HubStreams.SettingsAdvanced(id).Read(out s));
        n.enable_miniview_popup = s.enable_miniview_popup; n.enable_pcdmis_automation = s.enable_pcdmis_automation; n.enable_splash_screen = s.enable_splash_screen;
        n.enable_debug_logging = s.enable_debug_logging; n.log_file_directory = s.log_file_directory.EcToString(); n.application_log_zones = s.application_log_zones.EcToString();
        n.firmware_version = s.firmware_version.EcToString(); n.notification_smtp_server = s.notification_smtp_server.EcToString();
        n.notification_smtp_server_port = s.notification_smtp_server_port; n.notification_email_address = s.notification_email_address.EcToString();
        n.notification_email_password = s.notification_email_password.EcToString(); n.language = s.language.EcToString(); n.password = s.password.EcToString();
        n.notifications_enabled = s.notifications_enabled;
        return result;
    }

    public Err WriteBool(string id, string stream, bool value)
    {
        if (!m_initialized) return Err.EcNotInitialized;
        return stream == ZeroSensors ? Check(HubStreams.SettingZeroSensors(id).Write(new ECT.ZeroSensors { zero_sensors_flag = value }))
                                     : Check(HubStreams.SettingRebootHub(id).Write(new ECT.RebootHub { reboot_hub_flag = value }));
    }

    public Err ReadBool(string id, string stream, out bool value)
    {
        value = false;
        if (!m_initialized) return Err.EcNotInitialized;
        if (stream == ZeroSensors)
        {
            ECT.ZeroSensors z;
            Err zero = Check(HubStreams.SettingZeroSensors(id).Read(out z));
            value = z.zero_sensors_flag;
            return zero;
        }
        ECT.RebootHub r;
        Err reboot = Check(HubStreams.SettingRebootHub(id).Read(out r));
        value = r.reboot_hub_flag;
        return reboot;
    }

    #endregion

    #region PULSE_ALERTS

    public Err WriteAlertsSubscriber(string id, DataManager.AlertsEntryData e)
    {
        return Do(() => Repo.GetStream(id + ".PULSE_ALERTS.alerts_subscribers").PushNew(s =>
        {
            Set(s, "firstName", e.firstName ?? ""); Set(s, "lastName", e.lastName ?? ""); Set(s, "phoneNumber", e.phoneNumber ?? "");
            Set(s, "email", e.email ?? ""); Set(s, "carrier", e.carrier ?? ""); Set(s, "SMSProvider", e.SMSProvider ?? "");
            Set(s, "SMSAuthIdNexmo", e.SMSAuthIdNexmo ?? ""); Set(s, "SMSAuthTokenNexmo", e.SMSAuthTokenNexmo ?? ""); Set(s, "SMSPhoneNumberNexmo", e.SMSPhoneNumberNexmo ?? "");
            Set(s, "SMSAuthIdTwilio", e.SMSAuthIdTwilio ?? ""); Set(s, "SMSAuthTokenTwilio", e.SMSAuthTokenTwilio ?? ""); Set(s, "SMSPhoneNumberTwilio", e.SMSPhoneNumberTwilio ?? "");
            Set(s, "crashAlerts", e.crashAlerts); Set(s, "vibrationAlerts", e.vibrationAlerts); Set(s, "tempAlerts", e.tempAlerts);
            Set(s, "humidityAlerts", e.humidityAlerts); Set(s, "airpressureAlerts", e.airPressureAlerts); Set(s, "luminanceAlerts", e.luminanceAlerts);
            Set(s, "ignoreWarningEvents", e.ignoreWarningEvents); Set(s, "machineEvents", e.machineEvents);
        }));
    }

    public Err ReadAlertsSubscribers(string id, List<DataManager.AlertsEntryData> entries)
    {
        return Do(() =>
        {
            List<ECT.AlertsSubscribers> subscribers;
            ECSingletons.m_ec_interface.read_alerts_subscribers(id, out subscribers);
            foreach (ECT.AlertsSubscribers a in subscribers)
                entries.Add(new DataManager.AlertsEntryData
                {
                    firstName = a.firstName.EcToString(), lastName = a.lastName.EcToString(), phoneNumber = a.phoneNumber.EcToString(), carrier = a.carrier.EcToString(),
                    email = a.email.EcToString(), crashAlerts = a.crashAlerts, vibrationAlerts = a.vibrationAlerts, tempAlerts = a.tempAlerts,
                    humidityAlerts = a.humidityAlerts, airPressureAlerts = a.airPressureAlerts, luminanceAlerts = a.luminanceAlerts,
                    ignoreWarningEvents = a.ignoreWarningEvents, machineEvents = a.machineEvents, SMSProvider = a.SMSProvider.EcToString(),
                    SMSAuthIdNexmo = a.SMSAuthIdNexmo.EcToString(), SMSAuthTokenNexmo = a.SMSAuthTokenNexmo.EcToString(), SMSPhoneNumberNexmo = a.SMSPhoneNumberNexmo.EcToString(),
                    SMSAuthIdTwilio = a.SMSAuthIdTwilio.EcToString(), SMSAuthTokenTwilio = a.SMSAuthTokenTwilio.EcToString(), SMSPhoneNumberTwilio = a.SMSPhoneNumberTwilio.EcToString()
                });
        });
    }

    public Err WriteAlertsProvider(string id, DataManager.ProviderData p)
    {
        return Do(() => Repo.GetStream(id + ".PULSE_ALERTS.alerts_providers").PushNew(s =>
        {
            Set(s, "email", p.email ?? ""); Set(s, "carrier", p.carrier ?? ""); Set(s, "phoneNumberFormat", p.phoneNumberFormat ?? ""); Set(s, "phoneNumberLength", p.phoneNumberLength);
        }));
    }

    #endregion

    #region Clients and PCDMIS_DATA

    public Err UpdateConnectionList(List<string> monitors, out string mqttId, out string pcdmisId)
    {
        List<string> services = null, guis = null, pcdmis = null;
        string azure = "";
        Err result = Do(() =>
        {
            ECSingletons.m_ec_interface.UpdateConnectionList(out services, out guis, out pcdmis);
            if (!ECSingletons.ECManager.GetClientId(EcTypes.ECRole.Azure_Interface, out azure)) azure = "";
        });
        if (guis != null) monitors.AddRange(guis);
        mqttId = azure;
        pcdmisId = pcdmis != null && pcdmis.Count > 0 ? pcdmis[0] : "";
        return result;
    }

    /// <summary>Keeps what is needed of a bridge sample: the sample itself is lent only for the callback.</summary>
    static object Copy(string fullName, Sample s)
    {
        if (fullName.EndsWith(".pulse_event"))
            return new DataManager.PulseEvent
            {
                event_id = s.GetInt32(s.EntryId("EventID")), timestamp = s.GetString(s.EntryId("Timestamp")).EcToString(),
                event_description = s.GetString(s.EntryId("EventDescription")).EcToString(), param0 = s.GetString(s.EntryId("Param0")).EcToString(),
                param1 = s.GetString(s.EntryId("Param1")).EcToString(), param2 = s.GetString(s.EntryId("Param2")).EcToString(), param3 = s.GetString(s.EntryId("Param3")).EcToString()
            };
        if (fullName.EndsWith(".run_status"))
            return new DataManager.GenericInt32 { timestamp = s.GetString(s.EntryId("Timestamp")).EcToString(), value = s.GetInt32(s.EntryId("Value")) };
        return new DataManager.GenericString { timestamp = s.GetString(s.EntryId("Timestamp")).EcToString(), value = s.GetString(s.EntryId("Value")).EcToString() };
    }

    /// <summary>The values written to a bridge stream since the last call; watching starts at the first call.</summary>
    List<T> Received<T>(string fullName)
    {
        lock (m_pcdmisReceived)
        {
            List<object> list;
            if (!m_pcdmisReceived.TryGetValue(fullName, out list))
            {
                List<object> received = list = new List<object>();
                Watch(fullName, s => { lock (m_pcdmisReceived) received.Add(Copy(fullName, s)); });
                m_pcdmisReceived[fullName] = list;
            }
            List<T> taken = list.Cast<T>().ToList();
            list.Clear();
            return taken;
        }
    }

    public Err ReadPcdmisPulseEvents(string id, List<DataManager.PulseEvent> events)
    {
        return Do(() => events.AddRange(Received<DataManager.PulseEvent>(id + ".PCDMIS_DATA.pulse_event")));
    }

    public Err ReadPcdmisStrings(string id, string stream, List<DataManager.GenericString> values)
    {
        return Do(() => values.AddRange(Received<DataManager.GenericString>(id + ".PCDMIS_DATA." + stream)));
    }

    public Err ReadPcdmisRunStatus(string id, List<DataManager.GenericInt32> values)
    {
        return Do(() => values.AddRange(Received<DataManager.GenericInt32>(id + ".PCDMIS_DATA.run_status")));
    }

    public Err WritePcdmisString(string id, string stream, DataManager.GenericString value)
    {
        if (!m_initialized) return Err.EcNotInitialized;
        EdgeClientStream target = stream == PartName ? PcdmisStreams.PartName(id) : PcdmisStreams.SerialNumber(id);
        return Check(target.Write(new ECT.GenericString { Timestamp = value.timestamp ?? "", Value = value.value ?? "" }));
    }

    public Err WritePcdmisRunStatus(string id, DataManager.GenericInt32 value)
    {
        if (!m_initialized) return Err.EcNotInitialized;
        return Check(PcdmisStreams.RunStatus(id).Write(new ECT.GenericInt32 { Timestamp = value.timestamp ?? "", Value = value.value }));
    }

    #endregion

    public void Dispose()
    {
        m_initialized = false;
    }
}
