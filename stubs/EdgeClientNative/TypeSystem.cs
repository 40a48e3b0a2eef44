// Stand-in for the native edge-client library: its type system in process. Stream types are
// versioned collections of named entries (ids from 1; 0 is invalid); streams are bounded rings of
// samples in a tree of groups; subscribers hear of writes and value changes; proxies (Services.cs)
// carry a stream's samples to the broker and back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace EdgeClientNative
{
    /// <summary>
    /// A managed object behind a native pointer: the pointer is an unmanaged block holding a
    /// GCHandle to the object, so it stays the same for the object's life and Module1.delete frees it.
    /// </summary>
    public abstract unsafe class NativeObject
    {
        private IntPtr m_block;

        internal IntPtr Ptr
        {
            get
            {
                lock (this)
                {
                    if (m_block == IntPtr.Zero)
                    {
                        m_block = Marshal.AllocHGlobal(IntPtr.Size);
                        *(IntPtr*)m_block = GCHandle.ToIntPtr(GCHandle.Alloc(this));
                    }
                    return m_block;
                }
            }
        }

        internal void* P { get { return (void*)Ptr; } }

        internal static T Of<T>(void* p) where T : NativeObject
        {
            return p == null ? null : (T)GCHandle.FromIntPtr(*(IntPtr*)p).Target;
        }

        /// <summary>Frees the block; the object may be handed out again under a new pointer.</summary>
        internal void Release()
        {
            lock (this)
            {
                if (m_block == IntPtr.Zero) return;
                GCHandle.FromIntPtr(*(IntPtr*)m_block).Free();
                Marshal.FreeHGlobal(m_block);
                m_block = IntPtr.Zero;
            }
        }

        /// <summary>What the native destructor does before the memory goes.</summary>
        internal virtual void Destroy() { }
    }

    public enum EntryKind : byte { String = (byte)'s', Int8 = (byte)'c', Int32 = (byte)'i', Float = (byte)'f', Bool = (byte)'b' }

    public sealed class StreamTypeImpl : NativeObject
    {
        internal readonly string Name;
        internal readonly List<KeyValuePair<string, EntryKind>> Entries = new List<KeyValuePair<string, EntryKind>>();

        internal StreamTypeImpl(string name) { Name = name; }

        /// <summary>Entry id of a name, 0 when the type has no such entry.</summary>
        internal ushort EntryId(string name)
        {
            for (int i = 0; i < Entries.Count; i++)
                if (Entries[i].Key == name) return (ushort)(i + 1);
            return 0;
        }

        internal void Remove(ushort id)
        {
            if (id >= 1 && id <= Entries.Count) Entries[id - 1] = new KeyValuePair<string, EntryKind>(null, 0);
        }

        internal ushort NumEntries()
        {
            ushort n = 0;
            foreach (var e in Entries) if (e.Key != null) n++;
            return n;
        }
    }

    /// <summary>The versions of one stream type, newest last; also reached as StreamTypeCollectionRaw.</summary>
    public sealed class StreamTypeCollectionImpl : NativeObject
    {
        internal readonly List<StreamTypeImpl> Versions = new List<StreamTypeImpl>();

        internal StreamTypeImpl Latest { get { lock (Versions) return Versions.Count == 0 ? null : Versions[Versions.Count - 1]; } }

        internal StreamTypeImpl PushNew()
        {
            lock (Versions)
            {
                var latest = Versions[Versions.Count - 1];
                var next = new StreamTypeImpl(latest.Name);
                next.Entries.AddRange(latest.Entries);
                Versions.Add(next);
                return next;
            }
        }

        internal void PopLatest() { lock (Versions) if (Versions.Count > 0) Versions.RemoveAt(Versions.Count - 1); }
    }

    /// <summary>
    /// The stream types every client knows, by name (the type catalogue the edge clients share).
    /// Also the StreamTypeCollectionGroup (raw form af).
    /// </summary>
    public sealed class StreamTypeRepositoryImpl : NativeObject
    {
        // name: kind entry, ... with kinds s string, c int8, i int32, f float, b bool
        private static readonly string[] Catalogue =
        {
            "ClientInfo: s ClientName, s Vendor",
            "BaseClientInfo: s ClientId",
            "HeartBeatSrv.ClientInfo: s ClientId, s ClientName",
            "MQTTService.OnlineStatus: c Status",
            "MQTTService.ProxyParams: s stream_name, i topic_qos, b retained, b is_write_only, s rule",
            "PulseEvent: i EventID, s Timestamp, s EventDescription, s Param0, s Param1, s Param2, s Param3",
            "GenericBool: s Timestamp, b Value",
            "GenericString: s Timestamp, s Value",
            "GenericInt32: s Timestamp, i Value",
            "GenericFloat: s Timestamp, f Value",
            "GenericBoolFlag: b flag_value",
            "TData: f temp_value_celsius, i status, s Timestamp",
            "HData: f humidity_value_percentage, i status, s Timestamp",
            "LData: f luminance_value_lumens, i status, s Timestamp",
            "PData: f pressure_value_psi, i status, s Timestamp",
            "GData: f vector_value, f x_axis_value, f y_axis_value, f z_axis_value, i status, s Timestamp",
            "UData: i system_status_value, s status_message, s Timestamp",
            "TempSensorSettings: f high_critical, f low_critical, f high_warning, f low_warning, f 1_hour_swing, f 24_hour_swing, i update_rate_seconds",
            "HumiditySensorSettings: f high_critical, f low_critical, f high_warning, f low_warning, i update_rate_seconds",
            "PressureSensorSettings: f high_critical, f low_critical, f high_warning, f low_warning, i update_rate_seconds",
            "LightSensorSettings: f high_critical, f low_critical, f high_warning, f low_warning, i update_rate_seconds",
            "AccelSensorSettings: f critical, f warning, i update_rate_seconds",
            "SystemSettings: i clear_timeout_accel_1_seconds, i database_mgmt_compress_days, i database_mgmt_delete_days, i range_finder_range_cm, i range_finder_timeout_seconds, i serial_port_number, s machine_location, s machine_serial, s machine_type, b air_pressure_sensor_installed, b crash_sensor_installed, b luminance_sensor_installed, b proximity_sensor_installed",
            "AdvancedSettings: b enable_miniview_popup, b enable_pcdmis_automation, b enable_splash_screen, b enable_debug_logging, b notifications_enabled, s firmware_version, s notification_email_address, s notification_email_password, s notification_smtp_server, s log_file_directory, s application_log_zones, s language, s password, i notification_smtp_server_port",
            "RebootHub: b reboot_hub_flag",
            "ZeroSensors: b zero_sensors_flag",
            "SensorConfiguration: i accel_sensor_count, i als_sensor_count, i humidity_sensor_count, i temp_sensor_count, i pressure_sensor_count",
            "GetHistoryDataRequestParams: i density, i sensor_id, i sensor_type, s start_time, s end_time, s machine_id",
            "GetHistoryDataRequestResults: i error_code, i samples_read, s error_message",
            "StandardSensorData: f value, i status, s Timestamp",
            "AlertsSubscribers: s firstName, s lastName, s phoneNumber, s email, s carrier, s SMSProvider, s SMSAuthIdNexmo, s SMSAuthTokenNexmo, s SMSPhoneNumberNexmo, s SMSAuthIdTwilio, s SMSAuthTokenTwilio, s SMSPhoneNumberTwilio, b crashAlerts, b vibrationAlerts, b tempAlerts, b humidityAlerts, b airpressureAlerts, b luminanceAlerts, b ignoreWarningEvents, b machineEvents",
            "AlertsProviders: s email, s carrier, s phoneNumberFormat, i phoneNumberLength",
            "GenericRequestStatus: b status, i ErrorID, s ErrorMessage",
        };

        private readonly Dictionary<string, StreamTypeCollectionImpl> m_types = new Dictionary<string, StreamTypeCollectionImpl>();

        internal StreamTypeRepositoryImpl()
        {
            foreach (string line in Catalogue)
            {
                int colon = line.IndexOf(':');
                var type = new StreamTypeImpl(line.Substring(0, colon));
                foreach (string entry in line.Substring(colon + 1).Split(','))
                {
                    string e = entry.Trim();
                    type.Entries.Add(new KeyValuePair<string, EntryKind>(e.Substring(2), (EntryKind)(byte)e[0]));
                }
                var collection = new StreamTypeCollectionImpl();
                collection.Versions.Add(type);
                m_types[type.Name] = collection;
            }
        }

        internal StreamTypeCollectionImpl Get(string name)
        {
            lock (m_types)
            {
                StreamTypeCollectionImpl c;
                return m_types.TryGetValue(name, out c) ? c : null;
            }
        }

        internal void Clear() { lock (m_types) m_types.Clear(); }
        internal bool IsEmpty() { lock (m_types) return m_types.Count == 0; }
    }

    /// <summary>One sample: a value per entry of its type, strings "\0" until set.</summary>
    public sealed class SampleImpl : NativeObject
    {
        internal readonly StreamTypeImpl Type;
        internal readonly object[] Values;
        internal int Holders;

        internal SampleImpl(StreamTypeImpl type)
        {
            Type = type;
            Values = new object[type.Entries.Count];
            for (int i = 0; i < Values.Length; i++) Values[i] = Default(type.Entries[i].Value);
        }

        private static object Default(EntryKind kind)
        {
            switch (kind)
            {
                case EntryKind.String: return "\0";
                case EntryKind.Int8: return (sbyte)0;
                case EntryKind.Int32: return 0;
                case EntryKind.Float: return 0f;
                default: return false;
            }
        }

        /// <summary>0 set; 1 no such entry or index; 2 the value does not fit the entry's kind.</summary>
        internal int Set(ushort id, uint idx, object value)
        {
            if (id < 1 || id > Values.Length || idx != 0 || Type.Entries[id - 1].Key == null) return 1;
            switch (Type.Entries[id - 1].Value)
            {
                case EntryKind.String: if (value != null && !(value is string)) return 2; break;
                case EntryKind.Bool: if (!(value is bool)) return 2; break;
                case EntryKind.Int32: if (!(value is int)) return 2; break;
                case EntryKind.Int8:
                    if (value is int && (int)value >= sbyte.MinValue && (int)value <= sbyte.MaxValue) value = (sbyte)(int)value;
                    else if (!(value is sbyte)) return 2;
                    break;
                case EntryKind.Float:
                    if (value is double) value = (float)(double)value;
                    else if (!(value is float)) return 2;
                    break;
            }
            Values[id - 1] = value ?? "\0";
            return 0;
        }

        internal int Get(ushort id, uint idx, EntryKind kind, out object value)
        {
            value = null;
            if (id < 1 || id > Values.Length || idx != 0 || Type.Entries[id - 1].Key == null) return 1;
            if (Type.Entries[id - 1].Value != kind) return 2;
            value = Values[id - 1];
            return 0;
        }

        internal bool SameValues(SampleImpl other)
        {
            if (other == null || other.Values.Length != Values.Length) return false;
            for (int i = 0; i < Values.Length; i++)
                if (!Equals(Values[i], other.Values[i])) return false;
            return true;
        }

        internal void Write(BinaryWriter w)
        {
            w.Write((ushort)Values.Length);
            for (int i = 0; i < Values.Length; i++)
            {
                w.Write(Type.Entries[i].Key ?? "");
                w.Write((byte)Type.Entries[i].Value);
                switch (Type.Entries[i].Value)
                {
                    case EntryKind.String: w.Write((string)Values[i]); break;
                    case EntryKind.Int8: w.Write((sbyte)Values[i]); break;
                    case EntryKind.Int32: w.Write((int)Values[i]); break;
                    case EntryKind.Float: w.Write((float)Values[i]); break;
                    default: w.Write((bool)Values[i]); break;
                }
            }
        }

        /// <summary>Takes the entries of a sample written by Write, by name; others stay as they are.</summary>
        internal void Read(BinaryReader r)
        {
            int n = r.ReadUInt16();
            for (int i = 0; i < n; i++)
            {
                string name = r.ReadString();
                object value;
                switch ((EntryKind)r.ReadByte())
                {
                    case EntryKind.String: value = r.ReadString(); break;
                    case EntryKind.Int8: value = r.ReadSByte(); break;
                    case EntryKind.Int32: value = r.ReadInt32(); break;
                    case EntryKind.Float: value = r.ReadSingle(); break;
                    default: value = r.ReadBoolean(); break;
                }
                ushort id = Type.EntryId(name);
                if (id != 0) Set(id, 0, value);
            }
        }
    }

    /// <summary>A bounded ring of samples with subscribers and the proxies that carry it.</summary>
    public sealed unsafe class StreamImpl : NativeObject
    {
        internal const int ChangeValueChanged = 0, ChangeWrite = 1;
        internal const uint ClearData = 1, ClearSubscriptions = 2, ClearWriters = 4;

        internal readonly StreamTypeImpl Type;
        internal readonly int MaxSamples;
        private readonly LinkedList<SampleImpl> m_samples = new LinkedList<SampleImpl>();
        private readonly List<KeyValuePair<int, edge_client.core.type_system.SampleCallback>> m_subs = new List<KeyValuePair<int, edge_client.core.type_system.SampleCallback>>();
        internal readonly List<Proxy> Proxies = new List<Proxy>();

        internal StreamImpl(StreamTypeImpl type, int maxSamples) { Type = type; MaxSamples = maxSamples; }

        /// <summary>Pushes a sample filled by fill (locally) or by an arriving message (remote).</summary>
        internal void PushNew(Action<SampleImpl> fill, Proxy from)
        {
            var sample = new SampleImpl(Type);
            fill(sample);
            bool changed;
            lock (m_samples)
            {
                changed = m_samples.Count == 0 || !sample.SameValues(m_samples.Last.Value);
                m_samples.AddLast(sample);
                while (m_samples.Count > MaxSamples) m_samples.RemoveFirst();
            }
            foreach (var sub in Subscribers())
            {
                if (sub.Key == ChangeWrite || (sub.Key == ChangeValueChanged && changed))
                {
                    try { Hand(sample, sub.Value); }
                    catch (Exception e) { Console.Error.WriteLine("edge client: subscriber failed: " + e.Message); }
                }
            }
            if (from == null)
                foreach (var proxy in ProxyList()) proxy.Publish(sample);
        }

        /// <summary>Hands a sample to a callback; its pointer lives while any callback holds it.</summary>
        internal static void Hand(SampleImpl sample, edge_client.core.type_system.SampleCallback callback)
        {
            edge_client.core.type_system.Sample* p;
            lock (sample) { sample.Holders++; p = (edge_client.core.type_system.Sample*)sample.P; }
            try { callback(p); }
            finally { Drop(sample); }
        }

        internal static void Drop(SampleImpl sample)
        {
            lock (sample) if (--sample.Holders == 0) sample.Release();
        }

        internal SampleImpl Latest() { lock (m_samples) return m_samples.Count == 0 ? null : m_samples.Last.Value; }
        internal List<SampleImpl> All() { lock (m_samples) return new List<SampleImpl>(m_samples); }
        internal bool IsEmpty() { lock (m_samples) return m_samples.Count == 0; }
        internal void PopLatest() { lock (m_samples) if (m_samples.Count > 0) m_samples.RemoveLast(); }

        internal void Subscribe(int changeType, edge_client.core.type_system.SampleCallback callback)
        {
            lock (m_subs) m_subs.Add(new KeyValuePair<int, edge_client.core.type_system.SampleCallback>(changeType, callback));
        }

        private List<KeyValuePair<int, edge_client.core.type_system.SampleCallback>> Subscribers()
        {
            lock (m_subs) return new List<KeyValuePair<int, edge_client.core.type_system.SampleCallback>>(m_subs);
        }

        internal List<Proxy> ProxyList() { lock (Proxies) return new List<Proxy>(Proxies); }

        /// <summary>DATA drops the samples, SUBSCRIPTIONS the subscribers, WRITERS the samples here
        /// and in every copy of the stream its proxies reach.</summary>
        internal void Clear(uint flags, Proxy from)
        {
            if ((flags & (ClearData | ClearWriters)) != 0) lock (m_samples) m_samples.Clear();
            if ((flags & ClearSubscriptions) != 0) lock (m_subs) m_subs.Clear();
            if ((flags & ClearWriters) != 0 && from == null)
                foreach (var proxy in ProxyList()) proxy.PublishClear();
        }
    }

    /// <summary>A named group of groups and streams; the root group is the stream repository's.</summary>
    public sealed class StreamGroupImpl : NativeObject
    {
        private readonly Dictionary<string, StreamGroupImpl> m_groups = new Dictionary<string, StreamGroupImpl>();
        private readonly Dictionary<string, StreamImpl> m_streams = new Dictionary<string, StreamImpl>();

        internal StreamGroupImpl AddGroup(string name)
        {
            lock (this)
            {
                StreamGroupImpl g;
                if (!m_groups.TryGetValue(name, out g)) m_groups[name] = g = new StreamGroupImpl();
                return g;
            }
        }

        internal StreamGroupImpl GetGroup(string name)
        {
            lock (this) { StreamGroupImpl g; return m_groups.TryGetValue(name, out g) ? g : null; }
        }

        internal StreamImpl Get(string name)
        {
            lock (this) { StreamImpl s; return m_streams.TryGetValue(name, out s) ? s : null; }
        }

        /// <summary>False when the name is taken; the stream already there stays.</summary>
        internal bool AddStream(string name, StreamImpl stream)
        {
            lock (this)
            {
                if (m_streams.ContainsKey(name)) return false;
                m_streams[name] = stream;
                return true;
            }
        }

        internal void Clear() { lock (this) { m_groups.Clear(); m_streams.Clear(); } }
        internal bool IsEmpty() { lock (this) return m_groups.Count == 0 && m_streams.Count == 0; }
    }

    public sealed class StreamRepositoryImpl : NativeObject
    {
        internal readonly StreamGroupImpl Root = new StreamGroupImpl();

        /// <summary>Finds "group.group.stream" from the root; null when any part is missing.</summary>
        internal StreamImpl GetStream(string fullName)
        {
            string[] parts = fullName.Split('.');
            StreamGroupImpl group = Root;
            for (int i = 0; i < parts.Length - 1 && group != null; i++) group = group.GetGroup(parts[i]);
            return group == null ? null : group.Get(parts[parts.Length - 1]);
        }
    }
}
