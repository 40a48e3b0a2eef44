// Stand-in for the native edge-client library: the client itself (ini, state, heartbeat) and its
// MQTTService, whose AddProxy binds a stream to the broker topic named after the stream: samples
// pushed here are published (retained where asked), samples arriving on the topic are pushed here.
// Settings and configuration streams hold a state that is written only when it changes: a reader
// binding one of another client's, not retained, asks that client, the owner named first in the
// topic, for its current sample, and holds it before AddProxy returns.
// The broker is the local mosquitto; host and port come from the ini's BrokerHost and BrokerPort
// (127.0.0.1 and 1883 when absent).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using EdgeClientNative.Mqtt;

namespace EdgeClientNative
{
    public sealed class MethodImpl : NativeObject
    {
        /// <summary>Runs the method; returns null or the reason it failed.</summary>
        internal readonly Func<StreamGroupImpl, List<StreamImpl>, List<StreamImpl>, string> Execute;
        internal MethodImpl(Func<StreamGroupImpl, List<StreamImpl>, List<StreamImpl>, string> execute) { Execute = execute; }
    }

    public sealed class ServiceImpl : NativeObject
    {
        internal readonly StreamGroupImpl State = new StreamGroupImpl();
        internal readonly Dictionary<string, MethodImpl> Methods = new Dictionary<string, MethodImpl>();
    }

    public sealed class ServiceRepositoryImpl : NativeObject
    {
        internal readonly Dictionary<string, ServiceImpl> Services = new Dictionary<string, ServiceImpl>();
    }

    /// <summary>One stream bound to one topic.</summary>
    public sealed class Proxy
    {
        private const byte KindSample = 0, KindClear = 1, KindRequest = 2, KindCurrent = 3;
        private const int CurrentWaitMs = 1000;
        private readonly ManualResetEvent m_current = new ManualResetEvent(false);
        internal readonly ClientImpl Client;
        internal readonly StreamImpl Stream;
        internal readonly string Topic;
        internal readonly bool Retained, WriteOnly;

        internal Proxy(ClientImpl client, StreamImpl stream, string topic, bool retained, bool writeOnly)
        {
            Client = client; Stream = stream; Topic = topic; Retained = retained; WriteOnly = writeOnly;
        }

        internal void Publish(SampleImpl sample) { Client.Send(Topic, Encode(KindSample, null, sample), Retained); }
        internal void PublishClear() { Client.Send(Topic, Encode(KindClear, null, null), Retained); }

        /// <summary>Asks the owner for its current sample and waits until it is here or a second has passed.</summary>
        internal void RequestCurrent()
        {
            Client.Send(Topic, Encode(KindRequest, null, null), false);
            m_current.WaitOne(CurrentWaitMs);
        }

        /// <summary>Payload: kind, sending client instance, for an owner's answer the asking instance
        /// and whether a sample follows, then the sample's named entries.</summary>
        private byte[] Encode(byte kind, string target, SampleImpl sample)
        {
            var ms = new MemoryStream();
            using (var w = new BinaryWriter(ms, Encoding.UTF8))
            {
                w.Write(kind);
                w.Write(Client.InstanceId);
                if (target != null)
                {
                    w.Write(target);
                    w.Write(sample != null);
                }
                if (sample != null) sample.Write(w);
            }
            return ms.ToArray();
        }

        /// <summary>Applies what arrived on the topic; our own messages coming back are skipped, and
        /// an owner's answer is taken only by the instance that asked.</summary>
        internal void Apply(byte[] payload)
        {
            var r = new BinaryReader(new MemoryStream(payload), Encoding.UTF8);
            byte kind = r.ReadByte();
            string sender = r.ReadString();
            if (sender == Client.InstanceId) return;
            if (kind == KindRequest)
            {
                if (Client.Owns(Topic)) Client.Send(Topic, Encode(KindCurrent, sender, Stream.Latest()), false);
                return;
            }
            if (WriteOnly) return;
            if (kind == KindCurrent)
            {
                if (r.ReadString() != Client.InstanceId) return;
                if (r.ReadBoolean()) Stream.PushNew(s => s.Read(r), this);
                m_current.Set();
            }
            else if (kind == KindClear) Stream.Clear(StreamImpl.ClearData, this);
            else Stream.PushNew(s => s.Read(r), this);
        }
    }

    public sealed unsafe class ClientImpl : NativeObject
    {
        internal const int StateNotInitialized = 0, StateInitialized = 1, StateShutDown = 2;
        private const int HeartbeatMs = 2000;

