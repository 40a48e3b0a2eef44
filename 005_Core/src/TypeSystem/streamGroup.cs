#region using
using System;
using System.Runtime.InteropServices;
#endregion
using edge_client.core.type_system;
public partial class StreamGroupHandle : System.IDisposable {
    /// <summary>
    /// Borrowing wrapper around a native stream group; the group is never freed by this wrapper.
    /// </summary>
    private bool m_disposed;
    private bool m_hasOwnership;
    private unsafe edge_client.core.type_system.StreamGroup* m_obj;
    private void DisposeOnce() {
        if (!m_disposed) {
            // ReleaseNative is the release step; the finalizer calls it without the disposed guard, so it
            // must tolerate repeat calls.
            ReleaseNative();
            m_disposed = true;
        }
    }
    internal unsafe edge_client.core.type_system.StreamGroup* NativeObject {
        get {
            return m_obj;
        }
    }
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
        if (disposing) {
            DisposeOnce();
        } else {
            ReleaseNative();
        }
    }
    public void Dispose() {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Rejects a null group after storing it, so a failed construction leaves m_obj null.
    /// </summary>
    protected unsafe StreamGroupHandle(edge_client.core.type_system.StreamGroup* obj) {
        m_disposed = false;
        m_hasOwnership = false;
        m_obj = obj;
        if (obj == null) {
            throw new System.ArgumentNullException("NativeWrapper: Native Object is null");
        }
    }
}
namespace Core.TypeSystem {
public class StreamGroup : StreamGroupHandle {
    internal unsafe StreamGroup(edge_client.core.type_system.StreamGroup* streamGroup) : base(streamGroup){
    }
    public unsafe void Clear() {
            // The group pointer is reinterpreted as its raw form for the native clear call.
            Module1.abc((edge_client.core.type_system.StreamGroupRaw*)NativeObject);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public unsafe bool IsEmpty() {
    // Same raw reinterpretation is used to test for emptiness.
    return Module1.abd((edge_client.core.type_system.StreamGroupRaw*)NativeObject);
}
    /// <summary>
    /// Adds a child group, or returns the one already under that name.
    /// </summary>
    public unsafe StreamGroup AddGroup(string name) {
    return new StreamGroup(Module1.StreamGroup_AddGroup(NativeObject, name));
}
    /// <summary>
    /// An unknown name throws GroupNotFoundException.
    /// </summary>
    public unsafe StreamGroup GetGroup(string name) {
    edge_client.core.type_system.StreamGroup* group = Module1.StreamGroup_GetGroup(NativeObject, name);
    if (group == null) {
        throw new GroupNotFoundException("Group not found: " + name);
    }
    return new StreamGroup(group);
}
    /// <summary>
    /// An unknown name throws StreamNotFoundException.
    /// </summary>
    public unsafe Stream Get(string streamName) {
    edge_client.core.type_system.Stream* stream = Module1.StreamGroup_Get(NativeObject, streamName);
    if (stream == null) {
        throw new StreamNotFoundException("Stream not found: " + streamName);
    }
    return new Stream(stream);
}
    /// <summary>
    /// The group takes the stream over. When the name is taken, the stream already there stays and
    /// the given one remains the caller's.
    /// </summary>
    public unsafe void AddStream(string name, Stream stream) {
            if (Module1.StreamGroup_AddStream(NativeObject, name, stream.NativeObject)) {
                stream.TransferOwnership();
            }
    }
}
}
