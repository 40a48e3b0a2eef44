/*
 * Wraps the native service repository and resolves services by name. The handle can take over an
 * owned repository from a ServiceRepositoryRef, clearing the Ref. It can also borrow a raw pointer
 * through the internal constructor, which is the path EdgeClient.GetServiceRepo uses. Only the
 * owned form is torn down in ReleaseNative. Get returns borrowed Service wrappers and turns a null
 * lookup into ServiceNotFoundException.
 */
#region using
using System;
using System.Runtime.InteropServices;
#endregion
using std;
using edge_client.core.services;
public class ServiceRepositoryHandle : System.IDisposable {
    private bool m_disposed;
    private bool m_hasOwnership;
    private unsafe edge_client.core.services.ServiceRepository* m_obj;
    private unsafe void ReleaseNative() {
        // A borrowed repository is left to its owner. An owned handle whose pointer is null, as
        // after taking over an empty Ref, skips both calls.
        if (m_hasOwnership) {
            edge_client.core.services.ServiceRepository* t = m_obj;
            if (t != null) {
                Module1.yx(t);
                Module1.delete(t);
            }
        }
    }
    private void DisposeOnce() {
        if (!m_disposed) {
            ReleaseNative();
            m_disposed = true;
        }
    }
    internal unsafe edge_client.core.services.ServiceRepository* NativeObject {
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
    protected unsafe ServiceRepositoryHandle(std.ServiceRepositoryRef* obj) {
        m_disposed = false;
        m_hasOwnership = true;
            // The first eight bytes of the Ref hold the raw pointer, and zeroing them leaves the
            // Ref empty so that this handle is the sole holder. A Ref that already holds null
            // gives a handle with a null m_obj and no exception.
            edge_client.core.services.ServiceRepository* t = (edge_client.core.services.ServiceRepository*)*(long*)obj;
            *(long*)obj = 0L;
        m_obj = t;
    }
    protected unsafe ServiceRepositoryHandle(edge_client.core.services.ServiceRepository* obj) {
        m_disposed = false;
        m_hasOwnership = false;
        m_obj = obj;
        if (obj == null) {
            throw new System.ArgumentNullException("NativeWrapper: Native Object is null");
        }
    }
}
namespace Core.Services {
public class ServiceRepository : ServiceRepositoryHandle {
    internal unsafe ServiceRepository(edge_client.core.services.ServiceRepository* service) : base(service){
    }
    /// <summary>
    /// The service is borrowed; an unknown name throws ServiceNotFoundException.
    /// </summary>
    public unsafe Service Get(string name) {
    edge_client.core.services.IService* service = Module1.ServiceRepository_Get(NativeObject, name);
    if (service == null) {
        throw new ServiceNotFoundException("Service not found: " + name);
    }
    return new Service(service);
}
}
}
