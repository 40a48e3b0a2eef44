/*
 * Wraps a native service so callers can look up its methods by name and reach the stream group
 * that holds its state. ServiceHandle keeps the borrowed pointer and the dispose logic. Service
 * adds the lookups, and each returns a fresh borrowed wrapper around the pointer the native side
 * hands back.
 */
#region using
using System;
using System.Runtime.InteropServices;
#endregion
using edge_client.core.services;
public partial class ServiceHandle : System.IDisposable {
    private bool m_disposed;
    private bool m_hasOwnership;
    private unsafe edge_client.core.services.IService* m_obj;
    private void DisposeOnce() {
        if (!m_disposed) {
            // ReleaseNative is the release step, reached from both dispose paths.
            ReleaseNative();
            m_disposed = true;
        }
    }
    internal unsafe edge_client.core.services.IService* NativeObject {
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
    protected unsafe ServiceHandle(edge_client.core.services.IService* obj) {
        m_disposed = false;
        m_hasOwnership = false;
        m_obj = obj;
        if (obj == null) {
            throw new System.ArgumentNullException("NativeWrapper: Native Object is null");
        }
    }
}
namespace Core.Services {
public class Service : ServiceHandle {
    internal unsafe Service(edge_client.core.services.IService* service) : base(service){
    }
    /// <summary>
    /// An unknown name throws MethodExecutionException.
    /// </summary>
    public unsafe Method GetMethod(string name) {
    // The native side reports an unknown name as a null pointer. Checking it here raises
    // MethodExecutionException instead of the ArgumentNullException that MethodHandle's
    // constructor would throw.
    edge_client.core.services.IMethod* method = Module1.Service_GetMethod(NativeObject, name);
    if (method == null) {
        throw new MethodExecutionException("Method not found: " + name);
    }
    return new Method(method);
}
    /// <summary>
    /// The group of streams holding the service's state, e.g. MQTTService's online_status.
    /// </summary>
    public unsafe Core.TypeSystem.StreamGroup GetStateStreamGroup() {
    // There is no null check here, so a null group pointer surfaces as ArgumentNullException from
    // StreamGroupHandle's constructor. Each call builds a new wrapper.
    return new Core.TypeSystem.StreamGroup(Module1.Service_GetStateStreamGroup(NativeObject));
}
}
}
