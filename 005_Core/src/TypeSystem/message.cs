/*
 * Wraps a Poco::Message for the logger. MessageHandle takes the message out of a MessageRef,
 * zeroes the Ref's pointer slot and frees the message on release. LoggerMessage passes swap and
 * the priority accessors to Module1 on that pointer.
 */
#region using
using System;
using System.Runtime.InteropServices;
#endregion
using std;
public class MessageHandle : System.IDisposable {
    private bool m_disposed;
    private bool m_hasOwnership;
    private unsafe Poco.Message* m_obj;
    private unsafe void ReleaseNative() {
        // The Ref constructor is the only one and it sets ownership, so in practice only a null
        // pointer, from an empty Ref, skips the release.
        if (m_hasOwnership) {
            Poco.Message* t = m_obj;
            if (t != null) {
                Module1.yw(t);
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
    internal unsafe Poco.Message* NativeObject {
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
    protected unsafe MessageHandle(std.MessageRef* obj) {
        m_disposed = false;
        m_hasOwnership = true;
            Poco.Message* t = (Poco.Message*)*(long*)obj;
            *(long*)obj = 0L;
        m_obj = t;
    }
}
namespace Core.TypeSystem {
public partial class LoggerMessage : MessageHandle {
    public unsafe void swap(LoggerMessage msg) {
            Module1.aam(NativeObject, msg.NativeObject);
    }
    public unsafe void setPriority(int prio) {
            // The int is cast straight to Poco.Message.Priority with no range check; Poco numbers
            // its priorities from 1 (fatal) to 8 (trace).
            Module1.aap(NativeObject, (Poco.Message.Priority)prio);
    }
    public unsafe int getPriority() {
    return (int)(Module1.zv(NativeObject));
}
}
}
