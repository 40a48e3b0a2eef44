// STAND-IN part of the DataManager replacement (see DataManager.cs): the service's edge client.
// TEMPORARY skeleton until 003 builds.
using System;
using System.Collections.Generic;
using Err = DataManager.DataManagerErrorEnum;

class EdgeClientStreams : IDisposable
{
    public const string ZeroSensors = "zero_sensors", RebootHub = "reboot_hub", PartName = "part_name", SerialNumber = "serial_number";
    readonly DataManagerEngine m_engine;

    public EdgeClientStreams(DataManagerEngine engine) { m_engine = engine; ClientId = ""; }
    public string ClientId { get; private set; }
    public string Initialize(string iniPath) { return null; }
    public void PublishHubConnected(bool connected) { }
    public void PublishReading(HubReading r) { }
    public void PublishEvent(DataManager.PulseEvent e) { }
    public void PublishEventLog(List<DataManager.PulseEvent> events) { }
    public void PublishHistory(int type, uint id, List<DataManager.HistorySample> samples) { }
    public Err UpdateConnectionList(List<string> monitors, out string mqttId, out string pcdmisId) { mqttId = ""; pcdmisId = ""; return Err.ErrorNone; }
    public bool DidSettingsChange() { return false; }
    public bool DidHistoryRequestChange() { return false; }
    public Err ReadFlag(string id, DataManager.BoolFlagTypeEnum flag, out bool value) { value = false; return Err.ErrorNone; }
    public Err WriteFlag(string id, DataManager.BoolFlagTypeEnum flag, bool value) { return Err.ErrorNone; }
    public Err WriteRequestResult(string id, DataManager.RequestResultTypeEnum type, DataManager.GenericRequestResult result) { return Err.ErrorNone; }
    public Err WriteAdvancedSettings(string id, DataManager.AdvancedSettings s) { return Err.ErrorNone; }
    public Err ReadAdvancedSettings(string id, DataManager.AdvancedSettings s) { return Err.ErrorNone; }
    public Err WriteSystemSettings(string id, DataManager.SystemSettings s) { return Err.ErrorNone; }
    public Err ReadSystemSettings(string id, DataManager.SystemSettings s) { return Err.ErrorNone; }
    public Err WriteBool(string id, string stream, bool value) { return Err.ErrorNone; }
    public Err ReadBool(string id, string stream, out bool value) { value = false; return Err.ErrorNone; }
    public Err WriteAlertsSubscriber(string id, DataManager.AlertsEntryData e) { return Err.ErrorNone; }
    public Err ReadAlertsSubscribers(string id, List<DataManager.AlertsEntryData> entries) { return Err.ErrorNone; }
    public Err WriteAlertsProvider(string id, DataManager.ProviderData p) { return Err.ErrorNone; }
    public Err WriteSensorSettings(string id, int window, CollectionTypeEnum type, float[] values, int rate) { return Err.ErrorNone; }
    public Err ReadSensorSettings(string id, int window, CollectionTypeEnum type, float[] values, out int rate) { rate = 0; return Err.ErrorNone; }
    public Err ReadHistoryRequestParams(string id, DataManager.HistoryRequestParams p) { return Err.ErrorNone; }
    public Err ClearStream(string id, string stream) { return Err.ErrorNone; }
    public Err ReadPcdmisPulseEvents(string id, List<DataManager.PulseEvent> events) { return Err.ErrorNone; }
    public Err ReadPcdmisStrings(string id, string stream, List<DataManager.GenericString> values) { return Err.ErrorNone; }
    public Err ReadPcdmisRunStatus(string id, List<DataManager.GenericInt32> values) { return Err.ErrorNone; }
    public Err WritePcdmisString(string id, string stream, DataManager.GenericString value) { return Err.ErrorNone; }
    public Err WritePcdmisRunStatus(string id, DataManager.GenericInt32 value) { return Err.ErrorNone; }
    public void Dispose() { }
}
