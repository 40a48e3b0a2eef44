/*
 * Wraps the native stream repository, which gives access to the root stream group,
 * whole-repository emptiness checks, clearing, and lookup of a stream by its dotted full name. The
 * handle either takes over an owned repository from a StreamRepositoryRef or borrows a raw
 * pointer. EdgeClient.GetStreamRepo takes the borrowed path. Each accessor builds a new wrapper on
 * every call.
 */
#region using
using System;
using System.Runtime.InteropServices;
#endregion
using std;
using edge_client.core.type_system;
public partial class StreamRepositoryHandle : System.IDisposable {
    private bool m_disposed;
    /// <summary>
    /// True only when the handle is built from a Ref; the raw-pointer constructor leaves it false.
    /// </summary>
    private bool m_hasOwnership;
    private unsafe edge_client.core.type_system.StreamRepository* m_obj;
    private void DisposeOnce() {
        if (!m_disposed) {
            // ReleaseNative is the release step, reached from both dispose paths.
            ReleaseNative();
            m_disposed = true;
        }
    }
    internal unsafe edge_client.core.type_system.StreamRepository* NativeObject {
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
    protected unsafe StreamRepositoryHandle(std.StreamRepositoryRef* obj) {
        m_disposed = false;
        m_hasOwnership = true;
            // Takes the pointer out of the Ref's first eight bytes and zeroes them, which moves
            // ownership into this handle. Unlike the raw-pointer constructor, a null pointer here
            // does not throw.
            edge_client.core.type_system.StreamRepository* t = (edge_client.core.type_system.StreamRepository*)*(long*)obj;
            *(long*)obj = 0L;
        m_obj = t;
    }
    protected unsafe StreamRepositoryHandle(edge_client.core.type_system.StreamRepository* obj) {
        m_disposed = false;
        m_hasOwnership = false;
        m_obj = obj;
        if (obj == null) {
            throw new System.ArgumentNullException("NativeWrapper: Native Object is null");
        }
    }
}
namespace Core.TypeSystem {
public class StreamRepository : StreamRepositoryHandle {
    internal unsafe StreamRepository(edge_client.core.type_system.StreamRepository* repo) : base(repo){
    }
    public unsafe StreamGroup GetRoot() {
    // A null root pointer would throw ArgumentNullException from StreamGroupHandle's constructor.
    return new StreamGroup(Module1.aby(NativeObject));
}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public unsafe bool IsEmpty() {
    return Module1.aca(NativeObject);
}
    public unsafe void Clear() {
            Module1.acb(NativeObject);
    }
    /// <summary>
    /// Finds a stream by its dotted name from the root, e.g. "client.PULSE_DATA.temp_sensor_1";
    /// the stream is borrowed. An unknown name throws StreamNotFoundException.
    /// </summary>
    public unsafe Stream GetStream(string fullName) {
    // The native lookup reports an unknown dotted name as a null pointer. It is turned here into
    // StreamNotFoundException before Stream's constructor could raise ArgumentNullException.
    edge_client.core.type_system.Stream* stream = Module1.StreamRepository_GetStream(NativeObject, fullName);
    if (stream == null) {
        throw new StreamNotFoundException("Stream not found: " + fullName);
    }
    return new Stream(stream);
}
}
}