        internal readonly StreamTypeRepositoryImpl Types = new StreamTypeRepositoryImpl();
        internal readonly StreamRepositoryImpl Streams = new StreamRepositoryImpl();
        internal readonly ServiceRepositoryImpl Services = new ServiceRepositoryImpl();
        internal readonly string InstanceId = Guid.NewGuid().ToString();
        internal int State = StateNotInitialized;
        internal edge_client.core.StateCallback StateCallback;

        private readonly Dictionary<string, List<Proxy>> m_topics = new Dictionary<string, List<Proxy>>();
        private readonly object m_connectLock = new object();
        private volatile MqttClient m_mqtt;
        private string m_host = "127.0.0.1";
        private int m_port = 1883;
        private Timer m_heartbeat;
        private StreamImpl m_onlineStatus, m_heartbeatStream;
        private string m_clientId, m_clientName;

        internal ClientImpl()
        {
            var mqttService = new ServiceImpl();
            mqttService.Methods["AddProxy"] = new MethodImpl(AddProxy);
            m_onlineStatus = new StreamImpl(Types.Get("MQTTService.OnlineStatus").Latest, 10);
            mqttService.State.AddStream("online_status", m_onlineStatus);
            Services.Services["MQTTService"] = mqttService;
        }

        /// <summary>Reads the [EdgeClient] section, builds the client's own streams and joins the
        /// broker (retried by the heartbeat while it is away). Returns null or the reason it failed.</summary>
        internal string Init(string iniPath)
        {
            if (State != StateNotInitialized) return "edge client already initialized";
            var ini = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                foreach (string line in File.ReadAllLines(iniPath))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0) ini[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
            catch (Exception e) { return "cannot read " + iniPath + ": " + e.Message; }
            if (!ini.TryGetValue("ClientId", out m_clientId) || m_clientId.Length == 0) return "no ClientId in " + iniPath;
            if (!ini.TryGetValue("ClientName", out m_clientName) || m_clientName.Length == 0) return "no ClientName in " + iniPath;
            string value;
            if (ini.TryGetValue("BrokerHost", out value) && value.Length > 0) m_host = value;
            if (ini.TryGetValue("BrokerPort", out value) && !int.TryParse(value, out m_port)) return "BrokerPort is not a number in " + iniPath;

            var baseInfo = new StreamImpl(Types.Get("BaseClientInfo").Latest, 10);
            Streams.Root.AddStream("BaseClientInfo", baseInfo);
            baseInfo.PushNew(s => s.Set(s.Type.EntryId("ClientId"), 0, m_clientId), null);
            var info = new StreamImpl(Types.Get("ClientInfo").Latest, 10);
            Streams.Root.AddGroup(m_clientId).AddStream("ClientInfo", info);
            info.PushNew(s => s.Set(s.Type.EntryId("ClientName"), 0, m_clientName), null);
            m_heartbeatStream = new StreamImpl(Types.Get("HeartBeatSrv.ClientInfo").Latest, 10);
            Streams.Root.AddGroup("HeartBeatSrv").AddStream("client_info", m_heartbeatStream);
            Bind(new Proxy(this, m_heartbeatStream, "HeartBeatSrv.client_info", false, false));

            Connect();
            m_heartbeat = new Timer(_ => Heartbeat(), null, 0, HeartbeatMs);
            SetState(StateInitialized);
            return null;
        }

        internal string Shutdown()
        {
            if (State != StateInitialized) return "edge client is not initialized";
            if (m_heartbeat != null) m_heartbeat.Dispose();
            lock (m_connectLock)
            {
                if (m_mqtt != null) m_mqtt.Dispose();
                m_mqtt = null;
            }
            SetOnline(false);
            SetState(StateShutDown);
            return null;
        }

        internal override void Destroy() { if (State == StateInitialized) Shutdown(); }

        private void SetState(int state)
        {
            State = state;
            var callback = StateCallback;
            if (callback != null) callback(&state);
        }

        private void SetOnline(bool online)
        {
            m_onlineStatus.PushNew(s => s.Set(s.Type.EntryId("Status"), 0, online ? 1 : 0), null);
        }

        private void Heartbeat()
        {
            if (State != StateInitialized) return;
            Connect();
            m_heartbeatStream.PushNew(s =>
            {
                s.Set(s.Type.EntryId("ClientId"), 0, m_clientId);
                s.Set(s.Type.EntryId("ClientName"), 0, m_clientName);
            }, null);
        }

