/*
 * Sets up and drives a per-device tree of edge-client streams, then reads and writes typed records
 * through them. add_new_pulse_device builds a device's PULSE_HISTORY and PULSE_ALERTS groups from
 * two name lists filled by the constructor. It registers each stream with the MQTTService AddProxy
 * method and subscribes to the test-alert completion flag. Every other helper addresses a stream
 * by a dotted path "<client id>.<group>.<stream>", resolved through the repository returned by
 * ECSingletons.ECWrapper on each access. Requests run as a flag handshake: write parameters and a
 * start flag, poll a completed flag, then read results or history. Many helpers catch exceptions,
 * log them and return defaults or an error status rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using CS_Tools;
using CS_PulseEC_Interface;
using static CS_PulseEC_Interface.ECSingletons;
using static CS_PulseEC_Interface.EdgeClientTypeCollection;

using Core.TypeSystem;
using Core.Services;

namespace PulseECInterface
{
    /// <summary>
    /// Holds no stream objects of its own; its instance state is limited to the two name lists, the
    /// last test-alert subscription and the last subscriber list written.
    /// </summary>
    public class ECInterface
    {
        //Streams
        private StreamRepository StreamRepo
        {
            // Looked up again on every access rather than cached, so each call uses whatever
            // stream repository the wrapper currently returns.
            get { return CS_PulseEC_Interface.ECSingletons.ECWrapper.GetStreamRepo(); }
        }

        private StreamTypeRepository StreamTypeRepo
        {
            get { return CS_PulseEC_Interface.ECSingletons.ECWrapper.GetStreamTypeRepo(); }
        }

        private ServiceRepository ServiceRep
        {
            get { return CS_PulseEC_Interface.ECSingletons.ECWrapper.GetServiceRepo(); }
        }

        /// <summary>
        /// Top of the stream tree; device groups named by device id sit directly under it, which is
        /// where the first segment of every dotted stream name comes from.
        /// </summary>
        private StreamGroup RootGroup
        {
            get { return StreamRepo.GetRoot(); }
        }
        
        //Callbacks
        private StreamSubscription alertCompleteSub;
        /// <summary>
        /// Static, so one handler is shared by every ECInterface instance;
        /// send_test_complete_changed calls it with the flag value that was written, and does
        /// nothing while it is null.
        /// </summary>
        public static OnSendCompleteEventHandler SendCompletedCallback;

        private string m_last_ec_wrapper_exception_message = "";
    
        //Metrology
        public string SelectedPulseServiceClientId
        {
            // Plain pass-through to _SelectedPulseServiceClientId, which starts as an empty
            // string; PulseServiceAlive depends only on this value.
            get
            {
                return _SelectedPulseServiceClientId;
            }
            
            set
            {
                _SelectedPulseServiceClientId = value;
            }
        }

        public bool PulseServiceAlive
        {
            get
            {
                // No connection check is made; the property only tells whether an id has been
                // stored, e.g. "" or "   " gives false and any non-blank id gives true.
                if (string.IsNullOrWhiteSpace(SelectedPulseServiceClientId))
                    return false;

                return true;
            }
        }

        private string _SelectedPulseServiceClientId = "";
        /// <summary>
        /// Set by write_alerts_subscribers to the caller's list reference, so later changes the
        /// caller makes to that list are visible here; null until that method is first called.
        /// </summary>
        List<CS_PulseEC_Interface.EdgeClientTypeCollection.AlertsSubscribers> alerts_to_save = null;
        /// <summary>
        /// Implicit numbering runs from 0 for HEX_NO_SENSOR_CS to 10 for HEX_NULL_TYPE_CS, e.g.
        /// HEX_HUMIDITY_CS is 5 and HEX_TEMP_CS is 6. write_history_request_params casts a raw int
        /// sensor_type to this enum, so reordering members changes which history stream that cast
        /// selects.
        /// </summary>
        public enum EnumSensorType : int
        {
            HEX_NO_SENSOR_CS = 0,
            HEX_RGB_CS,
            HEX_ILLUM_CS,
            HEX_SLIDER_CS,
            HEX_ACCEL_CS,
            HEX_HUMIDITY_CS,
            HEX_TEMP_CS,
            HEX_AIRPRESSURE_CS,
            HEX_LUMINANCE_CS,
            HEX_SYSTEM_STATUS_CS,
            HEX_NULL_TYPE_CS
        } 
        
        /// <summary>
        /// Pairs a stream's short name inside its group with the name of the stream type that
        /// StreamTypeRepo looks up when the stream is created.
        /// </summary>
        class StreamNameEntry
        {
            public string pulse_stream_name;
            public string pulse_stream_type;
        };

        /// <summary>
        /// Filled once by the constructor and read by both add_pulse_history_streams and
        /// create_pulse_history_proxies, so each entry yields one PULSE_HISTORY stream and one
        /// proxy for it.
        /// </summary>
        private List<StreamNameEntry> m_pulse_history_stream_names = new List<StreamNameEntry>();
        /// <summary>
        /// Same role for PULSE_ALERTS: add_pulse_alerts_streams creates one stream per entry and
        /// create_pulse_alerts_proxies registers one proxy per entry.
        /// </summary>
        private List<StreamNameEntry> m_pulse_alerts_stream_names = new List<StreamNameEntry>();


        /// <summary>
        /// Only prepares in-memory name lists; no edge client or stream is touched here. Both lists
        /// must be filled before add_new_pulse_device runs, since its creation and proxy loops
        /// iterate them.
        /// </summary>
        public ECInterface()
        {
            m_last_ec_wrapper_exception_message = "";

            initialize_pulse_history_stream_names_list();
            initialize_pulse_alerts_stream_names_list();
        }
        
        //Used to create the correct pulse stream name for accessing the history stream
        private string convert_sensor_type_to_string(EnumSensorType t_sensor_type)
        {
            string t_sensor_type_string = "";
            // Gives the base name used inside history stream names; clear_sample_history appends
            // "_<n>_history", e.g. HEX_TEMP_CS with 1 becomes "temp_sensor_1_history".
            // HEX_NO_SENSOR_CS logs a warning but still returns "no_sensor". The default branch,
            // reached by HEX_NULL_TYPE_CS or an out-of-range cast, logs and falls back to
            // ToString, e.g. (EnumSensorType)42 gives "42".
            switch (t_sensor_type)
            {
                case EnumSensorType.HEX_NO_SENSOR_CS:
                    t_sensor_type_string = "no_sensor";
                    Log.Zone(ECConfig.ZoneId).Warning(t_sensor_type + " should not be typically called for to string conversion" );
                    break;
                case EnumSensorType.HEX_RGB_CS:
                    t_sensor_type_string = "rgb_sensor";
                    break;
                case EnumSensorType.HEX_ILLUM_CS:
                    t_sensor_type_string = "illum_sensor";
                    break;
                case EnumSensorType.HEX_SLIDER_CS:
                    t_sensor_type_string = "slider_sensor";
                    break;
                case EnumSensorType.HEX_ACCEL_CS:
                    t_sensor_type_string = "accel_sensor";
                    break;
                case EnumSensorType.HEX_HUMIDITY_CS:
                    t_sensor_type_string = "humidity_sensor";
                    break;
                case EnumSensorType.HEX_TEMP_CS:
                    t_sensor_type_string = "temp_sensor";
                    break;
                // Base names here do not follow the enum names (AIRPRESSURE gives "pressure",
                // LUMINANCE gives "light"); they must match the entries in
                // m_pulse_history_stream_names for a built name to refer to an existing stream.
                case EnumSensorType.HEX_AIRPRESSURE_CS:
                    t_sensor_type_string = "pressure_sensor";
                    break;
                case EnumSensorType.HEX_LUMINANCE_CS:
                    t_sensor_type_string = "light_sensor";
                    break;
                case EnumSensorType.HEX_SYSTEM_STATUS_CS:
                    t_sensor_type_string = "system_status_sensor";
                    break;
                default:
                    Log.Global.DevErr("Unhandled case for " + t_sensor_type);
                    t_sensor_type_string = t_sensor_type.ToString();
                    break;
            }
            return t_sensor_type_string;
        }

        /// <summary>
        /// Builds "&lt;client&gt;.PULSE_HISTORY.&lt;base&gt;_&lt;n&gt;_history", e.g. client
        /// "hub1", HEX_HUMIDITY_CS and 1 give "hub1.PULSE_HISTORY.humidity_sensor_1_history". Only
        /// combinations in the history name list refer to created streams: sensor number 1 for
        /// temp, humidity, pressure and light, 1 or 2 for accel. Any exception is logged and
        /// swallowed, so the caller gets no sign of failure.
        /// </summary>
        private void clear_sample_history(string t_client_id, EnumSensorType t_sensor_type, int t_sensor_number)
        {
            try
            {
                string full_stream_name = t_client_id + ".PULSE_HISTORY." + convert_sensor_type_to_string(t_sensor_type)
                                                + "_" + t_sensor_number.ToString() + "_history";

                var data_proxy = StreamRepo.GetStream(full_stream_name);
                data_proxy.Clear(Stream.CLEAR_FLAG.WRITERS);
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
            }
        }
        /// <summary>
        /// Unlike most helpers here it has no try/catch, so a failed lookup or clear propagates to
        /// the caller. write_alerts_update and write_alerts_subscribers call it to empty the
        /// subscriber stream before new entries are written, so entries are not repeated.
        /// </summary>
        private void clear_stream(string t_subscriber_stream_name)
        {
            var stream = StreamRepo.GetStream(t_subscriber_stream_name);
            stream.Clear(Stream.CLEAR_FLAG.WRITERS);
        }

        /// <summary>
        /// Registers "&lt;id&gt;.PULSE_CONFIGURATION.sensor_configuration" with MQTTService's
        /// AddProxy. The group and stream must already exist, as add_pulse_configuration_streams
        /// creates them just before calling here; otherwise the group lookups return nothing usable
        /// and the call fails. No exception is caught.
        /// </summary>
        private void create_sensor_config_proxy(string t_client_id, bool retain)
        {
            StreamGroup state_group = RootGroup.GetGroup(t_client_id);
            StreamGroup pulse_config_group = state_group.GetGroup("PULSE_CONFIGURATION");
            Stream sensor_config_stream = pulse_config_group.Get("sensor_configuration");

            Service mqtt_service = this.ServiceRep.Get("MQTTService");
            Method method_create_proxy = mqtt_service.GetMethod("AddProxy");
            StreamType param_type = ECWrapper.GetStreamTypeRepo().Get("MQTTService.ProxyParams").GetLatest();

            //Proxy
            string full_proxy_name = t_client_id + ".PULSE_CONFIGURATION.sensor_configuration";
            // The parameter stream holds the single sample that describes the proxy; AddProxy
            // receives it first and the proxied stream second, the same input order used by the
            // alerts and history proxy loops.
            Stream sensor_conf_proxy = new Stream(param_type, 10);
            sensor_conf_proxy.PushNew((sample) =>
            {
                // These settings match every other proxy in this class: the full dotted stream
                // name, topic_qos 0, retained false, is_write_only false and the rule "true()".
                sample.Set(sample.EntryId("stream_name"), full_proxy_name);
                sample.Set(sample.EntryId("topic_qos"), 0,0);
                sample.Set(sample.EntryId("retained"), 0, false);
                sample.Set(sample.EntryId("is_write_only"), 0, false);
                sample.Set(sample.EntryId("rule"), "true()");
            }
            );

            List<Stream> inputs = new List<Stream>();
            inputs.Add(sensor_conf_proxy);
            inputs.Add(sensor_config_stream);

            // Passed empty because AddProxy's outputs are never read back here.
            List<Stream> outputs = new List<Stream>();

            //Create the proxy stream
            method_create_proxy.Execute(mqtt_service.GetStateStreamGroup(), inputs, outputs);
        }

        /// <summary>
        /// Creates the device group under the root, its PULSE_CONFIGURATION subgroup and a
        /// sensor_configuration stream, then the proxy for it. The order matters because
        /// create_sensor_config_proxy looks these up by name.
        /// </summary>
        private void add_pulse_configuration_streams(string t_device_id, bool t_proxy_retain)
        {
            RootGroup.AddGroup(t_device_id);
            // AddGroup does not hand back the group, so it is fetched by name right after being
            // added.
            StreamGroup state_group = RootGroup.GetGroup(t_device_id);

            state_group.AddGroup("PULSE_CONFIGURATION");
            StreamGroup pulse_config_group = state_group.GetGroup("PULSE_CONFIGURATION");
                    
            // GetLatest picks the newest version held in the type collection, so the stream's
            // layout follows whatever version the repository has most recently loaded.
            StreamTypeCollection sensor_config_type = StreamTypeRepo.Get("SensorConfiguration");
            Stream sensor_config_stream = new Stream(sensor_config_type.GetLatest(), 10);
            pulse_config_group.AddStream("sensor_configuration", sensor_config_stream);
            create_sensor_config_proxy(t_device_id, t_proxy_retain);
        }

        /// <summary>
        /// Thirteen entries: the request flags, parameters and results, the sensor streams and the
        /// event-log streams. Their names must match the strings the read and write helpers build,
        /// e.g. read_history_sensor_data with HEX_LIGHT/LUMINANCE and 1 builds
        /// "light_sensor_1_history". Adding a sensor stream here creates it and its proxy at once.
        /// </summary>
        private void initialize_pulse_history_stream_names_list()
        {
            
            StreamNameEntry start_get_history = new StreamNameEntry();
            start_get_history.pulse_stream_name = "start_get_history_data_request";
            start_get_history.pulse_stream_type = "GenericBoolFlag";
            m_pulse_history_stream_names.Add(start_get_history);

            StreamNameEntry get_history_request_completed = new StreamNameEntry();
            get_history_request_completed.pulse_stream_name = "get_history_data_request_completed";
            get_history_request_completed.pulse_stream_type = "GenericBoolFlag";
            m_pulse_history_stream_names.Add(get_history_request_completed);

            StreamNameEntry get_history_request_params = new StreamNameEntry();
            get_history_request_params.pulse_stream_name = "get_history_data_request_params";
            get_history_request_params.pulse_stream_type = "GetHistoryDataRequestParams";
            m_pulse_history_stream_names.Add(get_history_request_params);

            StreamNameEntry get_history_request_results = new StreamNameEntry();
            get_history_request_results.pulse_stream_name = "get_history_data_request_results";
            get_history_request_results.pulse_stream_type = "GetHistoryDataRequestResults";
            m_pulse_history_stream_names.Add(get_history_request_results);

            StreamNameEntry temp_sensor_stream = new StreamNameEntry();
            temp_sensor_stream.pulse_stream_name = "temp_sensor_1_history";
            temp_sensor_stream.pulse_stream_type = "StandardSensorData";
            m_pulse_history_stream_names.Add(temp_sensor_stream);

            StreamNameEntry humidity_sensor_stream = new StreamNameEntry();
            humidity_sensor_stream.pulse_stream_name = "humidity_sensor_1_history";
            humidity_sensor_stream.pulse_stream_type = "StandardSensorData";
            m_pulse_history_stream_names.Add(humidity_sensor_stream);

            StreamNameEntry pressure_sensor_stream = new StreamNameEntry();
            pressure_sensor_stream.pulse_stream_name = "pressure_sensor_1_history";
            pressure_sensor_stream.pulse_stream_type = "StandardSensorData";
            m_pulse_history_stream_names.Add(pressure_sensor_stream);

            StreamNameEntry light_sensor_stream = new StreamNameEntry();
            light_sensor_stream.pulse_stream_name = "light_sensor_1_history";
            light_sensor_stream.pulse_stream_type = "StandardSensorData";
            m_pulse_history_stream_names.Add(light_sensor_stream);

            StreamNameEntry accel_sensor_stream_1 = new StreamNameEntry();
            accel_sensor_stream_1.pulse_stream_name = "accel_sensor_1_history";
            accel_sensor_stream_1.pulse_stream_type = "GData";
            m_pulse_history_stream_names.Add(accel_sensor_stream_1);

            StreamNameEntry accel_sensor_stream_2 = new StreamNameEntry();
            accel_sensor_stream_2.pulse_stream_name = "accel_sensor_2_history";
            accel_sensor_stream_2.pulse_stream_type = "GData";
            m_pulse_history_stream_names.Add(accel_sensor_stream_2);
           
            StreamNameEntry start_event_log_history = new StreamNameEntry();
            start_event_log_history.pulse_stream_name = "start_get_history_event_log_data_request";
            start_event_log_history.pulse_stream_type = "GenericBoolFlag";
            m_pulse_history_stream_names.Add(start_event_log_history);

            StreamNameEntry event_log_request_completed = new StreamNameEntry();
            event_log_request_completed.pulse_stream_name = "get_history_event_log_request_completed";
            event_log_request_completed.pulse_stream_type = "GenericBoolFlag";
            m_pulse_history_stream_names.Add(event_log_request_completed);
            
            StreamNameEntry event_log_history = new StreamNameEntry();
            event_log_history.pulse_stream_name = "pulse_events_history";
            event_log_history.pulse_stream_type = "PulseEvent";
            m_pulse_history_stream_names.Add(event_log_history);
            
            
            return;
        }

        /// <summary>
        /// Nine entries, each becoming a PULSE_ALERTS stream of size 64 with its own proxy. The
        /// flag streams pair up as request and sent flags for each direction, plus the test-alert
        /// trigger, completion flag and result.
        /// </summary>
        private void initialize_pulse_alerts_stream_names_list()
        {
            StreamNameEntry alerts_subscribers_names = new StreamNameEntry();
            alerts_subscribers_names.pulse_stream_name = "alerts_subscribers";
            alerts_subscribers_names.pulse_stream_type = "AlertsSubscribers";
            m_pulse_alerts_stream_names.Add(alerts_subscribers_names);

            StreamNameEntry alerts_providers_names = new StreamNameEntry();
            alerts_providers_names.pulse_stream_name = "alerts_providers";
            alerts_providers_names.pulse_stream_type = "AlertsProviders";
            m_pulse_alerts_stream_names.Add(alerts_providers_names);

            StreamNameEntry request_alerts_from_service_flag = new StreamNameEntry();
            request_alerts_from_service_flag.pulse_stream_name = "request_alerts_from_service_flag";
            request_alerts_from_service_flag.pulse_stream_type = "GenericBoolFlag";
            m_pulse_alerts_stream_names.Add(request_alerts_from_service_flag);

            StreamNameEntry alerts_sent_from_service_flag = new StreamNameEntry();
            alerts_sent_from_service_flag.pulse_stream_name = "alerts_sent_from_service_flag";
            alerts_sent_from_service_flag.pulse_stream_type = "GenericBoolFlag";
            m_pulse_alerts_stream_names.Add(alerts_sent_from_service_flag);

            StreamNameEntry request_alerts_from_gui_flag = new StreamNameEntry();
            request_alerts_from_gui_flag.pulse_stream_name = "request_alerts_from_gui_flag";
            request_alerts_from_gui_flag.pulse_stream_type = "GenericBoolFlag";
            m_pulse_alerts_stream_names.Add(request_alerts_from_gui_flag);

            StreamNameEntry alerts_sent_from_gui_flag = new StreamNameEntry();
            alerts_sent_from_gui_flag.pulse_stream_name = "alerts_sent_from_gui_flag";
            alerts_sent_from_gui_flag.pulse_stream_type = "GenericBoolFlag";
            m_pulse_alerts_stream_names.Add(alerts_sent_from_gui_flag);

            StreamNameEntry send_test_alert = new StreamNameEntry();
            send_test_alert.pulse_stream_name = "send_test_alert";
            send_test_alert.pulse_stream_type = "GenericBoolFlag";
            m_pulse_alerts_stream_names.Add(send_test_alert);

            StreamNameEntry send_test_alert_complete = new StreamNameEntry();
            send_test_alert_complete.pulse_stream_name = "send_test_alert_complete";
            send_test_alert_complete.pulse_stream_type = "GenericBoolFlag";
            m_pulse_alerts_stream_names.Add(send_test_alert_complete);

            StreamNameEntry send_test_alert_result = new StreamNameEntry();
            send_test_alert_result.pulse_stream_name = "send_test_alert_result";
            send_test_alert_result.pulse_stream_type = "GenericRequestStatus";
            m_pulse_alerts_stream_names.Add(send_test_alert_result);
        }

        /// <summary>
        /// Reads "flag_value" from the stream's latest sample. On an exception it logs at debug
        /// level, reports ERROR_EC_EXCEPTION and the out value is false. If GetLatest never invokes
        /// the callback, NO_ERROR is returned with false.
        /// </summary>
        private EcTypes.ErrorStatus read_ec_flag(string full_stream_name, out bool t_value)
        {
            bool t_flag_value = false;
            try
            {

                Stream read_stream = StreamRepo.GetStream(full_stream_name);

                read_stream.GetLatest((sample) =>
                {
                    t_flag_value = sample.GetBool(sample.EntryId("flag_value"));
                });

                return EcTypes.ErrorStatus.NO_ERROR;
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevDbg(e.Message);
                return EcTypes.ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                // Assigning in finally sets the out parameter on both the success and the
                // exception path, since each path returns from inside try or catch.
                t_value = t_flag_value;
            }
        }

        /// <summary>
        /// Pushes one new sample whose "flag_value" is t_update. A failed lookup or push is logged
        /// at debug level and reported as ERROR_EC_EXCEPTION instead of thrown.
        /// </summary>
        private EcTypes.ErrorStatus write_ec_flag(string full_stream_name, bool t_update)
        {
            try
            {
                Stream stream = StreamRepo.GetStream(full_stream_name);

                stream.PushNew((sample) => { sample.Set(sample.EntryId("flag_value"), 0, t_update); });

            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevDbg(e.Message);
                return EcTypes.ErrorStatus.ERROR_EC_EXCEPTION;
            }
            return EcTypes.ErrorStatus.NO_ERROR;
        }

        //Two possible return values
        // 0=False
        // 1=True
        public sbyte get_mqtt_connect_state()
        {
            // Reads the "Status" byte of MQTTService's online_status state stream. Nothing is
            // caught, so a missing service or stream throws to the caller; if GetLatest never
            // invokes the callback the result stays 0.
            Service mqtt_service = ServiceRep.Get("MQTTService");
            StreamGroup state = mqtt_service.GetStateStreamGroup();
            Stream online_status = state.Get("online_status");

            sbyte status = 0;
            online_status.GetLatest((sample) => {
                status = sample.GetInt8(sample.EntryId("Status"));
            });
            return status;
        }

        /// <summary>
        /// Registers one proxy per alerts entry, named "&lt;group&gt;.PULSE_ALERTS.&lt;entry&gt;".
        /// add_pulse_alerts_streams must already have created the group and streams, as
        /// add_new_pulse_device does. Nothing is caught, so one failing registration stops the
        /// remaining entries.
        /// </summary>
        private void create_pulse_alerts_proxies(string group_name)
        {
            //Get references
            StreamGroup tparent_group = RootGroup.GetGroup(group_name);
            StreamGroup state_group = tparent_group.GetGroup("PULSE_ALERTS");
            Service mqtt_service = ServiceRep.Get("MQTTService");
            Method method_create_proxy = mqtt_service.GetMethod("AddProxy");
            StreamType param_type = ECWrapper.GetStreamTypeRepo().Get("MQTTService.ProxyParams").GetLatest();
            List<Stream> inputs = new List<Stream>();
            List<Stream> outputs = new List<Stream>();

            foreach (StreamNameEntry entry in this.m_pulse_alerts_stream_names)
            {
                //Proxy
                string full_proxy_name = group_name + ".PULSE_ALERTS." + entry.pulse_stream_name;

                Stream state_proxy = state_group.Get(entry.pulse_stream_name);
                // Size 64 here against 10 for history proxies; either way only the one descriptive
                // sample is pushed.
                Stream proxy = new Stream(param_type, 64);
                proxy.PushNew((sample) =>
                {
                    sample.Set(sample.EntryId("stream_name"), full_proxy_name);
                    sample.Set(sample.EntryId("topic_qos"), 0, 0);
                    sample.Set(sample.EntryId("retained"), 0, false);
                    sample.Set(sample.EntryId("is_write_only"), 0, false);
                    sample.Set(sample.EntryId("rule"), "true()");
                }
                );
                inputs.Add(proxy);
                inputs.Add(state_proxy);

                //Create the proxy stream
                method_create_proxy.Execute(mqtt_service.GetStateStreamGroup(), inputs, outputs);
                // The inputs list is reused across iterations; without clearing, the second
                // Execute would receive four streams, the previous entry's pair followed by the
                // current one.
                inputs.Clear();            
            }
        }

        /// <summary>
        /// History counterpart of create_pulse_alerts_proxies: one proxy per history entry named
        /// "&lt;group&gt;.PULSE_HISTORY.&lt;entry&gt;", requiring add_pulse_history_streams to have
        /// run first, with no exception handling.
        /// </summary>
        private void create_pulse_history_proxies(string group_name)
        {
            //Get references
            StreamGroup tparent_group = RootGroup.GetGroup(group_name);
            StreamGroup state_group = tparent_group.GetGroup("PULSE_HISTORY");
            Service mqtt_service = ServiceRep.Get("MQTTService");
            Method method_create_proxy = mqtt_service.GetMethod("AddProxy");
            StreamType param_type = ECWrapper.GetStreamTypeRepo().Get("MQTTService.ProxyParams").GetLatest();
            List<Stream> inputs = new List<Stream>();
            List<Stream> outputs = new List<Stream>();

            foreach (StreamNameEntry entry in this.m_pulse_history_stream_names)
            {
                //Proxy
                string full_proxy_name = group_name + ".PULSE_HISTORY." + entry.pulse_stream_name;

                Stream state_proxy = state_group.Get(entry.pulse_stream_name);
                Stream proxy = new Stream(param_type, 10);
                proxy.PushNew((sample) =>
                {
                    sample.Set(sample.EntryId("stream_name"), full_proxy_name);
                    sample.Set(sample.EntryId("topic_qos"), 0, 0);
                    sample.Set(sample.EntryId("retained"), 0, false);
                    sample.Set(sample.EntryId("is_write_only"), 0, false);
                    sample.Set(sample.EntryId("rule"), "true()");
                }
                );
                inputs.Add(proxy);
                inputs.Add(state_proxy);

                //Create the proxy stream
                method_create_proxy.Execute(mqtt_service.GetStateStreamGroup(), inputs, outputs);
                // Cleared for the same reason as in the alerts loop, so each Execute sees exactly
                // one parameter stream and its target.
                inputs.Clear();
            }

        }

        /// <summary>
        /// RootGroup.GetGroup(t_device_id) must already yield the device group;
        /// add_new_pulse_device calls this after PcdmisStreams.CreateStreams and
        /// HubStreams.CreateStreams. An exception stops the loop, so the remaining entries are left
        /// uncreated and the error is only logged.
        /// </summary>
        private void add_pulse_history_streams(string t_device_id)
        {
            try
            {
                //Create pulse history group
                StreamGroup tparent_group = RootGroup.GetGroup(t_device_id);
                tparent_group.AddGroup("PULSE_HISTORY");
                StreamGroup state_group = tparent_group.GetGroup("PULSE_HISTORY");

                foreach (StreamNameEntry entry in this.m_pulse_history_stream_names)
                {
                    StreamTypeCollection stream_type_collection = this.StreamTypeRepo.Get(entry.pulse_stream_type);
                    //may need switch statement later - for now just set everything to longer
                    //but leaving sizes hardcoded.
                    Stream new_stream;
                    // The accelerometer streams get 6000, the event log 50000 and every other
                    // entry 3000, including the flag, parameter and result streams.
                    if (entry.pulse_stream_name == "accel_sensor_1_history" || 
                        entry.pulse_stream_name == "accel_sensor_2_history")
                    {
                        new_stream = new Stream(stream_type_collection.GetLatest(), 6000);
                    }
                    else if (entry.pulse_stream_name == "pulse_events_history")
                    {
                        new_stream = new Stream(stream_type_collection.GetLatest(), 50000);
                    }
                    else
                    {
                        new_stream = new Stream(stream_type_collection.GetLatest(), 3000);
                    }
                    state_group.AddStream(entry.pulse_stream_name, new_stream);
                }
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
            }
        }

        /// <summary>
        /// Same pattern as add_pulse_history_streams with a fixed size of 64 per stream; an
        /// exception part-way leaves later alerts streams uncreated and is only logged.
        /// </summary>
        private void add_pulse_alerts_streams(string t_device_id)
        {
            try
            {
                //State
                StreamGroup tparent_group = RootGroup.GetGroup(t_device_id);
                tparent_group.AddGroup("PULSE_ALERTS");
                StreamGroup state_group = tparent_group.GetGroup("PULSE_ALERTS");

                foreach (StreamNameEntry entry in this.m_pulse_alerts_stream_names)
                {
                    StreamTypeCollection stream_type_collection = this.StreamTypeRepo.Get(entry.pulse_stream_type);
                    Stream new_stream = new Stream(stream_type_collection.GetLatest(), 64);
                    state_group.AddStream(entry.pulse_stream_name, new_stream);
                }
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
            }
        }       
             
        /// <summary>
        /// Subscription callback for send_test_alert_complete; it reads "flag_value" from the
        /// sample that triggered the change and forwards it unchanged to SendCompletedCallback.
        /// </summary>
        private void send_test_complete_changed(SubscriptionArgs args)
        {
            var sample = args.sample;
            bool complete = sample.GetBool(sample.EntryId("flag_value"));
            if (SendCompletedCallback != null)
            {
                SendCompletedCallback(complete);
            }
        }

        public bool GetClientId(EcTypes.ECRole role, out string clientId)
        {
            // Pure pass-through; the result and the out value come from ECManager.
            return ECManager.GetClientId(role, out clientId);
        }

        public void UpdateConnectionList(out List<string> pulseServices, out List<string> pulseGuis, out List<string> pcdmisInterfaces)
        {
            // Pure pass-through; ECManager fills all three lists.
            ECManager.UpdateConnectionList(out pulseServices, out pulseGuis, out pcdmisInterfaces);
        }

        //Debug method added to peer into the swallowed exceptions
        public string get_last_ec_wrapper_exception_msg()
        {
            return m_last_ec_wrapper_exception_message;
        }
        
        public EcTypes.ErrorStatus Initialize(EcTypes.ECRole t_role, string configDir, string logDir)
        {
            //If there is no INI file, generate one
            string iniFile = null;
            // Creates the INI file only when none exists for this role and directories; iniFile
            // receives the path used by InitEdgeClient below. A generation failure returns
            // ERROR_INVALID_PARAM without attempting initialization.
            if (!EdgeClientTools.GenerateIniFileIfNotExist(t_role, configDir, logDir, out iniFile))
            {
                Log.Global.Error("Failed to generate the " + iniFile + " file");
                return EcTypes.ErrorStatus.ERROR_INVALID_PARAM;
            }

            try
            {
                //Try to initialize edge client
                var init_result = ECManager.InitEdgeClient(iniFile);
                // Any non-NO_ERROR status from InitEdgeClient is logged and returned as is, while
                // a thrown exception becomes ERROR_EC_EXCEPTION.
                if (init_result != EcTypes.ErrorStatus.NO_ERROR)
                {
                    Log.Zone(ECConfig.ZoneId).DevErr("InitEdgeClient failed because : " + init_result);
                    return init_result;
                }
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
                return EcTypes.ErrorStatus.ERROR_EC_EXCEPTION;
            }
            return EcTypes.ErrorStatus.NO_ERROR;
        }

        public void Shutdown()
        {
            // Delegates entirely to the wrapper; alertCompleteSub, the name lists and
            // alerts_to_save are left as they are.
            ECWrapper.Shutdown();
        }

        /// <summary>
        /// Creates the device's streams, registers their proxies, then subscribes to
        /// send_test_alert_complete, always returning true. Errors inside the history and alerts
        /// stream helpers are only logged, while a proxy or subscription failure throws. The three
        /// 500 ms sleeps block the calling thread for at least 1.5 seconds.
        /// </summary>
        public bool add_new_pulse_device(string t_device_id, 
                                            bool t_settings_proxy_retain)
        {
            //Create PC-DMIS and pulse hub group and relevant streams
            PcdmisStreams.CreateStreams(t_device_id);
            HubStreams.CreateStreams(t_device_id);
            add_pulse_history_streams(t_device_id);
            add_pulse_alerts_streams(t_device_id);

            // Pauses after the streams are added and before the proxy loops look them up by name.
            Thread.Sleep(500);
            
            create_pulse_history_proxies(t_device_id);
            create_pulse_alerts_proxies(t_device_id);

            // Pauses again after proxy registration, before the completion stream is looked up and
            // subscribed.
            Thread.Sleep(500);
            
            //Subscribe to the send_test_alert_complete stream so we know when it's done
            string test_complete_stream_name = t_device_id + ".PULSE_ALERTS.send_test_alert_complete";
            Stream test_complete_stream = StreamRepo.GetStream(test_complete_stream_name);
            // The rule fires only on write changes, so each push to send_test_alert_complete, e.g.
            // via write_alerts_test_send_complete, invokes send_test_complete_changed.
            this.alertCompleteSub = new StreamSubscription(SubscriptionRules.HasStreamChangeType(StreamChangeType.Write),
                        this.send_test_complete_changed);
            test_complete_stream.Subscribe(this.alertCompleteSub);

            Thread.Sleep(500);

            return true;
        }

        public void read_history_data_request_params(string client_id, out GetHistoryDataRequestParams t_request_params)
        {
            // Starts as a default instance and is handed out in finally, so on any failure the
            // caller gets default field values with no error status to tell it apart from real
            // data.
            GetHistoryDataRequestParams request_params = new GetHistoryDataRequestParams();
            try
            {
                string full_stream_name = client_id + ".PULSE_HISTORY." + "get_history_data_request_params";

                Stream read_history_params_stream = StreamRepo.GetStream(full_stream_name);

                read_history_params_stream.GetLatest((sample) =>
                {
                    request_params.density = sample.GetInt32(sample.EntryId("density"));
                    request_params.start_time = sample.GetString(sample.EntryId("start_time"));
                    request_params.end_time = sample.GetString(sample.EntryId("end_time"));
                    request_params.sensor_id = sample.GetInt32(sample.EntryId("sensor_id"));
                    request_params.sensor_type = sample.GetInt32(sample.EntryId("sensor_type"));
                    request_params.machine_id = sample.GetString(sample.EntryId("machine_id"));
                });
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
            }
            finally
            {
                t_request_params = request_params;
            }

            return;
        }

        public void read_history_data_request_results(string client_id, out GetHistoryDataRequestResults t_request_results)
        {
            // Same pattern as read_history_data_request_params: the latest sample's error_code,
            // samples_read and error_message, or a default instance after a logged exception.
            GetHistoryDataRequestResults request_result = new GetHistoryDataRequestResults();
            try
            {
                string full_stream_name = client_id + ".PULSE_HISTORY." + "get_history_data_request_results";

                Stream read_history_result_stream = StreamRepo.GetStream(full_stream_name);

                read_history_result_stream.GetLatest((sample) =>
                {
                    request_result.error_code = sample.GetInt32(sample.EntryId("error_code"));
                    request_result.samples_read = sample.GetInt32(sample.EntryId("samples_read"));
                    request_result.error_message = sample.GetString(sample.EntryId("error_message"));
                });
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
            }
            finally
            {
                t_request_results = request_result;
            }
        }

        public void read_history_request_completed(string client_id, out bool t_complete_status)
        {
            // Same read as read_ec_flag on get_history_data_request_completed, but errors are
            // logged at error level and no status is returned; false may mean not complete or not
            // readable.
            bool complete_status = false;
            try
            {
                string full_stream_name = client_id + ".PULSE_HISTORY." + "get_history_data_request_completed";
                Stream complete_status_stream = StreamRepo.GetStream(full_stream_name);

                complete_status_stream.GetLatest((sample) =>
                {
                    complete_status = sample.GetBool(sample.EntryId("flag_value"));
                });           
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
            }
            finally
            {
                t_complete_status = complete_status;
            }

            return;
        }

        //Get history method for standard sensor data types
        public EcTypes.ErrorStatus read_history_sensor_data(string t_client_id, int t_sensor_number, EnumSensorType t_sensor_type, 
                                                            out List<StandardSensorData> t_data_list)
        {
            // The out list is assigned in finally, so it is never null; if an exception hits
            // mid-copy, samples already copied stay in the list while ERROR_EC_EXCEPTION is
            // returned.
            List<StandardSensorData> data_read_list = new List<StandardSensorData>();
            try
            {
                // Stream names are one-based, so 0 or a negative number is rejected with
                // ERROR_INVALID_PARAM before any lookup.
                if (t_sensor_number < 1)
                {
                    Log.Zone(ECConfig.ZoneId).DevErr("Invalid Sensor Number: " + t_sensor_number);
                    return EcTypes.ErrorStatus.ERROR_INVALID_PARAM;
                }
                                
                string t_sensor_type_string = "";
                // Only the four single-value sensor types have a name here; any other type returns
                // ERROR_INVALID_PARAM without a log entry. E.g. client "hub1", HEX_HUMIDITY_CS and
                // 1 give "hub1.PULSE_HISTORY.humidity_sensor_1_history".
                switch (t_sensor_type)
                {
                    case EnumSensorType.HEX_TEMP_CS:
                        t_sensor_type_string = "temp_sensor_" + t_sensor_number.ToString() + "_history";
                        break;
                    case EnumSensorType.HEX_HUMIDITY_CS:
                        t_sensor_type_string = "humidity_sensor_" + t_sensor_number.ToString() + "_history";
                        break;
                    case EnumSensorType.HEX_LUMINANCE_CS:
                        t_sensor_type_string = "light_sensor_" + t_sensor_number.ToString() + "_history";
                        break;
                    case EnumSensorType.HEX_AIRPRESSURE_CS:
                        t_sensor_type_string = "pressure_sensor_" + t_sensor_number.ToString() + "_history";
                        break;
                    default:
                        return EcTypes.ErrorStatus.ERROR_INVALID_PARAM;
                }

                string full_stream_name = t_client_id + ".PULSE_HISTORY." + t_sensor_type_string;

                var history_stream = StreamRepo.GetStream(full_stream_name);
                if (history_stream == null)
                {
                    return EcTypes.ErrorStatus.ERROR_EC_STREAM_NOT_FOUND;
                }

                //Function takes all samples out of the stream queue and puts them into 
                //a new cuttable list
                history_stream.GetAll(all_samples =>
                {
                    // i advances in step with the foreach, so all_samples[i] is the current sample
                    // and the list keeps the stream's order.
                    int i = 0;
                    foreach (var sample in all_samples)
                    {
                        StandardSensorData temp_data_point = new StandardSensorData();
                        temp_data_point.value = all_samples[i].GetFloat(all_samples[i].EntryId("value"));
                        temp_data_point.status = all_samples[i].GetInt32(all_samples[i].EntryId("status"));
                        temp_data_point.time_stamp = all_samples[i].GetString(all_samples[i].EntryId("Timestamp"));
                        data_read_list.Add(temp_data_point);
                        i++;
                    }
                });
                return EcTypes.ErrorStatus.NO_ERROR;
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
                return EcTypes.ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                t_data_list = data_read_list;
            }
        }

        //Gets data for accel sensor streams
        public EcTypes.ErrorStatus read_history_sensor_data(string t_client_id, int t_sensor_number, EnumSensorType t_sensor_type,
                                                            out List<GData> t_data_list)
        {
            // Selected over the other overload by the out parameter's type. The name is built from
            // the sensor number alone, e.g. 2 gives "accel_sensor_2_history"; only 1 and 2 exist
            // in the history name list.
            List<GData> data_read_list = new List<GData>();
            try
            {
                if (t_sensor_number < 1)
                {
                    Log.Zone(ECConfig.ZoneId).DevErr("Invalid Sensor Number: " + t_sensor_number);
                    return EcTypes.ErrorStatus.ERROR_INVALID_PARAM;
                }

                string t_sensor_type_string = "accel_sensor_" + t_sensor_number.ToString() + "_history";
                string full_stream_name = t_client_id + ".PULSE_HISTORY." + t_sensor_type_string;

                var history_stream = StreamRepo.GetStream(full_stream_name);
                if (history_stream == null)
                {
                    return EcTypes.ErrorStatus.ERROR_EC_STREAM_NOT_FOUND;
                }

                //Function takes all samples out of the stream queue and puts them into 
                //a new cuttable list
                history_stream.GetAll(all_samples =>
                {
                    // i advances in step with the foreach, so each GData is filled from the
                    // current sample; the out list keeps whatever was copied if an exception
                    // occurs.
                    int i = 0;
                    foreach (var sample in all_samples)
                    {
                        GData temp_data_point = new GData();
                        temp_data_point.vector_value = all_samples[i].GetFloat(all_samples[i].EntryId("vector_value"));
                        temp_data_point.x_axis_value = all_samples[i].GetFloat(all_samples[i].EntryId("x_axis_value"));
                        temp_data_point.y_axis_value = all_samples[i].GetFloat(all_samples[i].EntryId("y_axis_value"));
                        temp_data_point.z_axis_value = all_samples[i].GetFloat(all_samples[i].EntryId("z_axis_value"));
                        temp_data_point.status = all_samples[i].GetInt32(all_samples[i].EntryId("status"));
                        temp_data_point.Timestamp = all_samples[i].GetString(all_samples[i].EntryId("Timestamp"));
                        data_read_list.Add(temp_data_point);
                        i++;
                    }
                });
                return EcTypes.ErrorStatus.NO_ERROR;
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
                return EcTypes.ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                t_data_list = data_read_list;
            }
        }

        public EcTypes.ErrorStatus read_history_event_log_request_completed(string client_id, out bool t_complete_status)
        {
            // Unlike read_history_request_completed, this reports read failures through the
            // returned status; the out value is false on failure or when no sample is delivered.
            bool completed = false;
            try
            {
                string full_stream_name = client_id + ".PULSE_HISTORY." + "get_history_event_log_request_completed";
                Stream history_event_log_complete_status_stream = StreamRepo.GetStream(full_stream_name);

                history_event_log_complete_status_stream.GetLatest((sample) =>
                {
                    completed = sample.GetBool(sample.EntryId("flag_value"));
                });
                return EcTypes.ErrorStatus.NO_ERROR;
            }
            catch(Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
                return EcTypes.ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                t_complete_status = completed;
            }
        }

        //Parameter is the literal string name of the pulse hub instance w/o the pulse hub.
        //The second argument is the list that we want filled with event log history.
        public EcTypes.ErrorStatus read_history_event_log(string t_client_id, out List<PulseEvent> t_data_list)
        {
            List<PulseEvent> data_read_list = new List<PulseEvent>();
            try
            {
                // Reads the 50000-sized event log stream; the null check returns
                // ERROR_EC_STREAM_NOT_FOUND with an empty list.
                string full_stream_name = t_client_id + ".PULSE_HISTORY." + "pulse_events_history";

                var history_stream = StreamRepo.GetStream(full_stream_name);
                if (history_stream == null)
                {
                    return EcTypes.ErrorStatus.ERROR_EC_STREAM_NOT_FOUND;
                }

                //Function takes all samples out of the stream queue and puts them into 
                //a new cuttable list
                history_stream.GetAll(all_samples =>
                {
                    // i advances in step with the foreach; each PulseEvent takes its id,
                    // description, timestamp and four string parameters from the current sample.
                    int i = 0;
                    foreach (var sample in all_samples)
                    {
                        PulseEvent temp_data_point = new PulseEvent();
                        temp_data_point.EventID = all_samples[i].GetInt32(all_samples[i].EntryId("EventID"));
                        temp_data_point.EventDescription = all_samples[i].GetString(all_samples[i].EntryId("EventDescription"));
                        temp_data_point.Timestamp = all_samples[i].GetString(all_samples[i].EntryId("Timestamp"));
                        temp_data_point.Param0 = all_samples[i].GetString(all_samples[i].EntryId("Param0"));
                        temp_data_point.Param1 = all_samples[i].GetString(all_samples[i].EntryId("Param1"));
                        temp_data_point.Param2 = all_samples[i].GetString(all_samples[i].EntryId("Param2"));                       
                        temp_data_point.Param3 = all_samples[i].GetString(all_samples[i].EntryId("Param3"));
                        data_read_list.Add(temp_data_point);
                        i++;
                    }
                });
                return EcTypes.ErrorStatus.NO_ERROR;
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
                return EcTypes.ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                t_data_list = data_read_list;
            }
        }

        public EcTypes.ErrorStatus read_alerts_send_test_alert(string client_id, out bool t_value)
        {
            // Thin wrapper over read_ec_flag; the result and error handling are exactly those of
            // read_ec_flag.
            return read_ec_flag(client_id + ".PULSE_ALERTS.send_test_alert", out t_value);
        }

        public EcTypes.ErrorStatus read_alerts_send_test_alert_complete(string client_id, out bool t_value)
        {
            return read_ec_flag(client_id + ".PULSE_ALERTS.send_test_alert_complete", out t_value);
        }

        public EcTypes.ErrorStatus read_alerts_send_test_alert_result(string client_id, out GenericRequestStatus t_result)
        {
            // Handed out in finally, so a failure returns ERROR_EC_EXCEPTION together with a
            // default GenericRequestStatus.
            GenericRequestStatus test_result = new GenericRequestStatus();
            try
            {
                string full_stream_name = client_id + ".PULSE_ALERTS.send_test_alert_result";
                Stream read_test_alert_result_stream = StreamRepo.GetStream(full_stream_name);

                read_test_alert_result_stream.GetLatest((sample) =>
                {
                    test_result.status = sample.GetBool(sample.EntryId("status"));
                    test_result.ErrorID = sample.GetInt32(sample.EntryId("ErrorID"));
                    test_result.ErrorMessage = sample.GetString(sample.EntryId("ErrorMessage"));
                });
                return EcTypes.ErrorStatus.NO_ERROR;
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
                return EcTypes.ErrorStatus.ERROR_EC_EXCEPTION;
            }
            finally
            {
                t_result = test_result;
            }
        }

        public void read_alerts_subscribers(string client_id, out List<AlertsSubscribers> subscribers_values)
        {
            // The list reaches the caller through finally even when an exception is logged, so it
            // may be empty or partly filled without any sign of error.
            List<AlertsSubscribers> subscribers_list = new List<AlertsSubscribers>();
            try
            { 
                string full_stream_name = client_id + ".PULSE_ALERTS.alerts_subscribers";
                var subscribers_list_stream = StreamRepo.GetStream(full_stream_name);
                subscribers_list_stream.GetAll((samples) =>
                {
                    string temp;
                    foreach (var sample in samples)
                    {
                        temp = sample.GetString(sample.EntryId("firstName"));               
                        // Only a firstName of exactly "\0" is skipped; an empty string "" is kept
                        // as a subscriber.
                        if (temp.Equals("\0"))
                        {
                            continue;
                            //Skip this. We don't really want to let this get past
                            //the service.
                        }
                        AlertsSubscribers data_point = new AlertsSubscribers();
                        data_point.firstName = sample.GetString(sample.EntryId("firstName"));
                        data_point.lastName = sample.GetString(sample.EntryId("lastName"));
                        data_point.phoneNumber = sample.GetString(sample.EntryId("phoneNumber"));
                        data_point.email = sample.GetString(sample.EntryId("email"));
                        data_point.carrier = sample.GetString(sample.EntryId("carrier"));
                        data_point.crashAlerts = sample.GetBool(sample.EntryId("crashAlerts"));
                        data_point.vibrationAlerts = sample.GetBool(sample.EntryId("vibrationAlerts"));
                        data_point.tempAlerts = sample.GetBool(sample.EntryId("tempAlerts"));
                        data_point.humidityAlerts = sample.GetBool(sample.EntryId("humidityAlerts"));
                        // The entry name "airpressureAlerts" differs in case from the property; it
                        // matches the name write_alerts_subscribers uses, so both sides must
                        // change together.
                        data_point.airPressureAlerts = sample.GetBool(sample.EntryId("airpressureAlerts"));
                        data_point.luminanceAlerts = sample.GetBool(sample.EntryId("luminanceAlerts"));
                        data_point.ignoreWarningEvents = sample.GetBool(sample.EntryId("ignoreWarningEvents"));
                        data_point.machineEvents = sample.GetBool(sample.EntryId("machineEvents"));
                        data_point.SMSProvider = sample.GetString(sample.EntryId("SMSProvider"));
                        data_point.SMSAuthIdNexmo = sample.GetString(sample.EntryId("SMSAuthIdNexmo"));
                        data_point.SMSAuthTokenNexmo = sample.GetString(sample.EntryId("SMSAuthTokenNexmo"));
                        data_point.SMSPhoneNumberNexmo = sample.GetString(sample.EntryId("SMSPhoneNumberNexmo"));
                        data_point.SMSAuthIdTwilio = sample.GetString(sample.EntryId("SMSAuthIdTwilio"));
                        data_point.SMSAuthTokenTwilio = sample.GetString(sample.EntryId("SMSAuthTokenTwilio"));
                        data_point.SMSPhoneNumberTwilio = sample.GetString(sample.EntryId("SMSPhoneNumberTwilio"));
                        subscribers_list.Add(data_point);
                    }                                 
                });     
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
            }

            finally
            {
                subscribers_values = subscribers_list;
            }
        }

        public void read_alerts_providers(string client_id, out List<AlertsProviders> provider_values)
        {
            // As with subscribers, the list reaches the caller through finally and may be empty or
            // partial after a logged exception.
            List<AlertsProviders> providers_list = new List<AlertsProviders>();
            try
            {
                string full_stream_name = client_id + ".PULSE_ALERTS.alerts_providers";
                var providers_list_stream = StreamRepo.GetStream(full_stream_name);
                providers_list_stream.GetAll((samples) =>
                {
                    foreach (var sample in samples)
                    {
                        AlertsProviders data_point = new AlertsProviders();
                        string temp = sample.GetString(sample.EntryId("email"));
                        // Samples whose email is exactly "\0" are dropped; the AlertsProviders
                        // already constructed for them is simply discarded.
                        if (temp.Equals("\0"))
                        {
                            continue;
                            //Skip this - some kind of error. Probably not likely
                            //Under certain circumstances
                        }

                        data_point.phoneNumberLength = sample.GetInt32(sample.EntryId("phoneNumberLength"));
                        data_point.phoneNumberFormat = sample.GetString(sample.EntryId("phoneNumberFormat"));
                        data_point.email = sample.GetString(sample.EntryId("email"));
                        data_point.carrier = sample.GetString(sample.EntryId("carrier"));
                        providers_list.Add(data_point);
                    }
                  });
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
            }
            finally
            {
                provider_values = providers_list;
            }
        }

        public void write_history_request_params(string client_id, GetHistoryDataRequestParams t_request_params)
        {
            // Writes the parameter sample and then may clear a history stream; an exception in
            // either step is logged and swallowed, with no status returned.
            try
            {
                string full_stream_name = client_id + ".PULSE_HISTORY." + "get_history_data_request_params";

                Stream write_history_params_stream = StreamRepo.GetStream(full_stream_name);

                write_history_params_stream.PushNew((sample) =>
                {
                    // Integer fields are set with the extra 0 argument, while string fields use
                    // the two-argument form, the same pattern as the reads above.
                    sample.Set(sample.EntryId("density"), 0, t_request_params.density);
                    sample.Set(sample.EntryId("start_time"), t_request_params.start_time);
                    sample.Set(sample.EntryId("end_time"), t_request_params.end_time);
                    sample.Set(sample.EntryId("machine_id"), t_request_params.machine_id);
                    sample.Set(sample.EntryId("sensor_id"), 0, t_request_params.sensor_id);
                    sample.Set(sample.EntryId("sensor_type"), 0, t_request_params.sensor_type);
                });

                //When setting params, it's likely we'll want to clear the sensor
                //history for that particular sensor at the same time? Let's see how this goes.
                if (t_request_params.sensor_type != 0 /*That is to say if sensor type is valid */)
                {
                    // The +1 turns sensor_id into the one-based stream suffix: sensor_type 6
                    // (HEX_TEMP_CS) with sensor_id 0 clears "temp_sensor_1_history". sensor_type 4
                    // (HEX_ACCEL_CS) with sensor_id 1 clears "accel_sensor_2_history". Skipped
                    // when sensor_type is 0.
                    clear_sample_history(client_id, (EnumSensorType)t_request_params.sensor_type, t_request_params.sensor_id + 1);
                }
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
            }
        }

        public void write_history_start_request(string client_id, bool t_start)
        {
            // Pushes the start flag for a history data request; errors are logged and swallowed,
            // so the caller cannot tell whether the flag reached the stream.
            try
            {
                string full_stream_name = client_id + ".PULSE_HISTORY." + "start_get_history_data_request";

                Stream write_history_start_stream = StreamRepo.GetStream(full_stream_name);

                write_history_start_stream.PushNew((sample) =>
                {
                    sample.Set(sample.EntryId("flag_value"), 0, t_start);
                });

            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
            }
        }

        public void write_history_request_completed(string client_id, bool t_complete_status)
        {
            // Writes the same get_history_data_request_completed stream that
            // read_history_request_completed reads.
            try
            {
                string full_stream_name = client_id + ".PULSE_HISTORY." + "get_history_data_request_completed";

                Stream write_history_complete_stream = StreamRepo.GetStream(full_stream_name);

                write_history_complete_stream.PushNew((sample) =>
                {
                    sample.Set(sample.EntryId("flag_value"), 0, t_complete_status);
                });
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
            }
        }

        public void write_history_event_log_start_request(string client_id, bool t_start)
        {
            // Event-log counterpart of write_history_start_request, writing
            // start_get_history_event_log_data_request.
            try
            {
                string full_stream_name = client_id + ".PULSE_HISTORY." + "start_get_history_event_log_data_request";

                Stream write_history_event_log_start_stream = StreamRepo.GetStream(full_stream_name);

                write_history_event_log_start_stream.PushNew((sample) =>
                {
                    sample.Set(sample.EntryId("flag_value"), 0, t_start);
                });

            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
            }
        }

        public void write_history_event_log_request_completed(string client_id, bool t_start)
        {
            // The t_start argument is written as the completion flag value of
            // get_history_event_log_request_completed, the stream
            // read_history_event_log_request_completed reads.
            try
            {
                string full_stream_name = client_id + ".PULSE_HISTORY." + "get_history_event_log_request_completed";

                Stream write_history_complete_event_log_stream = StreamRepo.GetStream(full_stream_name);

                write_history_complete_event_log_stream.PushNew((sample) =>
                {
                    sample.Set(sample.EntryId("flag_value"), 0, t_start);
                });
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
            }
        }

        public EcTypes.ErrorStatus write_alerts_test_send_complete(string client_id, bool t_value)
        {
            // Pushing here also triggers the subscription set up in add_new_pulse_device, since
            // that rule reacts to writes on this stream.
            return write_ec_flag(client_id + ".PULSE_ALERTS.send_test_alert_complete", t_value);
        }

        //If this subscribers_values are saved, client must then
        //set the alerts_update flag to true so, elsewhere, the alerts can be
        //updated once we read back from pulse client.
        public EcTypes.ErrorStatus write_alerts_update(string client_id, bool t_value)
        {
            // Clearing runs before the flag is written; clear_stream is not wrapped, so a failure
            // there throws before request_alerts_from_service_flag is touched.
            string subscribers_stream_full_name = client_id + ".PULSE_ALERTS.alerts_subscribers";
            var subscribers_stream = StreamRepo.GetStream(subscribers_stream_full_name);

            //Clear out the list - if it doesn't clear everything will just be replicated
            //everytime we write new alerts.
            clear_stream(subscribers_stream_full_name);

            string full_stream_name = client_id + ".PULSE_ALERTS.request_alerts_from_service_flag";
            // Only the flag write's status is returned; the subscriber stream has already been
            // emptied by then.
            return write_ec_flag(full_stream_name, t_value);
        }


        public void write_alerts_subscribers(string client_id, List<AlertsSubscribers> subscribers_values)
        {
            // Holds the caller's list reference; a null list makes the foreach below throw, which
            // is caught and logged, yet the sent flag at the end is still written.
            alerts_to_save = subscribers_values;
            string subscribers_stream_full_name = client_id + ".PULSE_ALERTS.alerts_subscribers";

            //MUST clear the alerts steream - otherwise we will keep repeating our list on the
            //receiving end
            this.clear_stream(subscribers_stream_full_name);

            try
            {
                // One sample is pushed per subscriber in list order, into a stream cleared just
                // above, so afterwards it holds exactly this list.
                var subscribers_stream = StreamRepo.GetStream(subscribers_stream_full_name);               
                foreach (AlertsSubscribers subscriber in alerts_to_save)
                {
                    subscribers_stream.PushNew((sample) =>
                    {
                        sample.Set(sample.EntryId("firstName"), subscriber.firstName);
                        sample.Set(sample.EntryId("lastName"), subscriber.lastName);
                        sample.Set(sample.EntryId("phoneNumber"), subscriber.phoneNumber);
                        sample.Set(sample.EntryId("email"), subscriber.email);
                        // Only carrier and SMSProvider get null replaced by ""; the other string
                        // fields are passed through as they are.
                        sample.Set(sample.EntryId("carrier"), subscriber.carrier != null ? subscriber.carrier : "");
                        sample.Set(sample.EntryId("crashAlerts"), 0, subscriber.crashAlerts);
                        sample.Set(sample.EntryId("vibrationAlerts"), 0, subscriber.vibrationAlerts);
                        sample.Set(sample.EntryId("tempAlerts"), 0, subscriber.tempAlerts);
                        sample.Set(sample.EntryId("humidityAlerts"), 0, subscriber.humidityAlerts);
                        sample.Set(sample.EntryId("airpressureAlerts"), 0, subscriber.airPressureAlerts);
                        sample.Set(sample.EntryId("luminanceAlerts"), 0, subscriber.luminanceAlerts);
                        sample.Set(sample.EntryId("ignoreWarningEvents"), 0, subscriber.ignoreWarningEvents);
                        sample.Set(sample.EntryId("machineEvents"), 0, subscriber.machineEvents);
                        sample.Set(sample.EntryId("SMSProvider"), subscriber.SMSProvider != null ? subscriber.SMSProvider : "");
                        sample.Set(sample.EntryId("SMSAuthIdNexmo"), subscriber.SMSAuthIdNexmo);
                        sample.Set(sample.EntryId("SMSAuthTokenNexmo"), subscriber.SMSAuthTokenNexmo);
                        sample.Set(sample.EntryId("SMSPhoneNumberNexmo"), subscriber.SMSPhoneNumberNexmo);
                        sample.Set(sample.EntryId("SMSAuthIdTwilio"), subscriber.SMSAuthIdTwilio);
                        sample.Set(sample.EntryId("SMSAuthTokenTwilio"), subscriber.SMSAuthTokenTwilio);
                        sample.Set(sample.EntryId("SMSPhoneNumberTwilio"), subscriber.SMSPhoneNumberTwilio);                       
                    });
                }
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr(e.Message);
            }

            //After saving alert subscribers to the stream, we set this flag to true
            //so that elsewhere the service can pick up the change.
            var alert_flag_full_stream_name = client_id + ".PULSE_ALERTS.alerts_sent_from_gui_flag";
            // Written outside the try, so the sent flag is set to true even if pushing subscribers
            // failed part-way; its returned status is ignored.
            write_ec_flag(alert_flag_full_stream_name, true);
        }

        public bool IsAlertsDataReady(string client_id)
        {
            // Treats alerts_sent_from_service_flag as a one-shot signal: a true value is consumed
            // by writing false back, so a second call returns false until the flag is set to true
            // again.
            string full_stream_name = client_id + ".PULSE_ALERTS.alerts_sent_from_service_flag";
            bool alerts_ready = false;
            // A read failure leaves alerts_ready false, so errors are reported the same way as no
            // data.
            read_ec_flag(full_stream_name, out alerts_ready);

            if (alerts_ready == false)
            {
                return false;
            }

            bool t_value = false;
            // The status of this reset write is ignored; true is returned even if the flag could
            // not be cleared.
            write_ec_flag(full_stream_name, t_value);
            return alerts_ready;
        }

        public void write_send_test_alert(string client_id, bool t_value)
        {
            string full_stream_name = client_id + ".PULSE_ALERTS.send_test_alert";
            // The status of write_ec_flag is dropped, so the caller cannot see whether the trigger
            // was written.
            write_ec_flag(full_stream_name, t_value);
        }

        /// <summary>
        /// Called from send_test_complete_changed with the value just written to
        /// send_test_alert_complete.
        /// </summary>
        public delegate void OnSendCompleteEventHandler(bool send_status);
    }
}
