/*
 * Wraps one named stream in the edge client's stream repository and moves typed records into and
 * out of it. The naming properties combine into FullStreamName. AddECStreams registers the stream
 * and, depending on GroupName, subscribes a value-changed handler; CreateECProxy then asks the
 * MQTTService to proxy that same stream. Each Write overload checks TypeCollection, pushes one
 * sample and turns exceptions into ErrorStatus codes, while each Read overload copies the latest
 * sample back. The value-changed handlers call Read and cache good results, and the ReadCurrent
 * overloads return those cached values without touching the stream.
 */
using System;
using System.Collections.Generic;
using System.Text;


namespace CS_PulseEC_Interface
{
    using ErrorStatus = EcTypes.ErrorStatus;
    using MessageType = CS_Tools.Log.MessageType;

    /// <summary>
    /// One instance per stream. Set ClientId, GroupName, StreamName and TypeCollection before
    /// anything resolves StreamObject, because the resolved stream is cached and later name changes
    /// are never looked up again.
    /// </summary>
    public class EdgeClientStream
    {
        /// <summary>
        /// Only the GenericString Write and Read overloads set this when they catch an exception.
        /// Other overloads leave it unchanged, so it can still hold an older message.
        /// </summary>
        private string _LastECExceptionErrorMsg = "";
        /// <summary>
        /// Must equal the name of a registered stream type, because AddECStreams looks the type up
        /// by TypeCollection.ToString(). It also picks the branch in the value-changed handlers and
        /// is compared by most Write overloads.
        /// </summary>
        private TypeCollectionEnum _TypeCollection = TypeCollectionEnum.UData;
        private string _StreamName = "StreamNoName";
        private string _GroupName = "";
        private string _ClientId = "ClientId";
        /// <summary>
        /// Copied into the proxy parameters as topic_qos by CreateECProxy; nothing else in this
        /// class reads it.
        /// </summary>
        private int _Qos = 0;
        /// <summary>
        /// Copied into the proxy parameters as retained by CreateECProxy.
        /// </summary>
        private bool _Retained = false;
        /// <summary>
        /// Copied into the proxy parameters as is_write_only by CreateECProxy. It does not stop the
        /// Write overloads here from pushing.
        /// </summary>
        private bool is_write_only = false;
        /// <summary>
        /// Set to true only when CreateECProxy reaches its end without throwing; nothing in this
        /// class resets it.
        /// </summary>
        private bool _ProxyStarted = false;
         /// <summary>
         /// Cache behind StreamObject. It stays null until a repository lookup returns a stream.
         /// </summary>
         private Core.TypeSystem.Stream _StreamObject = null;

        public string LastECExceptionErrorMsg
        {
            get { return _LastECExceptionErrorMsg; }
            set { _LastECExceptionErrorMsg = value; }
        }
        public TypeCollectionEnum TypeCollection
        {
            get { return _TypeCollection; }
            set { _TypeCollection = value; }
        }
        public string StreamName
        {
            get { return _StreamName; }
            set { _StreamName = value; }
        }
        public string GroupName
        {
            get { return _GroupName; }
            set { _GroupName = value; }
        }
        public string ClientId
        {
            get { return _ClientId; }
            set { _ClientId = value; }
        }
        public int Qos
        {
            get { return _Qos; }
            set { _Qos = value; }
        }
        public bool Retained
        {
            get { return _Retained; }
            set { _Retained = value; }
        }
        public bool IsWriteOnly
        {
            get { return is_write_only; }
            set { is_write_only = value; }
        }
        public bool ProxyStarted
        {
            get { return _ProxyStarted; }
            // Private setter, so only CreateECProxy changes the flag.
            private set { _ProxyStarted = value; }
        }

        /// <summary>
        /// Joins the parts with dots and leaves out a blank group. For example, ClientId "Hub1",
        /// GroupName "PULSE_DATA" and StreamName "Temp" give "Hub1.PULSE_DATA.Temp", while an empty
        /// GroupName gives "Hub1.Temp". The defaults give "ClientId.StreamNoName".
        /// </summary>
        public string FullStreamName { get { var res = ClientId; if (!String.IsNullOrWhiteSpace(GroupName)) res += "." + GroupName; res += "." + StreamName; return res; } }

        /// <summary>
        /// Lazily resolves the repository stream by FullStreamName. Every Read, Write, subscription
        /// and proxy call goes through here except Read(ClientInfo), which does its own lookup.
        /// </summary>
        private Core.TypeSystem.Stream StreamObject
        {
            get
            {
                try
                {
                    // The lookup runs again on each access until it yields a non-null stream.
                    // After that the cached object is returned even if ClientId, GroupName or
                    // StreamName have since changed.
                    if (_StreamObject == null)
                        _StreamObject = ECSingletons.ECWrapper.GetStreamRepo().GetStream(FullStreamName);
                }
                catch (Exception _ex)
                {
                    // A failed lookup is only logged and the getter returns null. The Read and
                    // Write overloads then hit an exception inside their try blocks and return
                    // ERROR_EC_EXCEPTION.
                    CS_Tools.Log.Global.DevDbg(_ex.Message);
                }
                return _StreamObject;
            }
        }

        /// <summary>
        /// Last values stored by the value-changed handlers after a successful Read. Each one stays
        /// null until its first update, and the matching ReadCurrent reports that state as an error
        /// code.
        /// </summary>
        private EdgeClientTypeCollection.GenericString genericStringCurrentValue { get; set; }
        private EdgeClientTypeCollection.GenericInt32 genericInt32CurrentValue { get; set; }
        private EdgeClientTypeCollection.HData        humiditySensorCurrentValue { get; set; }
        private EdgeClientTypeCollection.LData        lightSensorCurrentValue { get; set; }
        /// <summary>
        /// Public, unlike the other cached values, so outside code can read or replace it directly
        /// instead of going through ReadCurrent.
        /// </summary>
        public EdgeClientTypeCollection.PData         pressureSensorCurrentValue { get; set; }
        private EdgeClientTypeCollection.TData        tempSensorCurrentValue { get; set; }
        private EdgeClientTypeCollection.GData        accelSensorCurrentValue { get; set; }
        private EdgeClientTypeCollection.PulseEvent   pulseEventCurrentValue { get; set; }
        private EdgeClientTypeCollection.UData        systemStatusCurrentValue { get; set; }
        private EdgeClientTypeCollection.SystemSettings systemSettingsCurrentValue { get; set; }
        private EdgeClientTypeCollection.AdvancedSettings advancedSettingsCurrentValue { get; set; }
        private EdgeClientTypeCollection.TempSensorSettings temperatureSettingsCurrentValue { get; set; }
        /// <summary>
        /// Shared by the HumiditySensorSettings, PressureSensorSettings and LightSensorSettings
        /// collections. Updates from whichever of them this instance carries land here.
        /// </summary>
        private EdgeClientTypeCollection.CommonThresholdSettings commonSettingsCurrentValue { get; set; }
        private EdgeClientTypeCollection.AccelSensorSettings accelSettingsCurrentValue { get; set; }
        /// <summary>
        /// Filled only when GroupName is PULSE_CONFIGURATION and TypeCollection is
        /// SensorConfiguration.
        /// </summary>
        private EdgeClientTypeCollection.SensorConfiguration sensorConfigurationCurrentValue { get; set; }

        /// <summary>
        /// Holds the subscription made by AddSubscriptionCallback. A second call replaces the
        /// reference with a new subscription object.
        /// </summary>
        private Core.TypeSystem.StreamSubscription streamSub;


