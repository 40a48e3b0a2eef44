/*
 * Wraps the native edge client, which is the entry point to its state and to the stream type,
 * service and stream repositories. EdgeClientHandle takes the client from an EdgeClientRef and
 * deletes it on release. EdgeClient adds a state-change event whose handlers receive the native
 * state as EdgeClientState. Disposal detaches the native state callback first and then releases
 * the client, after which NativeObject is null.
 */
#region using
using System;
using System.Runtime.InteropServices;
using std;
#endregion
public class EdgeClientHandle : System.IDisposable {
    private bool m_disposed;
    private bool m_hasOwnership;
    private unsafe edge_client.core.EdgeClient* m_obj;
    protected unsafe EdgeClientHandle(std.EdgeClientRef* obj) {
        m_disposed = false;
        m_hasOwnership = true;
            edge_client.core.EdgeClient* t = (edge_client.core.EdgeClient*)*(long*)obj;
            *(long*)obj = 0L;
        m_obj = t;
    }
    private unsafe void ReleaseNative() {
        if (m_hasOwnership) {
            edge_client.core.EdgeClient* t = m_obj;
            if (t != null) {
                Module1.yz(t);
                Module1.delete(t);
                // Clearing the pointer makes a second release a no-op and makes
                // DisconnectStateCallback skip its native call.
                m_obj = null;
            }
        }
    }
    private void DisposeOnce() {
        if (!m_disposed) {
            ReleaseNative();
            m_disposed = true;
        }
    }
    internal unsafe edge_client.core.EdgeClient* NativeObject {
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
}
namespace Core {
public partial class EdgeClient : EdgeClientHandle {
 public delegate void ChangedState(EdgeClientState arg);
 private ChangedState m_stateChanged;
 private StateChangedCallback m_stateChangedCallback;
 public event ChangedState StateChangeEvent {
 // Synchronized accessors lock on the instance, so concurrent subscribe and unsubscribe calls
 // cannot lose a handler.
 [System.Runtime.CompilerServices.MethodImpl(
    System.Runtime.CompilerServices.MethodImplOptions.Synchronized
)]
 add { m_stateChanged = (ChangedState) System.Delegate.Combine(m_stateChanged, value); }
 [System.Runtime.CompilerServices.MethodImpl(
    System.Runtime.CompilerServices.MethodImplOptions.Synchronized
)]
 remove { m_stateChanged = (ChangedState) System.Delegate.Remove(m_stateChanged, value); }
 }

[System.Runtime.CompilerServices.SpecialName]
protected void raise_StateChangeEvent(EdgeClientState state) {
 // Copying the field first means that a handler removed on another thread after the check cannot
 // leave t null at the call.
 ChangedState t = m_stateChanged;
 if(t != null) t(state);
}

    private unsafe void OnStateChanged(int* state)
    {
        ChangedState t = m_stateChanged;
        if (t != null)
        {
            // The native side passes the state as a pointer to an int. The value is read and cast
            // to EdgeClientState with no range check.
            t((EdgeClientState)(*state));
        }
    }

    private unsafe void DisconnectStateCallback() {
    // After release m_obj is null, so this check skips the native call instead of dereferencing.
    if (NativeObject != null)
        Module1.rg(*(long*)NativeObject + 104L);
}
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
        if (disposing) {
            try {
                // Detach first, while the native client still exists; the finally ensures the
                // client is released even if detaching throws. The disposing=false branch below
                // does not detach.
                DisconnectStateCallback();
            }
            finally {
                base.Dispose(true);
            }
        }
else {
            base.Dispose(false);
            }
    }
    public unsafe EdgeClientState GetState() {
    return (EdgeClientState)(Module1.zc(NativeObject));
}
    public unsafe Core.TypeSystem.StreamTypeRepository GetStreamTypeRepo() {
    return new Core.TypeSystem.StreamTypeRepository(Module1.zd(NativeObject));
}
    public unsafe Core.Services.ServiceRepository GetServiceRepo() {
    return new Core.Services.ServiceRepository(Module1.zf(NativeObject));
}
    public unsafe Core.TypeSystem.StreamRepository GetStreamRepo() {
    return new Core.TypeSystem.StreamRepository(Module1.ze(NativeObject));
}
}
}
