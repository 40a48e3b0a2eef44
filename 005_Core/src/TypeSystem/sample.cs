/*
 * Gives typed access to the entries of one sample. Callers first resolve an entry name to a
 * numeric id, then set or read values by that id and an element index. Each native call returns a
 * status that Check turns into KeyNotFoundException or TypeMismatchException. Each getter passes a
 * one-character type tag that the native side checks against the entry's kind. Sample wrappers are
 * borrowed, and Stream builds them inside its PushNew, GetLatest and GetAll callbacks.
 */
#region using
using System;
using System.Runtime.InteropServices;
#endregion

using edge_client.core.type_system;
public partial class SampleHandle : System.IDisposable {
    private bool m_disposed;
    private bool m_hasOwnership;
    private unsafe edge_client.core.type_system.Sample* m_obj;
    private void DisposeOnce() {
        if (!m_disposed) {
            // ReleaseNative is the release step for this type; it is also called from the finalizer path
            // without the disposed guard.
            ReleaseNative();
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
            ReleaseNative();
        }
    }
    public void Dispose() {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }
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
    /// <summary>
    /// Id of the named entry of the sample's type; an unknown name throws KeyNotFoundException.
    /// </summary>
    public unsafe ushort EntryId(string entryName) {
    ushort id = Module1.Sample_EntryId(NativeObject, entryName);
    // An id equal to StreamType.invalidEntryId, which that class sets to 0, marks a missing name,
    // so a successful lookup never returns that value.
    if (id == StreamType.invalidEntryId) {
        throw new KeyNotFoundException("Entry not found: " + entryName);
    }
    return id;
}
    /// <summary>
    /// Native status 1 is an unknown entry or index, 2 a value of another kind than the entry's.
    /// </summary>
    private static void Check(int status, ushort id) {
        // Any other status, 0 included, returns without throwing, so only these two codes count as
        // failures.
        if (status == 1) {
            throw new KeyNotFoundException("Entry not found: " + id);
        }
        if (status == 2) {
            throw new TypeMismatchException("Entry " + id + " holds another type");
        }
    }
    public unsafe void Set(ushort id, string value) {
            // The string overload has no index parameter and always writes index 0.
            Check(Module1.Sample_Set(NativeObject, id, 0, value), id);
    }
    public unsafe void Set(ushort id, uint idx, int value) {
            Check(Module1.Sample_Set(NativeObject, id, idx, value), id);
    }
    public unsafe void Set(ushort id, uint idx, bool value) {
            Check(Module1.Sample_Set(NativeObject, id, idx, value), id);
    }
    public unsafe void Set(ushort id, uint idx, float value) {
            Check(Module1.Sample_Set(NativeObject, id, idx, value), id);
    }
    public unsafe void Set(ushort id, uint idx, double value) {
            Check(Module1.Sample_Set(NativeObject, id, idx, value), id);
    }
    /// <summary>
    /// An entry never set reads back as "\0".
    /// </summary>
    public unsafe string GetString(ushort id) {
    object value;
    // The tag picks the kind to read: 's' here, then 'i', 'c', 'f' and 'b' below for int, sbyte,
    // float and bool.
    Check(Module1.Sample_Get(NativeObject, id, 0, 's', out value), id);
    return (string)value;
}
    public unsafe int GetInt32(ushort id, uint idx = 0) {
    object value;
    Check(Module1.Sample_Get(NativeObject, id, idx, 'i', out value), id);
    // This cast unboxes, so the native side must box exactly an int; any other boxed type throws
    // InvalidCastException.
    return (int)value;
}
    public unsafe sbyte GetInt8(ushort id, uint idx = 0) {
    object value;
    Check(Module1.Sample_Get(NativeObject, id, idx, 'c', out value), id);
    // Tag 'c' is read back as a signed byte and unboxed as sbyte.
    return (sbyte)value;
}
    public unsafe float GetFloat(ushort id, uint idx = 0) {
    object value;
    Check(Module1.Sample_Get(NativeObject, id, idx, 'f', out value), id);
    return (float)value;
}
    public unsafe bool GetBool(ushort id, uint idx = 0) {
    object value;
    Check(Module1.Sample_Get(NativeObject, id, idx, 'b', out value), id);
    return (bool)value;
}
}
}
