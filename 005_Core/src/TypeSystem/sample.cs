#region using
using System;
using System.Runtime.InteropServices;
#endregion

using edge_client.core.type_system;
public partial class SampleHandle : System.IDisposable {
    /// <summary>
    /// Borrowing wrapper: ownership is always false here, so dispose never frees the native sample.
    /// </summary>
    private bool m_disposed;
    private bool m_hasOwnership;
    private unsafe edge_client.core.type_system.Sample* m_obj;
    private void DisposeOnce() {
        if (!m_disposed) {
            // adp is the release step for this type; it is also called from the finalizer path
            // without the disposed guard.
            adp();
            m_disposed = true;
        }
    }
    internal unsafe edge_client.core.type_system.Sample* NativeObject {
        get {
            return m_obj;
        }
    }
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
        if (disposing) {
            DisposeOnce();
        } else {
            adp();
        }
    }
    public void Dispose() {
        Dispose(true);
        System.GC.SuppressFinalize((object)this);
    }
    /// <summary>
    /// A null pointer is rejected, but only after m_obj has been assigned.
    /// </summary>
    protected unsafe SampleHandle(edge_client.core.type_system.Sample* obj) {
        m_disposed = false;
        m_hasOwnership = false;
        m_obj = obj;
        if (obj == null) {
            throw new System.ArgumentNullException("NativeWrapper: Native Object is null");
        }
    }
}
namespace Core.TypeSystem {
public class Sample : SampleHandle {
    internal unsafe Sample(edge_client.core.type_system.Sample* sample) : base(sample){
    }
}
}
