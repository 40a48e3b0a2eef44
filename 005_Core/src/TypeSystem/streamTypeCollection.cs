/*
 * Wraps a native collection of stream types. PushNew passes a Version to Module1.acj and wraps the
 * type it returns. GetLatest and PopLatest work on the same collection viewed as
 * edge_client.utils.StreamTypeCollectionRaw. Every returned StreamType is a new borrowed wrapper.
 */
#region using
using System;
using System.Runtime.InteropServices;
#endregion
using edge_client.core.type_system;
using edge_client.utils;
public partial class StreamTypeCollectionHandle : System.IDisposable {
    private bool m_disposed;
    private bool m_hasOwnership;
    private unsafe edge_client.core.type_system.StreamTypeCollection* m_obj;
    private void DisposeOnce() {
        if (!m_disposed) {
            // ReleaseNative is the release step, reached from both dispose paths.
            ReleaseNative();
            m_disposed = true;
        }
    }
    internal unsafe edge_client.core.type_system.StreamTypeCollection* NativeObject {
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
    protected unsafe StreamTypeCollectionHandle(edge_client.core.type_system.StreamTypeCollection* obj) {
        m_disposed = false;
        // Always false, because the only constructor borrows, so this wrapper is never the owner.
        m_hasOwnership = false;
        m_obj = obj;
        if (obj == null) {
            throw new System.ArgumentNullException("NativeWrapper: Native Object is null");
        }
    }
}
namespace Core.TypeSystem {
public class StreamTypeCollection : StreamTypeCollectionHandle {
    internal unsafe StreamTypeCollection(edge_client.core.type_system.StreamTypeCollection* collection) : base(collection){
    }
    public unsafe StreamType PushNew(Version versionDelta) {
    // versionDelta must be non-null, since its NativeObject is read. A null type pointer back from
    // the native call throws ArgumentNullException in StreamTypeHandle's constructor.
    return new StreamType(Module1.acj(NativeObject, versionDelta.NativeObject));
}
    public unsafe void PopLatest() {
            Module1.aci((edge_client.utils.StreamTypeCollectionRaw*)(NativeObject));
    }
    public unsafe StreamType GetLatest() {
    // A StreamType obtained before a later PopLatest still holds the pointer it was given, because
    // nothing here refreshes it.
    return new StreamType(Module1.ach((edge_client.utils.StreamTypeCollectionRaw*)(NativeObject)));
}
}
}
