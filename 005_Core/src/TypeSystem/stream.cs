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
            ReleaseNative();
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
            ReleaseNative();
        }
    }
    public void Dispose() {
        Dispose(true);
        System.GC.SuppressFinalize(this);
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
using System;
using System.Collections.Generic;
public class Stream : StreamHandle {
    internal unsafe Stream(edge_client.core.type_system.Stream* stream) : base(stream){
    }
    /// <summary>
    /// A new stream of the type, owned until a group takes it, keeping up to maxSamples samples
    /// (the oldest go first). Fewer than 1 throws StreamCreateException.
    /// </summary>
    public unsafe Stream(StreamType type, int maxSamples) : base(Create(type, maxSamples)){
    }
    private static unsafe std.StreamRef* Create(StreamType type, int maxSamples) {
        std.StreamRef* stream = Module1.Stream_New(type.NativeObject, maxSamples);
        if (*(long*)stream == 0L) {
            throw new StreamCreateException("Cannot create a stream of " + maxSamples + " samples");
        }
        return stream;
    }
    /// <summary>
    /// fill sets the new sample's entries; the sample is then appended, subscribers are called and
    /// proxies publish it. If fill throws, nothing is appended.
    /// </summary>
    public unsafe void PushNew(Action<Sample> fill) {
            Module1.Stream_PushNew(NativeObject, (sample) => fill(new Sample(sample)));
    }
    /// <summary>
    /// Calls read with the newest sample before returning; an empty stream does not call it.
    /// </summary>
    public unsafe void GetLatest(Action<Sample> read) {
            Module1.Stream_GetLatest(NativeObject, (sample) => read(new Sample(sample)));
    }
    /// <summary>
    /// Calls read with every sample, oldest first; the samples are valid only during the call.
    /// </summary>
    public unsafe void GetAll(Action<IList<Sample>> read) {
            Module1.Stream_GetAll(NativeObject, (samples) => {
                List<Sample> all = new List<Sample>(samples.Length);
                foreach (edge_client.core.type_system.Sample* sample in samples) {
                    all.Add(new Sample(sample));
                }
                read(all);
            });
    }
    public unsafe void Subscribe(StreamSubscription subscription) {
            m_subs.Add(subscription);
            Module1.Stream_Subscribe(NativeObject, (int)subscription.Rule.ChangeType, subscription.NativeCallback);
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
    // Clears the data here and in every copy of the stream its proxies reach.
    WRITERS = 4,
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
