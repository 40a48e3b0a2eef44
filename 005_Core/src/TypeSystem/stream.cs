#region using
using System;
using System.Runtime.InteropServices;
#endregion
using edge_client.core.type_system;
using std;
public partial class StreamHandle : System.IDisposable {
    /// <summary>
    /// Stream wrapper that can either own its native stream or just borrow it, depending on which
    /// constructor ran.
    /// </summary>
    private bool m_disposed;
    private bool m_hasOwnership;
    private unsafe edge_client.core.type_system.Stream* m_obj;
    private void DisposeOnce() {
        if (!m_disposed) {
            adv();
            m_disposed = true;
        }
    }
    internal unsafe edge_client.core.type_system.Stream* NativeObject {
        get {
            return m_obj;
        }
    }
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
        if (disposing) {
            DisposeOnce();
        } else {
            adv();
        }
    }
    public void Dispose() {
        Dispose(true);
        System.GC.SuppressFinalize((object)this);
    }
    /// <summary>
    /// Owning constructor: takes the pointer out of the slot and zeroes the slot, so no null check
    /// is made.
    /// </summary>
    protected unsafe StreamHandle(std.StreamRef* obj) {
        m_disposed = false;
        m_hasOwnership = true;
            edge_client.core.type_system.Stream* t = (edge_client.core.type_system.Stream*)*(long*)obj;
            *(long*)obj = 0L;
        m_obj = t;
    }
    /// <summary>
    /// Borrowing constructor: rejects null but never frees the stream.
    /// </summary>
    protected unsafe StreamHandle(edge_client.core.type_system.Stream* obj) {
        m_disposed = false;
        m_hasOwnership = false;
        m_obj = obj;
        if (obj == null) {
            throw new System.ArgumentNullException("NativeWrapper: Native Object is null");
        }
    }
    /// <summary>
    /// Hands the native stream to another owner; after this the wrapper keeps using the pointer but
    /// will not free it.
    /// </summary>
    internal unsafe edge_client.core.type_system.Stream* TransferOwnership() {
        m_hasOwnership = false;
        return m_obj;
    }
}
namespace Core.TypeSystem {
using System.Collections.Generic;
public class Stream : StreamHandle {
    internal unsafe Stream(edge_client.core.type_system.Stream* stream) : base(stream){
    }
    /// <summary>
    /// Managed subscriptions kept alongside the native stream; they must be dropped whenever native
    /// subscriptions are cleared.
    /// </summary>
    private List<StreamSubscription> m_subs = new List<StreamSubscription>();
    public unsafe void PopLatest() {
            Module1.abp(NativeObject);
    }
    public enum CLEAR_FLAG {
    DATA = 1,
    SUBSCRIPTIONS = 2,
    ALL = 255
    };
    /// <summary>
    /// Defaults to DATA when no flag is given, e.g. Clear() clears data only.
    /// </summary>
    public unsafe void Clear(
        [System.Runtime.InteropServices.Optional] System.Nullable<Stream.CLEAR_FLAG> flag
    ) {
        if(!flag.HasValue) {
            flag = CLEAR_FLAG.DATA;
        }
        // SUBSCRIPTIONS (2) and ALL (255) also clear managed subscriptions; a combined value such
        // as 3 does not, even though native receives it.
        if(flag.Value == CLEAR_FLAG.SUBSCRIPTIONS || flag.Value == CLEAR_FLAG.ALL) {
            m_subs.Clear();
        }
            // The enum value is passed on as a raw bit mask, e.g. ALL becomes 255.
            Module1.abr(NativeObject, (uint)flag.Value);
    }
    public unsafe int GetMaxSize() {
    return Module1.abs(NativeObject);
}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public unsafe bool IsEmpty() {
    return Module1.abt(NativeObject);
}
}
}