        /// <summary>Joins the broker when not joined, subscribing to every proxied topic. No lock is
        /// held while waiting on the broker, as arriving messages may publish from the reader thread.</summary>
        private void Connect()
        {
            lock (m_connectLock)
            {
                if (m_mqtt != null && m_mqtt.IsConnected) return;
                var old = m_mqtt;
                m_mqtt = null;
                if (old != null) old.Dispose();
                var mqtt = new MqttClient(m_host, m_port, InstanceId);
                try
                {
                    mqtt.MessageReceived += OnMessage;
                    mqtt.Disconnected += () => SetOnline(false);
                    mqtt.Connect(30);
                    m_mqtt = mqtt;
                    foreach (string topic in Topics()) mqtt.Subscribe(topic);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("edge client: broker " + m_host + ":" + m_port + " not reached: " + e.Message);
                    m_mqtt = null;
                    mqtt.Dispose();
                    return;
                }
            }
            SetOnline(true);
        }

        private List<string> Topics() { lock (m_topics) return new List<string>(m_topics.Keys); }

        /// <summary>A stream's topic starts with the id of the client whose stream it is.</summary>
        internal bool Owns(string topic) { return topic.StartsWith(m_clientId + "."); }

        private static bool HoldsState(string topic) { return topic.Contains(".PULSE_SETTINGS.") || topic.Contains(".PULSE_CONFIGURATION."); }

        internal void Send(string topic, byte[] payload, bool retain)
        {
            var mqtt = m_mqtt;
            if (mqtt == null || !mqtt.IsConnected) return;
            try { mqtt.Publish(topic, payload, retain); }
            catch (Exception e) { Console.Error.WriteLine("edge client: publish to " + topic + " failed: " + e.Message); }
        }

        private void OnMessage(string topic, byte[] payload)
        {
            List<Proxy> proxies;
            lock (m_topics)
            {
                if (!m_topics.TryGetValue(topic, out proxies)) return;
                proxies = new List<Proxy>(proxies);
            }
            foreach (var proxy in proxies)
            {
                try { proxy.Apply(payload); }
                catch (Exception e) { Console.Error.WriteLine("edge client: message on " + topic + " dropped: " + e.Message); }
            }
        }

        /// <summary>False when the stream is already bound to the topic.</summary>
        private bool Bind(Proxy proxy)
        {
            bool newTopic;
            lock (m_topics)
            {
                List<Proxy> list;
                newTopic = !m_topics.TryGetValue(proxy.Topic, out list);
                if (newTopic) m_topics[proxy.Topic] = list = new List<Proxy>();
                foreach (var p in list) if (p.Stream == proxy.Stream) return false;
                list.Add(proxy);
            }
            lock (proxy.Stream.Proxies) proxy.Stream.Proxies.Add(proxy);
            var mqtt = m_mqtt;
            if (newTopic && mqtt != null && mqtt.IsConnected) mqtt.Subscribe(proxy.Topic);
            return true;
        }

        /// <summary>MQTTService.AddProxy: inputs are the ProxyParams stream and the stream to carry.</summary>
        private string AddProxy(StreamGroupImpl state, List<StreamImpl> inputs, List<StreamImpl> outputs)
        {
            if (inputs.Count < 2 || inputs[0] == null || inputs[1] == null) return "AddProxy needs the ProxyParams stream and the stream to proxy";
            SampleImpl param = inputs[0].Latest();
            if (param == null || param.Type.Name != "MQTTService.ProxyParams") return "AddProxy: no ProxyParams sample";
            string topic = (string)param.Values[param.Type.EntryId("stream_name") - 1];
            if (topic == "\0" || topic.Length == 0) return "AddProxy: no stream_name";
            var proxy = new Proxy(this, inputs[1], topic,
                (bool)param.Values[param.Type.EntryId("retained") - 1],
                (bool)param.Values[param.Type.EntryId("is_write_only") - 1]);
            var mqtt = m_mqtt;
            if (Bind(proxy) && HoldsState(topic) && !proxy.Retained && !proxy.WriteOnly && !Owns(topic) && mqtt != null && mqtt.IsConnected)
                proxy.RequestCurrent();
            return null;
        }
    }

    /// <summary>Poco's logger: a level (1 fatal .. 8 trace) that each query compares against.</summary>
    public sealed class LoggerImpl : NativeObject
    {
        internal static readonly LoggerImpl Root = new LoggerImpl();
        internal int Level = (int)Poco.Message.Priority.PRIO_INFORMATION;
    }

    public sealed class MessageImpl : NativeObject
    {
        internal Poco.Message.Priority Priority = Poco.Message.Priority.PRIO_INFORMATION;
        internal string Text = "";
    }
}
