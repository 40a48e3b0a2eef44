// Stand-in for the native edge-client library: the native types 005 (Core) points at. Each is an
// unmanaged block holding one GCHandle to the managed object that does the work (see NativeObject);
// the std.*Ref types are the owning slots 005 reads a pointer from and zeroes.
using System;

namespace std
{
    public struct EdgeClientRef { public IntPtr p; }
    public struct MessageRef { public IntPtr p; }
    public struct ServiceRepositoryRef { public IntPtr p; }
    public struct StreamRef { public IntPtr p; }
    public struct StreamRepositoryRef { public IntPtr p; }
    public struct VersionRef { public IntPtr p; }
}

namespace edge_client.core
{
    public struct EdgeClient { public IntPtr h; }
    /// <summary>Called with a pointer to the client's new state.</summary>
    public unsafe delegate void StateCallback(int* state);
}

namespace edge_client.core.services
{
    public struct IMethod { public IntPtr h; }
    public struct IService { public IntPtr h; }
    public struct ServiceRepository { public IntPtr h; }
}

namespace edge_client.core.type_system
{
    public struct Sample { public IntPtr h; }
    public struct Stream { public IntPtr h; }
    public struct StreamGroup { public IntPtr h; }
    public struct StreamGroupRaw { public IntPtr h; }
    public struct StreamRepository { public IntPtr h; }
    public struct StreamType { public IntPtr h; }
    public struct StreamTypeCollection { public IntPtr h; }
    public struct StreamTypeCollectionGroup { public IntPtr h; }
    public struct StreamTypeRepository { public IntPtr h; }
    /// <summary>Raw form of a StreamTypeCollectionGroup.</summary>
    public struct af { public IntPtr h; }
    /// <summary>A sample pointer is valid only while the callback that receives it runs.</summary>
    public unsafe delegate void SampleCallback(Sample* sample);
    public unsafe delegate void SamplesCallback(Sample*[] samples);
}

namespace edge_client.utils
{
    public struct Version { public IntPtr h; }
    public struct StreamTypeCollectionRaw { public IntPtr h; }
}

namespace Poco
{
    public struct Logger { public IntPtr h; }
    public struct Message
    {
        public IntPtr h;
        public enum Priority { PRIO_FATAL = 1, PRIO_CRITICAL, PRIO_ERROR, PRIO_WARNING, PRIO_NOTICE, PRIO_INFORMATION, PRIO_DEBUG, PRIO_TRACE }
    }
}
