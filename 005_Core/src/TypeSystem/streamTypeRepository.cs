/*
 * Wraps the client's native stream type repository for managed code. StreamTypeRepositoryHandle
 * holds the pointer and runs the dispose pattern. StreamTypeRepository adds Get, which looks up a
 * type collection by name and wraps the pointer it gets back. The handle's ownership flag starts
 * false and is never set, so disposing never deletes the native repository.
 */
#region using
using System;
using System.Runtime.InteropServices;
#endregion
using edge_client.core.type_system;
public partial class StreamTypeRepositoryHandle : System.IDisposable {
    /// <summary>
    /// Borrowing wrapper around the client's native stream type repository; ownership is always false.
    /// </summary>
    private bool m_disposed;
    private bool m_hasOwnership;
    private unsafe edge_client.core.type_system.StreamTypeRepository* m_obj;
    /// <summary>
    /// m_disposed makes repeated Dispose calls run the release step only once.
    /// </summary>
    private void DisposeOnce() {
        if (!m_disposed) {
            ReleaseNative();
            m_disposed = true;
        }
    }
    private unsafe void ReleaseNative() {
        if (m_hasOwnership && m_obj != null) {
            m_hasOwnership = false;
            Module1.delete(m_obj);
        }
    }
    internal unsafe edge_client.core.type_system.StreamTypeRepository* NativeObject {
        get {
            return m_obj;
        }
    }
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
        // When disposing is false, only ReleaseNative runs and m_disposed stays unset, so a later
        // Dispose() still goes through DisposeOnce.
        if (disposing) {
            DisposeOnce();
        } else {
            ReleaseNative();
        }
    }
    public void Dispose() {
        Dispose(true);
        // Tells the runtime to skip the finalizer of an object that is already disposed.
        System.GC.SuppressFinalize(this);
    }
    protected unsafe StreamTypeRepositoryHandle(edge_client.core.type_system.StreamTypeRepository* obj) {
        m_disposed = false;
        m_hasOwnership = false;
        m_obj = obj;
        // The fields are set before the check, but a null pointer still throws, so no wrapper
        // around null reaches the caller.
        if (obj == null) {
            throw new System.ArgumentNullException("NativeWrapper: Native Object is null");
        }
    }
}
namespace Core.TypeSystem {
public class StreamTypeRepository : StreamTypeRepositoryHandle {
    internal unsafe StreamTypeRepository(edge_client.core.type_system.StreamTypeRepository* repo) : base(repo){
    }
    /// <summary>
    /// The collection is borrowed from the repository; an unknown type name throws
    /// StreamTypeCollectionNotFound.
    /// </summary>
    public unsafe StreamTypeCollection Get(string typeName) {
        edge_client.core.type_system.StreamTypeCollection* collection = Module1.StreamTypeRepository_Get(NativeObject, typeName);
        // A null from the native lookup means the name is unknown, and it becomes an exception
        // instead of a wrapper around null.
        if (collection == null) {
            throw new StreamTypeCollectionNotFound("Stream type not found: " + typeName);
        }
        return new StreamTypeCollection(collection);
    }
}
}
