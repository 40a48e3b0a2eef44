// Stand-in for the WMI types (System.Management) that the service's USB detection and hub port
// search use. Mono does not implement WMI (its System.Management throws NotImplementedException),
// and this machine has no Windows device tree to query: a search finds no instances and an event
// watcher never raises an event. The hub is then reached on the configured COM port
// (AllowDifferentCOMPort) instead of a detected one.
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

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        internal readonly List<ManagementObject> Items = new List<ManagementObject>();

        public int Count { get { return Items.Count; } }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// No WMI provider is here, so every query returns an empty collection.
    /// </summary>
    public class ManagementObjectSearcher : IDisposable
    {
        public ManagementObjectSearcher(string queryString)
        {
            QueryString = queryString;
        }

        public string QueryString { get; private set; }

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
    /// No device events arrive here, so Start only marks the watcher started.
    /// </summary>
    public class ManagementEventWatcher : IDisposable
    {
        public ManagementEventWatcher(WqlEventQuery query)
        {
            Query = query;
        }

        public WqlEventQuery Query { get; private set; }

        public bool IsStarted { get; private set; }

        public event EventArrivedEventHandler EventArrived;

        public void Start()
        {
            IsStarted = true;
        }

        public void Stop()
        {
            IsStarted = false;
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