        /// <summary>
        /// Registers the stream under the ClientId group, and under the GroupName subgroup when one
        /// is set, typed by the latest version of the stream type named after TypeCollection. It
        /// then attaches the value-changed handler. Returns false if any repository step throws. A
        /// failed subscription is logged inside AddSubscriptionCallback and still returns true.
        /// </summary>
        public bool AddECStreams()
        {
            CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg("Adding Streams to Edge Client");
            CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg("    FullStreamName:  " + FullStreamName);
            try
            {
                // get the root
                var root = ECSingletons.ECWrapper.GetStreamRepo().GetRoot();

                // add the group stream if needed
                var classGroup = root.GetGroup(ClientId);
                // A blank GroupName puts the stream directly under the ClientId group, which
                // matches the shorter FullStreamName form.
                var group = classGroup;
                if (!String.IsNullOrWhiteSpace(GroupName))
                    group = classGroup.GetGroup(GroupName);

                //add the stream 
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg("    StreamName:     " + StreamName);
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg("    TypeCollection: " + TypeCollection.ToString());
                // The type is looked up by the enum member's name; for example,
                // TypeCollectionEnum.TData looks up "TData". If the lookup fails, the exception
                // reaches the catch below and the method returns false.
                var streamTypes = ECSingletons.ECWrapper.GetStreamTypeRepo().Get(TypeCollection.ToString());
                var dataStream = new Core.TypeSystem.Stream(streamTypes.GetLatest(), 10);
                group.AddStream(StreamName, dataStream);

                // Runs after AddStream because it resolves StreamObject by FullStreamName, which
                // needs the stream to be registered first.
                AddSubscriptionCallback();
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevErr(_ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Calls the MQTTService AddProxy method with two input streams: a ProxyParams sample built
        /// from this instance's settings, then the data stream itself. It expects StreamObject to
        /// resolve, as it does after AddECStreams. There is no catch, so a failed lookup or
        /// execution throws to the caller and ProxyStarted stays false; otherwise it always returns
        /// true.
        /// </summary>
        public bool CreateECProxy()
        {

            CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg("Creating Edge Client proxy");
            CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg("    FullStreamName:  " + FullStreamName);
            var root = ECSingletons.ECWrapper.GetStreamRepo().GetRoot();
            var managerGroup = root.GetGroup(ClientId);

            // The service, its method and the parameter type are looked up by name on every call;
            // none of them is cached.
            var service = ECSingletons.ECWrapper.GetServiceRepo().Get("MQTTService");
            var method = service.GetMethod("AddProxy");
            var proxyParamType = ECSingletons.ECWrapper.GetStreamTypeRepo().Get("MQTTService.ProxyParams").GetLatest();
            var argList = new List<Core.TypeSystem.Stream>();

            CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg("    StreamName:     " + StreamName);
            var proxyParamStream = new Core.TypeSystem.Stream(proxyParamType, 10);
            // The parameter sample names the stream by FullStreamName, the same dotted path that
            // StreamObject resolves.
            proxyParamStream.PushNew(sample =>
            {
                sample.Set(sample.EntryId("stream_name"), FullStreamName);
                // Numeric and boolean entries use the Set overload that takes an index (here 0u),
                // the same pattern the Write overloads use. String entries use the overload
                // without one.
                sample.Set(sample.EntryId("topic_qos"), 0u, Qos);
                sample.Set(sample.EntryId("retained"), 0u, Retained);
                sample.Set(sample.EntryId("is_write_only"), 0u, IsWriteOnly);
                sample.Set(sample.EntryId("rule"), "true()");
            });
            argList.Add(proxyParamStream);
            argList.Add(StreamObject);

            // Executes against the service's state stream group with an empty output list, and no
            // result is read back.
            method.Execute(service.GetStateStreamGroup(), argList, new List<Core.TypeSystem.Stream>());
            argList.Clear();

            ProxyStarted = true;
            return true;
        }

        /// <summary>
        /// Minimum spacing, in milliseconds, between "Sample not valid" log lines from
        /// LogValidSamplesNotRetreived. The default is 3000.
        /// </summary>
        public int LogMessageTimeout
        {
            get { return _LogMessageTimeout; }
            set { _LogMessageTimeout = value; }
        }
        private int _LogMessageTimeout = 3000;
        /// <summary>
        /// Measures time since the first invalid sample, and later since the last log line written.
        /// Nothing in this class ever stops it.
        /// </summary>
        volatile System.Diagnostics.Stopwatch _LogValidSamplesNotRetreivedSw = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// Throttles the invalid-sample message so repeated empty reads do not flood the log. The
        /// first call only starts the stopwatch, so the first message appears once the timeout has
        /// passed. With the default 3000: a call at 0 ms starts timing, one at 1000 ms does
        /// nothing, one at 3500 ms logs and restarts, and one 1500 ms after that does nothing.
        /// </summary>
        private void LogValidSamplesNotRetreived()
        {
            bool check_expired = false;
            // Strictly greater than, so a call at exactly LogMessageTimeout milliseconds does not
            // log yet.
            if (_LogValidSamplesNotRetreivedSw.ElapsedMilliseconds > LogMessageTimeout)
                check_expired = true;
            else
            {
                // Starts the stopwatch only once. Later calls within the window leave it running,
                // so elapsed time keeps counting from that first call.
                if (!_LogValidSamplesNotRetreivedSw.IsRunning)
                    _LogValidSamplesNotRetreivedSw.Start();
            }

            if (check_expired)
            {
                // Restarts before logging, so the next message needs a full new interval.
                _LogValidSamplesNotRetreivedSw.Restart();
                CS_Tools.Log.Zone(ECConfig.ZoneId).Debug("Stream: " + FullStreamName + Environment.NewLine + TypeCollection.ToString() + " Sample not valid");
            }

        }



        /// <summary>
        /// Value-changed handler for streams in the PULSE_DATA group. It ignores args and re-reads
        /// the latest sample through the Read overload for TypeCollection. It caches the result
        /// only on NO_ERROR, so a failed read keeps the previous cached value. Collections without
        /// a case here, such as GenericString, are ignored.
        /// </summary>
        private void streamPulseDataValueChanged(Core.TypeSystem.SubscriptionArgs args)
        {
            EdgeClientTypeCollection.HData humidityCollData;
            EdgeClientTypeCollection.LData lightCollData;
            EdgeClientTypeCollection.PData pressureCollData;
            EdgeClientTypeCollection.TData tempCollData;
            EdgeClientTypeCollection.GData accelCollData;
            EdgeClientTypeCollection.PulseEvent pulseEvent;
            EdgeClientTypeCollection.UData systemStatus;

            ErrorStatus res;
            switch (TypeCollection)
            {
                default:
                    break;
                case TypeCollectionEnum.HData:
                    humidityCollData = new EdgeClientTypeCollection.HData();
                    // Read always assigns its out value, even on failure, so the object created
                    // above is replaced either way. Only the status decides whether it is cached.
                    res = Read(out humidityCollData);
                    if (res == ErrorStatus.NO_ERROR)
                    {
                        humiditySensorCurrentValue = humidityCollData;
                    }
                    break;
                case TypeCollectionEnum.LData:
                    lightCollData = new EdgeClientTypeCollection.LData();
                    res = Read(out lightCollData);
                    if (res == ErrorStatus.NO_ERROR)
                    {
                        lightSensorCurrentValue = lightCollData;
                    }
                    break;
                case TypeCollectionEnum.PData:
                    pressureCollData = new EdgeClientTypeCollection.PData();
                    res = Read(out pressureCollData);
                    if (res == ErrorStatus.NO_ERROR)
                    {
                        pressureSensorCurrentValue = pressureCollData;
                    }
                    break;
                case TypeCollectionEnum.TData:
                    tempCollData = new EdgeClientTypeCollection.TData();
                    res = Read(out tempCollData);
                    if (res == ErrorStatus.NO_ERROR)
                    {
                        tempSensorCurrentValue = tempCollData;
                    }
                    break;
                case TypeCollectionEnum.GData:
                    accelCollData = new EdgeClientTypeCollection.GData();
                    res = Read(out accelCollData);
                    if (res == ErrorStatus.NO_ERROR)
                    {
                        accelSensorCurrentValue = accelCollData;
                    }
                    break;
                case TypeCollectionEnum.PulseEvent:
                    pulseEvent = new EdgeClientTypeCollection.PulseEvent();
                    res = Read(out pulseEvent);
                    if (res == ErrorStatus.NO_ERROR)
                    {
                        pulseEventCurrentValue = pulseEvent;
                    }
                    break;
                case TypeCollectionEnum.UData:
                    systemStatus = new EdgeClientTypeCollection.UData();
                    res = Read(out systemStatus);
                    if (res == ErrorStatus.NO_ERROR)
                    {
                        systemStatusCurrentValue = systemStatus;
                    }
                    break;
            
            }
        }
        /// <summary>
        /// Value-changed handler for streams in the PULSE_SETTINGS group. It works like the data
        /// handler: re-read through Read and cache on NO_ERROR.
        /// </summary>
        private void streamPulseSettingsValueChanged(Core.TypeSystem.SubscriptionArgs args)
        {
            EdgeClientTypeCollection.SystemSettings systemSettings;
            EdgeClientTypeCollection.AdvancedSettings advancedSettings;
            EdgeClientTypeCollection.TempSensorSettings tempSettings;
            EdgeClientTypeCollection.CommonThresholdSettings commonSettings;
            EdgeClientTypeCollection.AccelSensorSettings accelSettings;
            ErrorStatus res;
            switch (TypeCollection)
            {
                default:
                    break;
                case TypeCollectionEnum.SystemSettings:
                    systemSettings = new EdgeClientTypeCollection.SystemSettings();
                    res = Read(out systemSettings);
                    if (res == ErrorStatus.NO_ERROR)
                    {
                        systemSettingsCurrentValue = systemSettings;
                    }
                    break;
                case TypeCollectionEnum.AdvancedSettings:
                    advancedSettings = new EdgeClientTypeCollection.AdvancedSettings();
                    res = Read(out advancedSettings);
                    if (res == ErrorStatus.NO_ERROR)
                    {
                        advancedSettingsCurrentValue = advancedSettings;
                    }
                    break;
                case TypeCollectionEnum.TempSensorSettings:
                    tempSettings = new EdgeClientTypeCollection.TempSensorSettings();
                    res = Read(out tempSettings);
                    if (res == ErrorStatus.NO_ERROR)
                    {
                        temperatureSettingsCurrentValue = tempSettings;
                    }
                    break;
                // Three settings collections share one record type and one cache field, so a
                // humidity, pressure or light settings stream all update
                // commonSettingsCurrentValue.
                case TypeCollectionEnum.HumiditySensorSettings:
                case TypeCollectionEnum.PressureSensorSettings:
                case TypeCollectionEnum.LightSensorSettings:
                    commonSettings = new EdgeClientTypeCollection.CommonThresholdSettings();
                    res = Read(out commonSettings);
                    if (res == ErrorStatus.NO_ERROR)
                    {
                        commonSettingsCurrentValue = commonSettings;
                    }
                    break;
                case TypeCollectionEnum.AccelSensorSettings:
                    accelSettings = new EdgeClientTypeCollection.AccelSensorSettings();
                    res = Read(out accelSettings);
                    if (res == ErrorStatus.NO_ERROR)
                    {
                        accelSettingsCurrentValue = accelSettings;
                    }
                    break;
            }
        }
        /// <summary>
        /// Value-changed handler for streams in the PULSE_CONFIGURATION group. Only the
        /// SensorConfiguration collection is read and cached.
        /// </summary>
        private void streamPulseConfigurationValueChanged(Core.TypeSystem.SubscriptionArgs args)
        {
            ErrorStatus res;
            switch (TypeCollection)
            {
                default:
                    break;
                case TypeCollectionEnum.SensorConfiguration:
                    var sensorConfig = new EdgeClientTypeCollection.SensorConfiguration();
                    res = Read(out sensorConfig);
                    if (res == ErrorStatus.NO_ERROR)
                    {
                        sensorConfigurationCurrentValue = sensorConfig;
                    }
                    break;
            }
        }


        /// <summary>
        /// Value-changed handler for streams in the PCDMIS_DATA group. It caches GenericString and
        /// GenericInt32 values; GenericBool and GenericFloat streams are not cached.
        /// </summary>
        private void streamPCDMISDataValueChanged(Core.TypeSystem.SubscriptionArgs args)
        {
            EdgeClientTypeCollection.GenericString genericStringCollData;
            EdgeClientTypeCollection.GenericInt32 genericInt32CollData;
            ErrorStatus res;
            switch (TypeCollection)
            {
                default:
                    break;
                case TypeCollectionEnum.GenericString:
                    genericStringCollData = new EdgeClientTypeCollection.GenericString();
                    res = Read(out genericStringCollData);
                    if (res == ErrorStatus.NO_ERROR)
                    {
                        genericStringCurrentValue = genericStringCollData;
                    }
                    break;
                case TypeCollectionEnum.GenericInt32:
                    genericInt32CollData = new EdgeClientTypeCollection.GenericInt32();
                    res = Read(out genericInt32CollData);
                    if (res == ErrorStatus.NO_ERROR)
                    {
                        genericInt32CurrentValue = genericInt32CollData;
                    }
                    break;
            }
        }
        /// <summary>
        /// Picks the handler by an exact, case-sensitive match on GroupName. Any other group,
        /// including an empty one, gets no subscription, so every ReadCurrent overload for that
        /// instance keeps returning its error code. Each of the four branches subscribes only to
        /// ValueChanged changes.
        /// </summary>
        private void AddSubscriptionCallback()
        {
            switch (GroupName)
            {
                default:
                    break;
                case "PULSE_DATA":
                    streamSub = new Core.TypeSystem.StreamSubscription(Core.TypeSystem.SubscriptionRules.HasStreamChangeType(Core.TypeSystem.StreamChangeType.ValueChanged), new Action<Core.TypeSystem.SubscriptionArgs>(streamPulseDataValueChanged));
                    try
                    {
                        // If StreamObject is null or Subscribe throws, the failure is only logged
                        // and streamSub still holds the unsubscribed object.
                        StreamObject.Subscribe(streamSub);
                    }
                    catch (Exception _ex)
                    {
                        CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message);
                    }
                    break;
                case "PULSE_SETTINGS":
                    streamSub = new Core.TypeSystem.StreamSubscription(Core.TypeSystem.SubscriptionRules.HasStreamChangeType(Core.TypeSystem.StreamChangeType.ValueChanged), new Action<Core.TypeSystem.SubscriptionArgs>(streamPulseSettingsValueChanged));
                    try
                    {
                        StreamObject.Subscribe(streamSub);
                    }
                    catch (Exception _ex)
                    {
                        CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message);
                    }
                    break;
                case "PULSE_CONFIGURATION":
                    streamSub = new Core.TypeSystem.StreamSubscription(Core.TypeSystem.SubscriptionRules.HasStreamChangeType(Core.TypeSystem.StreamChangeType.ValueChanged), new Action<Core.TypeSystem.SubscriptionArgs>(streamPulseConfigurationValueChanged));
                    try
                    {
                        StreamObject.Subscribe(streamSub);
                    }
                    catch (Exception _ex)
                    {
                        CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message);
                    }
                    break;
                case "PCDMIS_DATA":
                    streamSub = new Core.TypeSystem.StreamSubscription(Core.TypeSystem.SubscriptionRules.HasStreamChangeType(Core.TypeSystem.StreamChangeType.ValueChanged), new Action<Core.TypeSystem.SubscriptionArgs>(streamPCDMISDataValueChanged));
                    try
                    {
                        StreamObject.Subscribe(streamSub);
                    }
                    catch (Exception _ex)
                    {
                        CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message);
                    }
                    break;
            }
        }
        /// <summary>
        /// Returns the value cached by streamPulseDataValueChanged without reading the stream.
        /// Before the first successful update it returns ERROR_NO_DATA with a new PulseEvent whose
        /// EventID is 0.
        /// </summary>
        public ErrorStatus ReadCurrent(out EdgeClientTypeCollection.PulseEvent data)
        {
            var returnVal = new EdgeClientTypeCollection.PulseEvent();
            returnVal.EventID = 0;
            if (pulseEventCurrentValue == null)
            {
                data = returnVal;
                return ErrorStatus.ERROR_NO_DATA;
            }

            returnVal = pulseEventCurrentValue;
            data = returnVal;
            return ErrorStatus.NO_ERROR;
        }

