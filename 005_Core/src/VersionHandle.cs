/*
 * Owns a native version object taken from a VersionRef and deletes it when released.
 * StreamTypeCollection.PushNew reads its pointer through NativeObject.
 */
#region using
using System;
using System.Runtime.InteropServices;
#endregion
using std;
using edge_client.utils;
public class VersionHandle : System.IDisposable {
    private bool m_disposed;
    private bool m_hasOwnership;
    private unsafe edge_client.utils.Version* m_obj;
    /// <summary>
    /// The Ref constructor is the only one, so every handle owns its Version. m_obj is not cleared
    /// after the delete, so it is the m_disposed guard in DisposeOnce that stops Dispose() from
    /// deleting twice.
    /// </summary>
    private unsafe void ReleaseNative() {
        if (m_hasOwnership) {
            Module1.delete(m_obj);
        }
    }
    private void DisposeOnce() {
        if (!m_disposed) {
            ReleaseNative();
            m_disposed = true;
        }
    }
    internal unsafe edge_client.utils.Version* NativeObject {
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
    protected unsafe VersionHandle(std.VersionRef* obj) {
        m_disposed = false;
        m_hasOwnership = true;
            // Reads the pointer from the Ref's first eight bytes and zeroes them, leaving the Ref
            // empty.
            edge_client.utils.Version* t = (edge_client.utils.Version*)*(long*)obj;
            *(long*)obj = 0L;
        m_obj = t;
    }
}
