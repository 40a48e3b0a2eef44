/*
 * Wraps a native group of stream type collections with two operations: clearing it and asking
 * whether it is empty. Both pass the pointer reinterpreted as edge_client.core.type_system.af*.
 * The handle underneath only borrows that pointer and throws ArgumentNullException if it is null.
 */
#region using
using System;
using System.Runtime.InteropServices;
#endregion
using edge_client.core.type_system;
public partial class StreamTypeCollectionGroupHandle : System.IDisposable {
    private bool m_disposed;
    /// <summary>
    /// Set to false by the sole constructor and never changed here.
    /// </summary>
    private bool m_hasOwnership;
    private unsafe edge_client.core.type_system.StreamTypeCollectionGroup* m_obj;
    private void DisposeOnce() {
        if (!m_disposed) {
            // ReleaseNative is the release step, reached from both dispose paths.
            ReleaseNative();
            m_disposed = true;
        }
    }
    internal unsafe edge_client.core.type_system.StreamTypeCollectionGroup* NativeObject {
        get {
            return m_obj;
        }
    }
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
        // With disposing true the once-only path runs. With disposing false the release step is
        // called directly on every call, with no guard.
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
    protected unsafe StreamTypeCollectionGroupHandle(edge_client.core.type_system.StreamTypeCollectionGroup* obj) {
        m_disposed = false;
        m_hasOwnership = false;
        m_obj = obj;
        if (obj == null) {
            throw new System.ArgumentNullException("NativeWrapper: Native Object is null");
        }
    }
}
namespace Core.TypeSystem {
public class StreamTypeCollectionGroup : StreamTypeCollectionGroupHandle {
    internal unsafe StreamTypeCollectionGroup(edge_client.core.type_system.StreamTypeCollectionGroup* streamTypeGroup) : base(streamTypeGroup){
    }
    public unsafe void Clear() {
            // Clear and IsEmpty reinterpret the same pointer, so both need the wrapper's native
            // group to still exist.
            Module1.aco((edge_client.core.type_system.af*)NativeObject);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public unsafe bool IsEmpty() {
    return Module1.acp((edge_client.core.type_system.af*)NativeObject);
}
}
}
