/*
 * Lets managed callers run a native method against a service's state group and lists of input and
 * output streams. MethodHandle holds the borrowed native pointer and its dispose logic. Method
 * turns the stream lists into native pointer arrays, calls Module1.Method_Execute and turns a
 * non-null error string into MethodExecutionException. Method instances come from
 * Service.GetMethod, which rejects a null pointer before it builds the wrapper.
 */
#region using
using System;
using System.Runtime.InteropServices;
#endregion
using edge_client.core.services;
public partial class MethodHandle : System.IDisposable {
    private bool m_disposed;
    private bool m_hasOwnership;
    private unsafe edge_client.core.services.IMethod* m_obj;
    private void DisposeOnce() {
        if (!m_disposed) {
            // ReleaseNative is the release step, reached from both dispose paths.
            ReleaseNative();
            m_disposed = true;
        }
    }
    internal unsafe edge_client.core.services.IMethod* NativeObject {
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
    protected unsafe MethodHandle(edge_client.core.services.IMethod* obj) {
        m_disposed = false;
        m_hasOwnership = false;
        m_obj = obj;
        // m_obj is assigned before this check, but the throw keeps a wrapper around a null pointer
        // from ever reaching a caller.
        if (obj == null) {
            throw new System.ArgumentNullException("NativeWrapper: Native Object is null");
        }
    }
}
namespace Core.Services {
public class Method : MethodHandle {
    internal unsafe Method(edge_client.core.services.IMethod* method) : base(method){
    }
    /// <summary>
    /// Runs the method on the service state with its input and output streams; a failure throws
    /// MethodExecutionException.
    /// </summary>
    public unsafe void Execute(Core.TypeSystem.StreamGroup state, System.Collections.Generic.List<Core.TypeSystem.Stream> inputs, System.Collections.Generic.List<Core.TypeSystem.Stream> outputs) {
        // The pointer arrays keep each list's order and length, so native input i is inputs[i]. A
        // null list entry becomes a null pointer rather than throwing, while a null list throws on
        // Count.
        edge_client.core.type_system.Stream*[] ins = new edge_client.core.type_system.Stream*[inputs.Count];
        for (int i = 0; i < ins.Length; i++) {
            ins[i] = inputs[i] == null ? null : inputs[i].NativeObject;
        }
        edge_client.core.type_system.Stream*[] outs = new edge_client.core.type_system.Stream*[outputs.Count];
        for (int i = 0; i < outs.Length; i++) {
            outs[i] = outputs[i] == null ? null : outputs[i].NativeObject;
        }
        // The native side reports failure as text: null means success, and any other string is
        // thrown.
        string error = Module1.Method_Execute(NativeObject, state.NativeObject, ins, outs);
        if (error != null) {
            throw new MethodExecutionException(error);
        }
    }
}
}