        /// <summary>
        /// Accepted only when TypeCollection is PulseEvent; any other value is logged and returns
        /// ERROR_INVALID_TYPE_COLLECTION without touching the stream. A push failure is logged as
        /// an error and returns ERROR_EC_EXCEPTION.
        /// </summary>
        public ErrorStatus Write(EdgeClientTypeCollection.PulseEvent data)
        {
            if (TypeCollection != TypeCollectionEnum.PulseEvent)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevErr(String.Format("{0}{1}", "Wrong Type: ", TypeCollection));
                return ErrorStatus.ERROR_INVALID_TYPE_COLLECTION;
            }

            // Printed before the push, so the debug log shows the record even when the push then
            // fails.
            data.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);

            // write the new data sample
            try
            {
                StreamObject.PushNew(sample =>
                {
                    // EventID goes through the indexed Set overload and the other fields are
                    // strings. Read mirrors this with GetInt32 and GetString on the same entry
                    // names.
                    sample.Set(sample.EntryId("EventID"), 0u, data.EventID);
                    sample.Set(sample.EntryId("Timestamp"), data.Timestamp); 
                    sample.Set(sample.EntryId("EventDescription"), data.EventDescription); 
                    sample.Set(sample.EntryId("Param0"), data.Param0);
                    sample.Set(sample.EntryId("Param1"), data.Param1);
                    sample.Set(sample.EntryId("Param2"), data.Param2);
                    sample.Set(sample.EntryId("Param3"), data.Param3);                   
                });
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).Error("Failed to push " + TypeCollection.ToString() + " because: " + _ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }

            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Copies the latest sample into a new PulseEvent. Unlike the writers it does not compare
        /// TypeCollection, and it does not check the timestamp either.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.PulseEvent data)
        {
            var returnVal = new EdgeClientTypeCollection.PulseEvent();
            try
            {
                StreamObject.GetLatest(sample =>
                {
                    // get values
                    returnVal.EventID = sample.GetInt32(sample.EntryId("EventID"), 0);
                    returnVal.Timestamp = sample.GetString(sample.EntryId("Timestamp"));
                    returnVal.EventDescription = sample.GetString(sample.EntryId("EventDescription"));
                    returnVal.Param0 = sample.GetString(sample.EntryId("Param0"));
                    returnVal.Param1 = sample.GetString(sample.EntryId("Param1"));
                    returnVal.Param2 = sample.GetString(sample.EntryId("Param2"));
                    returnVal.Param3 = sample.GetString(sample.EntryId("Param3"));
                });

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                // The finally block runs on both paths, so data is always assigned and printed.
                // After an exception it holds whatever fields were filled before the failure, with
                // the rest left at their defaults.
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId);
            }
        }
        /// <summary>
        /// Pushes ClientName and Vendor as string entries. Unlike most writers, it prints the
        /// record without FullStreamName.
        /// </summary>
        public ErrorStatus Write(EdgeClientTypeCollection.ClientInfo data)
        {
            if (TypeCollection != TypeCollectionEnum.ClientInfo)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevErr(String.Format("{0}{1}", "Wrong Type: ", TypeCollection));
                return ErrorStatus.ERROR_INVALID_TYPE_COLLECTION;
            }

            data.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId);

            // write the new data sample
            try
            {
                StreamObject.PushNew(sample =>
                {
                    sample.Set(sample.EntryId("ClientName"), data.ClientName);
                    sample.Set(sample.EntryId("Vendor"), data.Vendor);
                });
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).Error("Failed to push " + TypeCollection.ToString() + " because: " + _ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }

            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Looks the stream up by FullStreamName on each call instead of using StreamObject. Both
        /// fields start as "ERROR", so a failed lookup or read returns ERROR_EC_EXCEPTION with
        /// those values. An empty name or vendor is logged as an error, but the status is still
        /// NO_ERROR.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.ClientInfo data)
        {
            var returnVal = new EdgeClientTypeCollection.ClientInfo();
            returnVal.ClientName = "ERROR";
            returnVal.Vendor = "ERROR";

            try
            {

                // get the root
                var root = ECSingletons.ECWrapper.GetStreamRepo().GetRoot();

                var dataStream = ECSingletons.ECWrapper.GetStreamRepo().GetStream(FullStreamName);

                //[ Stream read sample ]
                string clientName = "", vendor = "";
                dataStream.GetLatest((sample) =>
                {
                    // get values
                    clientName = sample.GetString(sample.EntryId("ClientName"));
                    vendor = sample.GetString(sample.EntryId("Vendor"));
                });
                //[ Stream read sample ]
                returnVal.ClientName = clientName.EcToString();
                returnVal.Vendor = vendor.EcToString();

                if (returnVal.ClientName.EcStringIsNullOrWhiteSpace() || returnVal.Vendor.EcStringIsNullOrWhiteSpace())
                    CS_Tools.Log.Zone(ECConfig.ZoneId).Error("Read_ClientInfo Could not retrieive valid samples");

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId);
            }
        }
        /// <summary>
        /// Pushes Timestamp as a string and Value through the indexed overload. No value-changed
        /// handler has a GenericBool case and there is no ReadCurrent overload for it, so this type
        /// is only read back through explicit Read calls.
        /// </summary>
        public ErrorStatus Write(EdgeClientTypeCollection.GenericBool data)
        {
            if (TypeCollection != TypeCollectionEnum.GenericBool)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevErr(String.Format("{0}{1}", "Wrong Type: ", TypeCollection));
                return ErrorStatus.ERROR_INVALID_TYPE_COLLECTION;
            }

            data.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);

            // write the new data sample
            try
            {
                StreamObject.PushNew(sample =>
                {
                    sample.Set(sample.EntryId("Timestamp"), data.Timestamp);
                    sample.Set(sample.EntryId("Value"), 0u, data.Value);
                });
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).Error("Failed to push " + TypeCollection.ToString() + " because: " + _ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Returns NO_ERROR even when the sample's Timestamp is blank. That case only triggers the
        /// throttled LogValidSamplesNotRetreived, so the status code alone does not show whether a
        /// sample is empty.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.GenericBool data)
        {
            var returnVal = new EdgeClientTypeCollection.GenericBool();
            try
            {
                StreamObject.GetLatest(sample =>
                {
                    // get values
                    returnVal.Timestamp = sample.GetString(sample.EntryId("Timestamp"));
                    returnVal.Value = sample.GetBool(sample.EntryId("Value"), 0);
                });

                if (returnVal.Timestamp.EcStringIsNullOrWhiteSpace())
                    LogValidSamplesNotRetreived();

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);
            }
        }
        /// <summary>
        /// Same flow as the other writers, but it also stores the exception message in
        /// LastECExceptionErrorMsg, so callers can look up why a push failed.
        /// </summary>
        public ErrorStatus Write(EdgeClientTypeCollection.GenericString data)
        {
            if (TypeCollection != TypeCollectionEnum.GenericString)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevErr(String.Format("{0}{1}", "Wrong Type: ", TypeCollection));
                return ErrorStatus.ERROR_INVALID_TYPE_COLLECTION;
            }

            data.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);

            // write the new data sample
            try
            {
                StreamObject.PushNew(sample =>
                {
                    sample.Set(sample.EntryId("Timestamp"), data.Timestamp);
                    sample.Set(sample.EntryId("Value"), data.Value);
                });
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).Error("Failed to push " + TypeCollection.ToString() + " because: " + _ex.Message);
                LastECExceptionErrorMsg = _ex.Message;
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }

            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// On an exception it records the message followed by StreamName in
        /// LastECExceptionErrorMsg. A blank Timestamp still returns NO_ERROR after the throttled
        /// log call.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.GenericString data)
        {
            var returnVal = new EdgeClientTypeCollection.GenericString();
            try
            {
                StreamObject.GetLatest(sample =>
                {
                    // get values
                    returnVal.Timestamp = sample.GetString(sample.EntryId("Timestamp"));
                    returnVal.Value = sample.GetString(sample.EntryId("Value"));
                });
                if (returnVal.Timestamp.EcStringIsNullOrWhiteSpace())
                    LogValidSamplesNotRetreived();

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                LastECExceptionErrorMsg = _ex.Message + " " + StreamName;
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);
            }
        }
        /// <summary>
        /// Serves the value cached by streamPCDMISDataValueChanged, which is only subscribed when
        /// GroupName is PCDMIS_DATA. Any other group always gets ERROR_NO_DATA and a new
        /// GenericString.
        /// </summary>
        public ErrorStatus ReadCurrent(out EdgeClientTypeCollection.GenericString data)
        {
            var returnVal = new EdgeClientTypeCollection.GenericString();

            if (genericStringCurrentValue == null)
            {
                data = returnVal;
                return ErrorStatus.ERROR_NO_DATA;
            }

            returnVal = genericStringCurrentValue;
            data = returnVal;
            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Accepted only when TypeCollection is GenericInt32. Value goes through the indexed Set
        /// overload and Timestamp as a string.
        /// </summary>
        public ErrorStatus Write(EdgeClientTypeCollection.GenericInt32 data)
        {
            if (TypeCollection != TypeCollectionEnum.GenericInt32)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevErr(String.Format("{0}{1}", "Wrong Type: ", TypeCollection));
                return ErrorStatus.ERROR_INVALID_TYPE_COLLECTION;
            }

            data.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);

            // write the new data sample
            try
            {
                StreamObject.PushNew(sample =>
                {
                    sample.Set(sample.EntryId("Timestamp"), data.Timestamp);
                    sample.Set(sample.EntryId("Value"), 0u, data.Value);
                });
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).Error("Failed to push " + TypeCollection.ToString() + " because: " + _ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Reads Value with GetInt32 at index 0. A blank Timestamp triggers the throttled log but
        /// still returns NO_ERROR.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.GenericInt32 data)
        {
            var returnVal = new EdgeClientTypeCollection.GenericInt32();
            try
            {
                StreamObject.GetLatest(sample =>
                {
                    // get values
                    returnVal.Timestamp = sample.GetString(sample.EntryId("Timestamp"));
                    returnVal.Value = sample.GetInt32(sample.EntryId("Value"), 0);
                });
                if (returnVal.Timestamp.EcStringIsNullOrWhiteSpace())
                    LogValidSamplesNotRetreived();

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);
            }
        }
        /// <summary>
        /// Serves the value cached by streamPCDMISDataValueChanged. Returns ERROR_NO_DATA and a new
        /// GenericInt32 until the first successful update.
        /// </summary>
        public ErrorStatus ReadCurrent(out EdgeClientTypeCollection.GenericInt32 data)
        {
            var returnVal = new EdgeClientTypeCollection.GenericInt32();

            if (genericInt32CurrentValue == null)
            {
                data = returnVal;
                return ErrorStatus.ERROR_NO_DATA;
            }

            returnVal = genericInt32CurrentValue;
            data = returnVal;
            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Accepted only when TypeCollection is GenericFloat. No handler caches this type, so the
        /// written value can only be read back through Read.
        /// </summary>
        public ErrorStatus Write(EdgeClientTypeCollection.GenericFloat data)
        {
            if (TypeCollection != TypeCollectionEnum.GenericFloat)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevErr(String.Format("{0}{1}", "Wrong Type: ", TypeCollection));
                return ErrorStatus.ERROR_INVALID_TYPE_COLLECTION;
            }

            data.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);

            // write the new data sample
            try
            {
                StreamObject.PushNew(sample =>
                {
                    sample.Set(sample.EntryId("Timestamp"), data.Timestamp);
                    sample.Set(sample.EntryId("Value"), 0u, data.Value);
                });
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).Error("Failed to push " + TypeCollection.ToString() + " because: " + _ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Reads Value with GetFloat at index 0. A blank Timestamp triggers the throttled log but
        /// still returns NO_ERROR.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.GenericFloat data)
        {
            var returnVal = new EdgeClientTypeCollection.GenericFloat();
            try
            {
                StreamObject.GetLatest(sample =>
                {
                    // get values
                    returnVal.Timestamp = sample.GetString(sample.EntryId("Timestamp"));
                    returnVal.Value = sample.GetFloat(sample.EntryId("Value"), 0);
                });
                if (returnVal.Timestamp.EcStringIsNullOrWhiteSpace())
                    LogValidSamplesNotRetreived();

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);
            }
        }
        /// <summary>
        /// Returns ERROR_SENSOR_DISCONNECTED rather than ERROR_NO_DATA while no temperature value
        /// is cached. The HData, LData, PData, GData and TempSensorSettings overloads behave the
        /// same way.
        /// </summary>
        public ErrorStatus ReadCurrent(out EdgeClientTypeCollection.TData data)
        {
            var returnVal = new EdgeClientTypeCollection.TData();

            if (tempSensorCurrentValue == null)
            {
                data = returnVal;
                return ErrorStatus.ERROR_SENSOR_DISCONNECTED;
            }

            returnVal = tempSensorCurrentValue;
            data = returnVal;
            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Accepted only when TypeCollection is TData. The numeric reading and the status go
        /// through the indexed overload and Timestamp as a string, with the same entry names Read
        /// uses.
        /// </summary>
        public ErrorStatus Write(EdgeClientTypeCollection.TData data)
        {
            if (TypeCollection != TypeCollectionEnum.TData)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevErr(String.Format("{0}{1}", "Wrong Type: ", TypeCollection));
                return ErrorStatus.ERROR_INVALID_TYPE_COLLECTION;
            }

            data.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);

            // write the new data sample
            try
            {
                StreamObject.PushNew(sample =>
                {
                    sample.Set(sample.EntryId("temp_value_celsius"), 0u, data.temp_value_celsius);
                    sample.Set(sample.EntryId("status"), 0u, data.status);
                    sample.Set(sample.EntryId("Timestamp"), data.Timestamp);
                });
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).Error("Failed to push " + TypeCollection.ToString() + " because: " + _ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// The only sensor-data reader that checks for a blank Timestamp; the HData, LData, PData,
        /// GData and UData readers return NO_ERROR without that check. Exception logs append
        /// StreamName to tell streams apart.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.TData data)
        {
            var returnVal = new EdgeClientTypeCollection.TData();
            try
            {
                StreamObject.GetLatest(s =>
                {
                    returnVal.temp_value_celsius = s.GetFloat(s.EntryId("temp_value_celsius"), 0);
                    returnVal.Timestamp = s.GetString(s.EntryId("Timestamp"));
                    returnVal.status = s.GetInt32(s.EntryId("status"), 0);
                });
                if (returnVal.Timestamp.EcStringIsNullOrWhiteSpace())
                    LogValidSamplesNotRetreived();

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message + " " + StreamName);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);
            }
        }

        /// <summary>
        /// Before the first cached update, returns ERROR_SENSOR_DISCONNECTED with
        /// humidity_value_percentage set to 0.0.
        /// </summary>
        public ErrorStatus ReadCurrent(out EdgeClientTypeCollection.HData data)
        {
            var returnVal = new EdgeClientTypeCollection.HData();
            returnVal.humidity_value_percentage = 0.0;

            if (humiditySensorCurrentValue == null)
            {
                data = returnVal;
                return ErrorStatus.ERROR_SENSOR_DISCONNECTED;
            }

            returnVal = humiditySensorCurrentValue;
            data = returnVal;
            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Copies the humidity reading, Timestamp and status from the latest sample. No Write
        /// overload for HData exists in this class.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.HData data)
        {
            var returnVal = new EdgeClientTypeCollection.HData();
            try
            {
                StreamObject.GetLatest(s =>
                {
                    returnVal.humidity_value_percentage = s.GetFloat(s.EntryId("humidity_value_percentage"), 0);
                    returnVal.Timestamp = s.GetString(s.EntryId("Timestamp"));
                    returnVal.status = s.GetInt32(s.EntryId("status"), 0);
                });

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message + " " + StreamName);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);
            }
        }

        /// <summary>
        /// Before the first cached update, returns ERROR_SENSOR_DISCONNECTED and a new LData.
        /// </summary>
        public ErrorStatus ReadCurrent(out EdgeClientTypeCollection.LData data)
        {
            var returnVal = new EdgeClientTypeCollection.LData();

            if (lightSensorCurrentValue == null)
            {
                data = returnVal;
                return ErrorStatus.ERROR_SENSOR_DISCONNECTED;
            }

            returnVal = lightSensorCurrentValue;
            data = returnVal;
            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Copies luminance_value_lumens, Timestamp and status. There is no LData writer in this
        /// class and no timestamp check.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.LData data)
        {
            var returnVal = new EdgeClientTypeCollection.LData();
            try
            {
                StreamObject.GetLatest(s =>
                {
                    returnVal.luminance_value_lumens = s.GetFloat(s.EntryId("luminance_value_lumens"), 0);
                    returnVal.Timestamp = s.GetString(s.EntryId("Timestamp"));
                    returnVal.status = s.GetInt32(s.EntryId("status"), 0);
                });

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message + " " + StreamName);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);
            }
        }

        /// <summary>
        /// Before the first cached update, returns ERROR_SENSOR_DISCONNECTED with
        /// pressure_value_psi set to 0.0. Because the backing property is public, outside
        /// assignments to it are returned here too.
        /// </summary>
        public ErrorStatus ReadCurrent(out EdgeClientTypeCollection.PData data)
        {
            var returnVal = new EdgeClientTypeCollection.PData();
            returnVal.pressure_value_psi = 0.0;
            if (pressureSensorCurrentValue == null)
            {
                data = returnVal;
                return ErrorStatus.ERROR_SENSOR_DISCONNECTED;
            }

            returnVal = pressureSensorCurrentValue;
            data = returnVal;
            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Copies pressure_value_psi, Timestamp and status. There is no PData writer in this class
        /// and no timestamp check.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.PData data)
        {
            var returnVal = new EdgeClientTypeCollection.PData();
            try
            {
                StreamObject.GetLatest(s =>
                {
                    returnVal.pressure_value_psi = s.GetFloat(s.EntryId("pressure_value_psi"), 0);
                    returnVal.Timestamp = s.GetString(s.EntryId("Timestamp"));
                    returnVal.status = s.GetInt32(s.EntryId("status"), 0);
                });

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message + " " + StreamName);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);
            }
        }

        /// <summary>
        /// Before the first cached update, returns ERROR_SENSOR_DISCONNECTED with vector_value set
        /// to 0.
        /// </summary>
        public ErrorStatus ReadCurrent(out EdgeClientTypeCollection.GData data)
        {
            var returnVal = new EdgeClientTypeCollection.GData();
            returnVal.vector_value = 0.0f;

            if (accelSensorCurrentValue == null)
            {
                data = returnVal;
                return ErrorStatus.ERROR_SENSOR_DISCONNECTED;
            }

            returnVal = accelSensorCurrentValue;
            data = returnVal;
            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Copies vector_value, the three axis values, Timestamp and status. Each float comes from
        /// index 0 of its entry.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.GData data)
        {
            var returnVal = new EdgeClientTypeCollection.GData();
            try
            {
                StreamObject.GetLatest(s =>
                {
                    returnVal.vector_value = s.GetFloat(s.EntryId("vector_value"), 0);
                    returnVal.x_axis_value = s.GetFloat(s.EntryId("x_axis_value"), 0);
                    returnVal.y_axis_value = s.GetFloat(s.EntryId("y_axis_value"), 0);
                    returnVal.z_axis_value = s.GetFloat(s.EntryId("z_axis_value"), 0);
                    returnVal.Timestamp = s.GetString(s.EntryId("Timestamp"));
                    returnVal.status = s.GetInt32(s.EntryId("status"), 0);
                });

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message + " " + StreamName);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);
            }
        }

        /// <summary>
        /// Returns ERROR_NO_DATA, not the sensor-disconnected code, with system_status_value set to
        /// 0 until the first cached update.
        /// </summary>
        public ErrorStatus ReadCurrent(out EdgeClientTypeCollection.UData data)
        {
            var returnVal = new EdgeClientTypeCollection.UData();
            returnVal.system_status_value = 0;
            if (systemStatusCurrentValue == null)
            {
                data = returnVal;
                return ErrorStatus.ERROR_NO_DATA;
            }

            returnVal = systemStatusCurrentValue;
            data = returnVal;
            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Copies system_status_value, Timestamp and status_message. It returns NO_ERROR without
        /// checking the timestamp.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.UData data)
        {
            var returnVal = new EdgeClientTypeCollection.UData();
            try
            {
                StreamObject.GetLatest(s =>
                {
                    returnVal.system_status_value = s.GetInt32(s.EntryId("system_status_value"), 0);
                    returnVal.Timestamp = s.GetString(s.EntryId("Timestamp"));
                    returnVal.status_message = s.GetString(s.EntryId("status_message"));
                });

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message + " " + StreamName );
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);
            }
        }


        /// <summary>
        /// Returns ERROR_SENSOR_DISCONNECTED until streamPulseSettingsValueChanged caches a value,
        /// although this is a settings record.
        /// </summary>
        public ErrorStatus ReadCurrent(out EdgeClientTypeCollection.TempSensorSettings data)
        {
            var returnVal = new EdgeClientTypeCollection.TempSensorSettings();
            if (temperatureSettingsCurrentValue == null)
            {
                data = returnVal;
                return ErrorStatus.ERROR_SENSOR_DISCONNECTED;
            }

            returnVal = temperatureSettingsCurrentValue;
            data = returnVal;
            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Stream entry names differ from the field names. For example, "high_critical" fills
        /// hi_critical, "1_hour_swing" fills one_hr_swing and "update_rate_seconds" fills
        /// update_rate. The writer below uses the same entry names, so a write followed by a read
        /// restores each field.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.TempSensorSettings data)
        {
            var returnVal = new EdgeClientTypeCollection.TempSensorSettings();
            try
            {
                StreamObject.GetLatest(sample =>
                {
                    returnVal.hi_critical = sample.GetFloat(sample.EntryId("high_critical"), 0);
                    returnVal.low_critical = sample.GetFloat(sample.EntryId("low_critical"), 0);
                    returnVal.hi_warning = sample.GetFloat(sample.EntryId("high_warning"), 0);
                    returnVal.low_warning = sample.GetFloat(sample.EntryId("low_warning"), 0);
                    returnVal.one_hr_swing = sample.GetFloat(sample.EntryId("1_hour_swing"), 0);
                    returnVal.twenty_four_hr_swing = sample.GetFloat(sample.EntryId("24_hour_swing"), 0);
                    returnVal.update_rate = sample.GetInt32(sample.EntryId("update_rate_seconds"), 0);
                });

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message + " " + StreamName);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);
            }
        }
        /// <summary>
        /// Accepted only when TypeCollection is TempSensorSettings. All seven entries, including
        /// the integer update_rate, go through the indexed Set overload.
        /// </summary>
        public ErrorStatus Write(EdgeClientTypeCollection.TempSensorSettings data)
        {
            if (TypeCollection != TypeCollectionEnum.TempSensorSettings)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevErr(String.Format("{0}{1}", "Wrong Type: ", TypeCollection));
                return ErrorStatus.ERROR_INVALID_TYPE_COLLECTION;
            }

            data.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);

            // write the new data sample
            try
            {
                StreamObject.PushNew(sample =>
                {
                    sample.Set(sample.EntryId("high_critical"), 0u, data.hi_critical);
                    sample.Set(sample.EntryId("low_critical"), 0u, data.low_critical);
                    sample.Set(sample.EntryId("high_warning"), 0u, data.hi_warning);
                    sample.Set(sample.EntryId("low_warning"), 0u, data.low_warning);
                    sample.Set(sample.EntryId("1_hour_swing"), 0u, data.one_hr_swing);
                    sample.Set(sample.EntryId("24_hour_swing"), 0u, data.twenty_four_hr_swing);
                    sample.Set(sample.EntryId("update_rate_seconds"), 0u, data.update_rate);
                });
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).Error("Failed to push " + TypeCollection.ToString() + " because: " + _ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            return ErrorStatus.NO_ERROR;
        }

        /// <summary>
        /// Returns ERROR_NO_DATA until one of the three shared settings collections has been
        /// cached.
        /// </summary>
        public ErrorStatus ReadCurrent(out EdgeClientTypeCollection.CommonThresholdSettings data)
        {
            var returnVal = new EdgeClientTypeCollection.CommonThresholdSettings();

            if (commonSettingsCurrentValue == null)
            {
                data = returnVal;
                return ErrorStatus.ERROR_NO_DATA;
            }

            returnVal = commonSettingsCurrentValue;
            data = returnVal;
            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Same mapping as the temperature settings reader, minus the two swing entries.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.CommonThresholdSettings data)
        {
            var returnVal = new EdgeClientTypeCollection.CommonThresholdSettings();
            try
            {
                StreamObject.GetLatest(sample =>
                {
                    returnVal.hi_critical = sample.GetFloat(sample.EntryId("high_critical"), 0);
                    returnVal.low_critical = sample.GetFloat(sample.EntryId("low_critical"), 0);
                    returnVal.hi_warning = sample.GetFloat(sample.EntryId("high_warning"), 0);
                    returnVal.low_warning = sample.GetFloat(sample.EntryId("low_warning"), 0);
                    returnVal.update_rate = sample.GetInt32(sample.EntryId("update_rate_seconds"), 0);
                });

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message + " " + StreamName);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);
            }
        }
        /// <summary>
        /// Unlike the other writers, it does not compare TypeCollection and pushes to whatever
        /// stream this instance resolves. A failed push still returns ERROR_EC_EXCEPTION.
        /// </summary>
        public ErrorStatus Write(EdgeClientTypeCollection.CommonThresholdSettings data)
        {
            data.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);

            // write the new data sample
            try
            {
                StreamObject.PushNew(sample =>
                {
                    sample.Set(sample.EntryId("high_critical"), 0u, data.hi_critical);
                    sample.Set(sample.EntryId("low_critical"), 0u, data.low_critical);
                    sample.Set(sample.EntryId("high_warning"), 0u, data.hi_warning);
                    sample.Set(sample.EntryId("low_warning"), 0u, data.low_warning);
                    sample.Set(sample.EntryId("update_rate_seconds"), 0u, data.update_rate);
                });
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).Error("Failed to push " + TypeCollection.ToString() + " because: " + _ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            return ErrorStatus.NO_ERROR;
        }

        /// <summary>
        /// Returns ERROR_NO_DATA until an AccelSensorSettings value has been cached.
        /// </summary>
        public ErrorStatus ReadCurrent(out EdgeClientTypeCollection.AccelSensorSettings data)
        {
            var returnVal = new EdgeClientTypeCollection.AccelSensorSettings();
            if (accelSettingsCurrentValue == null)
            {
                data = returnVal;
                return ErrorStatus.ERROR_NO_DATA;
            }

            returnVal = accelSettingsCurrentValue;
            data = returnVal;
            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Copies the critical and warning thresholds as floats and update_rate_seconds as an
        /// integer.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.AccelSensorSettings data)
        {
            var returnVal = new EdgeClientTypeCollection.AccelSensorSettings();
            try
            {
                StreamObject.GetLatest(sample =>
                {
                    returnVal.critical = sample.GetFloat(sample.EntryId("critical"), 0);
                    returnVal.warning = sample.GetFloat(sample.EntryId("warning"), 0);
                    returnVal.update_rate = sample.GetInt32(sample.EntryId("update_rate_seconds"), 0);
                });

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message + " " + StreamName);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);
            }
        }
        /// <summary>
        /// Accepted only when TypeCollection is AccelSensorSettings. It uses the same three entry
        /// names the reader uses.
        /// </summary>
        public ErrorStatus Write(EdgeClientTypeCollection.AccelSensorSettings data)
        {
            if (TypeCollection != TypeCollectionEnum.AccelSensorSettings)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevErr(String.Format("{0}{1}", "Wrong Type: ", TypeCollection));
                return ErrorStatus.ERROR_INVALID_TYPE_COLLECTION;
            }

            data.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);

            // write the new data sample
            try
            {
                StreamObject.PushNew(sample =>
                {
                    sample.Set(sample.EntryId("critical"), 0u, data.critical);
                    sample.Set(sample.EntryId("warning"), 0u, data.warning);
                    sample.Set(sample.EntryId("update_rate_seconds"), 0u, data.update_rate);
                });
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).Error("Failed to push " + TypeCollection.ToString() + " because: " + _ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            return ErrorStatus.NO_ERROR;
        }

        /// <summary>
        /// Returns ERROR_NO_DATA until a SystemSettings value has been cached.
        /// </summary>
        public ErrorStatus ReadCurrent(out EdgeClientTypeCollection.SystemSettings data)
        {
            var returnVal = new EdgeClientTypeCollection.SystemSettings();

            if (systemSettingsCurrentValue == null)
            {
                data = returnVal;
                return ErrorStatus.ERROR_NO_DATA;
            }

            returnVal = systemSettingsCurrentValue;
            data = returnVal;
            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Copies thirteen entries: integers through GetInt32, strings through GetString and the
        /// installed-sensor flags through GetBool, each entry named exactly like its field.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.SystemSettings data)
        {
            var returnVal = new EdgeClientTypeCollection.SystemSettings();
            try
            {
                StreamObject.GetLatest(sample =>
                {
                    returnVal.clear_timeout_accel_1_seconds = sample.GetInt32(sample.EntryId("clear_timeout_accel_1_seconds"), 0);
                    returnVal.database_mgmt_compress_days = sample.GetInt32(sample.EntryId("database_mgmt_compress_days"), 0);
                    returnVal.database_mgmt_delete_days = sample.GetInt32(sample.EntryId("database_mgmt_delete_days"), 0);
                    returnVal.machine_location = sample.GetString(sample.EntryId("machine_location"));
                    returnVal.machine_serial = sample.GetString(sample.EntryId("machine_serial"));
                    returnVal.machine_type = sample.GetString(sample.EntryId("machine_type"));
                    returnVal.range_finder_range_cm = sample.GetInt32(sample.EntryId("range_finder_range_cm"), 0);
                    returnVal.range_finder_timeout_seconds = sample.GetInt32(sample.EntryId("range_finder_timeout_seconds"), 0);
                    returnVal.serial_port_number = sample.GetInt32(sample.EntryId("serial_port_number"), 0);
                    returnVal.air_pressure_sensor_installed = sample.GetBool(sample.EntryId("air_pressure_sensor_installed"), 0);
                    returnVal.crash_sensor_installed = sample.GetBool(sample.EntryId("crash_sensor_installed"), 0);
                    returnVal.luminance_sensor_installed = sample.GetBool(sample.EntryId("luminance_sensor_installed"), 0);
                    returnVal.proximity_sensor_installed = sample.GetBool(sample.EntryId("proximity_sensor_installed"), 0);
                });

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message + " " + StreamName);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);
            }
        }
        /// <summary>
        /// Accepted only when TypeCollection is SystemSettings. String entries use the plain Set
        /// overload; integers and booleans use the indexed one.
        /// </summary>
        public ErrorStatus Write(EdgeClientTypeCollection.SystemSettings data)
        {
            if (TypeCollection != TypeCollectionEnum.SystemSettings)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevErr(String.Format("{0}{1}", "Wrong Type: ", TypeCollection));
                return ErrorStatus.ERROR_INVALID_TYPE_COLLECTION;
            }

            data.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);

            // write the new data sample
            try
            {
                StreamObject.PushNew(sample =>
                {
                    sample.Set(sample.EntryId("clear_timeout_accel_1_seconds"), 0u, data.clear_timeout_accel_1_seconds);
                    sample.Set(sample.EntryId("database_mgmt_compress_days"), 0u, data.database_mgmt_compress_days);
                    sample.Set(sample.EntryId("database_mgmt_delete_days"), 0u, data.database_mgmt_delete_days);
                    sample.Set(sample.EntryId("machine_location"), data.machine_location);
                    sample.Set(sample.EntryId("machine_serial"), data.machine_serial);
                    sample.Set(sample.EntryId("machine_type"), data.machine_type);
                    sample.Set(sample.EntryId("range_finder_range_cm"), 0u, data.range_finder_range_cm);
                    sample.Set(sample.EntryId("range_finder_timeout_seconds"), 0u, data.range_finder_timeout_seconds);
                    sample.Set(sample.EntryId("serial_port_number"), 0u, data.serial_port_number);
                    sample.Set(sample.EntryId("air_pressure_sensor_installed"), 0u, data.air_pressure_sensor_installed);
                    sample.Set(sample.EntryId("crash_sensor_installed"), 0u, data.crash_sensor_installed);
                    sample.Set(sample.EntryId("luminance_sensor_installed"), 0u, data.luminance_sensor_installed);
                    sample.Set(sample.EntryId("proximity_sensor_installed"), 0u, data.proximity_sensor_installed);
                });
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).Error("Failed to push " + TypeCollection.ToString() + " because: " + _ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            return ErrorStatus.NO_ERROR;
        }

        /// <summary>
        /// Returns ERROR_NO_DATA until an AdvancedSettings value has been cached.
        /// </summary>
        public ErrorStatus ReadCurrent(out EdgeClientTypeCollection.AdvancedSettings data)
        {
            var returnVal = new EdgeClientTypeCollection.AdvancedSettings();

            if (advancedSettingsCurrentValue == null)
            {
                data = returnVal;
                return ErrorStatus.ERROR_NO_DATA;
            }

            returnVal = advancedSettingsCurrentValue;
            data = returnVal;
            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Copies fourteen entries by name into the matching fields. The order differs from the
        /// writer, but each entry is found through EntryId, so the order does not affect the
        /// mapping.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.AdvancedSettings data)
        {
            var returnVal = new EdgeClientTypeCollection.AdvancedSettings();
            try
            {
                StreamObject.GetLatest(sample =>
                {
                    returnVal.enable_miniview_popup = sample.GetBool(sample.EntryId("enable_miniview_popup"), 0);
                    returnVal.enable_pcdmis_automation = sample.GetBool(sample.EntryId("enable_pcdmis_automation"), 0);
                    returnVal.firmware_version = sample.GetString(sample.EntryId("firmware_version"));
                    returnVal.notification_email_address = sample.GetString(sample.EntryId("notification_email_address"));
                    returnVal.notification_email_password = sample.GetString(sample.EntryId("notification_email_password"));
                    returnVal.notification_smtp_server = sample.GetString(sample.EntryId("notification_smtp_server"));
                    returnVal.notification_smtp_server_port = sample.GetInt32(sample.EntryId("notification_smtp_server_port"), 0);
                    returnVal.log_file_directory = sample.GetString(sample.EntryId("log_file_directory"));
                    returnVal.application_log_zones = sample.GetString(sample.EntryId("application_log_zones"));
                    returnVal.enable_debug_logging = sample.GetBool(sample.EntryId("enable_debug_logging"), 0);
                    returnVal.enable_splash_screen = sample.GetBool(sample.EntryId("enable_splash_screen"), 0);
                    returnVal.language = sample.GetString(sample.EntryId("language"));
                    returnVal.password = sample.GetString(sample.EntryId("password"));
                    returnVal.notifications_enabled = sample.GetBool(sample.EntryId("notifications_enabled"), 0);
                });

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message + " " + StreamName);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);
            }
        }
        /// <summary>
        /// Accepted only when TypeCollection is AdvancedSettings. It writes the same fourteen entry
        /// names the reader uses.
        /// </summary>
        public ErrorStatus Write(EdgeClientTypeCollection.AdvancedSettings data)
        {
            if (TypeCollection != TypeCollectionEnum.AdvancedSettings)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevErr(String.Format("{0}{1}", "Wrong Type: ", TypeCollection));
                return ErrorStatus.ERROR_INVALID_TYPE_COLLECTION;
            }

            data.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);

            // write the new data sample
            try
            {
                StreamObject.PushNew(sample =>
                {
                    sample.Set(sample.EntryId("enable_miniview_popup"), 0u, data.enable_miniview_popup);
                    sample.Set(sample.EntryId("enable_pcdmis_automation"), 0u, data.enable_pcdmis_automation);
                    sample.Set(sample.EntryId("enable_splash_screen"), 0u, data.enable_splash_screen);
                    sample.Set(sample.EntryId("firmware_version"), data.firmware_version);
                    sample.Set(sample.EntryId("notification_email_address"), data.notification_email_address);
                    sample.Set(sample.EntryId("notification_email_password"), data.notification_email_password);
                    sample.Set(sample.EntryId("notification_smtp_server"), data.notification_smtp_server);
                    sample.Set(sample.EntryId("notification_smtp_server_port"), 0u, data.notification_smtp_server_port);
                    sample.Set(sample.EntryId("log_file_directory"), data.log_file_directory);
                    sample.Set(sample.EntryId("application_log_zones"), data.application_log_zones);
                    sample.Set(sample.EntryId("enable_debug_logging"), 0u, data.enable_debug_logging);
                    sample.Set(sample.EntryId("language"), data.language);
                    sample.Set(sample.EntryId("password"), data.password);
                    sample.Set(sample.EntryId("notifications_enabled"), 0u, data.notifications_enabled);
                });
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).Error("Failed to push " + TypeCollection.ToString() + " because: " + _ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            return ErrorStatus.NO_ERROR;
        }



        /// <summary>
        /// Copies the single reboot_hub_flag. No handler caches RebootHub and no ReadCurrent exists
        /// for it, so each call reads the stream.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.RebootHub data)
        {
            var returnVal = new EdgeClientTypeCollection.RebootHub();
            try
            {
                StreamObject.GetLatest(sample =>
                {
                    returnVal.reboot_hub_flag = sample.GetBool(sample.EntryId("reboot_hub_flag"), 0);
                });

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message + " " + StreamName);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);
            }
        }
        /// <summary>
        /// Accepted only when TypeCollection is RebootHub, and pushes one flag through the indexed
        /// overload.
        /// </summary>
        public ErrorStatus Write(EdgeClientTypeCollection.RebootHub data)
        {
            if (TypeCollection != TypeCollectionEnum.RebootHub)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevErr(String.Format("{0}{1}", "Wrong Type: ", TypeCollection));
                return ErrorStatus.ERROR_INVALID_TYPE_COLLECTION;
            }

            data.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);

            // write the new data sample
            try
            {
                StreamObject.PushNew(sample =>
                {
                    sample.Set(sample.EntryId("reboot_hub_flag"), 0u, data.reboot_hub_flag);
                });
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).Error("Failed to push " + TypeCollection.ToString() + " because: " + _ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            return ErrorStatus.NO_ERROR;
        }



        /// <summary>
        /// Copies the single zero_sensors_flag. Like RebootHub, it is never cached and always read
        /// from the stream.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.ZeroSensors data)
        {
            var returnVal = new EdgeClientTypeCollection.ZeroSensors();
            try
            {
                StreamObject.GetLatest(sample =>
               {
                   returnVal.zero_sensors_flag = sample.GetBool(sample.EntryId("zero_sensors_flag"), 0);
               });

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message + " " + StreamName);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);
            }
        }
        /// <summary>
        /// Accepted only when TypeCollection is ZeroSensors, and pushes one flag through the
        /// indexed overload.
        /// </summary>
        public ErrorStatus Write(EdgeClientTypeCollection.ZeroSensors data)
        {
            if (TypeCollection != TypeCollectionEnum.ZeroSensors)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevErr(String.Format("{0}{1}", "Wrong Type: ", TypeCollection));
                return ErrorStatus.ERROR_INVALID_TYPE_COLLECTION;
            }

            data.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);

            // write the new data sample
            try
            {
                StreamObject.PushNew(sample =>
                {
                    sample.Set(sample.EntryId("zero_sensors_flag"), 0u, data.zero_sensors_flag);
                });
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).Error("Failed to push " + TypeCollection.ToString() + " because: " + _ex.Message);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            return ErrorStatus.NO_ERROR;
        }

        /// <summary>
        /// Returns ERROR_NO_DATA until streamPulseConfigurationValueChanged caches a value.
        /// </summary>
        public ErrorStatus ReadCurrent(out EdgeClientTypeCollection.SensorConfiguration data)
        {
            var returnVal = new EdgeClientTypeCollection.SensorConfiguration();

            if (sensorConfigurationCurrentValue == null)
            {
                data = returnVal;
                return ErrorStatus.ERROR_NO_DATA;
            }

            returnVal = sensorConfigurationCurrentValue;
            data = returnVal;
            return ErrorStatus.NO_ERROR;
        }
        /// <summary>
        /// Copies the five per-kind sensor counts as integers. There is no writer for this type in
        /// this class.
        /// </summary>
        public ErrorStatus Read(out EdgeClientTypeCollection.SensorConfiguration data)
        {
            var returnVal = new EdgeClientTypeCollection.SensorConfiguration();
            try
            {
                StreamObject.GetLatest(s =>
                {
                    returnVal.accel_sensor_count = s.GetInt32(s.EntryId("accel_sensor_count"), 0);
                    returnVal.als_sensor_count = s.GetInt32(s.EntryId("als_sensor_count"), 0);
                    returnVal.humidity_sensor_count = s.GetInt32(s.EntryId("humidity_sensor_count"), 0);
                    returnVal.temp_sensor_count = s.GetInt32(s.EntryId("temp_sensor_count"), 0);
                    returnVal.pressure_sensor_count = s.GetInt32(s.EntryId("pressure_sensor_count"), 0); 
                });

                return ErrorStatus.NO_ERROR;
            }
            catch (Exception _ex)
            {
                CS_Tools.Log.Zone(ECConfig.ZoneId).DevDbg(_ex.Message + " " + StreamName);
                return ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                data = returnVal;
                returnVal.PrintData(MessageType.TypeDevDebug, ECConfig.ZoneId, FullStreamName);
            }
        }
    }
}
