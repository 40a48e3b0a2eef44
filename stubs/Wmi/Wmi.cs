// Stand-in for the WMI types (System.Management) that the service's USB detection and hub port
// search use. Mono does not implement WMI (its System.Management throws NotImplementedException),
// and this machine has no Windows device tree to query: a search finds no instances, and an event
// watcher hears only what a device stand-in announces on UsbBus (the hub stand-in, when it reboots).
// The hub is reached on the configured COM port (AllowDifferentCOMPort) instead of a detected one.
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    public class WqlEventQuery
    {
        public WqlEventQuery(string queryOrEventClassName)
        {
            QueryString = queryOrEventClassName;
        }

        public string QueryString { get; private set; }
    }

    public class PropertyData
    {
        public string Name { get; internal set; }
        public object Value { get; internal set; }
    }

    public class PropertyDataCollection : IEnumerable
    {
        internal readonly List<PropertyData> Items = new List<PropertyData>();

        public int Count { get { return Items.Count; } }

        public PropertyData this[string propertyName]
        {
            get { return Items.Find(p => p.Name == propertyName); }
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    public class ManagementBaseObject
    {
        private readonly PropertyDataCollection _properties = new PropertyDataCollection();

        public PropertyDataCollection Properties { get { return _properties; } }

        public object this[string propertyName]
        {
            get
            {
                PropertyData data = _properties[propertyName];
                if (data == null) throw new ManagementException("Not found");
                return data.Value;
            }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
    }

    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        internal readonly List<ManagementObject> Items = new List<ManagementObject>();

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    /// <summary>
    /// No WMI provider is here, so every query returns an empty collection.
    /// </summary>
    public class ManagementObjectSearcher : IDisposable
    {
        public ManagementObjectSearcher(string queryString)
        {
        }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection();
        }

        public void Dispose()
        {
        }
    }

    public class EventArrivedEventArgs : EventArgs
    {
        internal EventArrivedEventArgs(ManagementBaseObject newEvent)
        {
            NewEvent = newEvent;
        }

        public ManagementBaseObject NewEvent { get; private set; }
    }

    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    /// <summary>
    /// Hears the events announced on UsbBus whose class its query names.
    /// </summary>
    public class ManagementEventWatcher
    {
        internal static readonly List<ManagementEventWatcher> Started = new List<ManagementEventWatcher>();

        public ManagementEventWatcher(WqlEventQuery query)
        {
            Query = query;
        }

        public WqlEventQuery Query { get; private set; }

        public event EventArrivedEventHandler EventArrived;

        public void Start()
        {
            lock (Started) Started.Add(this);
        }

        internal void Raise(ManagementBaseObject newEvent)
        {
            EventArrived?.Invoke(this, new EventArrivedEventArgs(newEvent));
        }
    }

    /// <summary>
    /// The machine's USB bus: a device stand-in announces here that it left
    /// (__InstanceDeletionEvent) or joined (__InstanceCreationEvent) the bus, and each started
    /// watcher whose query names that event class hears it on a worker thread, as from WMI.
    /// </summary>
    public static class UsbBus
    {
        public static void Announce(string eventClass, string deviceId, string description)
        {
            ManagementBaseObject device = new ManagementBaseObject();
            device.Properties.Items.Add(new PropertyData { Name = "DeviceID", Value = deviceId });
            device.Properties.Items.Add(new PropertyData { Name = "Description", Value = description });
            ManagementBaseObject newEvent = new ManagementBaseObject();
            newEvent.Properties.Items.Add(new PropertyData { Name = "TargetInstance", Value = device });
            List<ManagementEventWatcher> watchers;
            lock (ManagementEventWatcher.Started) watchers = ManagementEventWatcher.Started.FindAll(w => w.Query.QueryString.Contains(eventClass));
            foreach (ManagementEventWatcher watcher in watchers)
                Threading.ThreadPool.QueueUserWorkItem(_ => watcher.Raise(newEvent));
        }
    }
}
