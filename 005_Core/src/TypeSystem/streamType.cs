/*
 * Wraps a native stream type, whose numbered entries define the samples of streams created with
 * it. Callers can remove an entry by id and count the entries. Wrappers are always borrowed, and
 * StreamTypeCollection hands them out.
 */
#region using
using System;
using System.Runtime.InteropServices;
#endregion
using edge_client.core.type_system;
public partial class StreamTypeHandle : System.IDisposable {
    private bool m_disposed;
    private bool m_hasOwnership;
    private unsafe edge_client.core.type_system.StreamType* m_obj;
    private void DisposeOnce() {
        if (!m_disposed) {
            ReleaseNative();
            m_disposed = true;
        }
    }
    internal unsafe edge_client.core.type_system.StreamType* NativeObject {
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
    protected unsafe StreamTypeHandle(edge_client.core.type_system.StreamType* obj) {
        m_disposed = false;
        m_hasOwnership = false;
        m_obj = obj;
        if (obj == null) {
            throw new System.ArgumentNullException("NativeWrapper: Native Object is null");
        }
    }
}
namespace Core.TypeSystem {
public class StreamType : StreamTypeHandle {
    /// <summary>
    /// Sample.EntryId treats a native id equal to this value as an unknown name. Because the field
    /// is a non-readonly static, any assignment changes that check for every sample.
    /// </summary>
    public static ushort invalidEntryId = 0;
    internal unsafe StreamType(edge_client.core.type_system.StreamType* streamType) : base(streamType){
    }
    public unsafe void Remove(ushort id) {
            Module1.ace(NativeObject, id);
    }
    public unsafe ushort GetNumEntries() {
    // Returned as a ushort, the same width as entry ids.
    return Module1.acg(NativeObject);
}
}
}
