#region using
using System;
#endregion
namespace Core {
public partial class EdgeClient {
    /// <summary>
    /// Creates the native client, not yet initialized; its state changes raise StateChangeEvent.
    /// </summary>
    public unsafe EdgeClient() : base(Module1.EdgeClient_New()) {
        m_stateChangedCallback = new StateChangedCallback(OnStateChanged);
        Module1.EdgeClient_SetStateCallback(NativeObject, new edge_client.core.StateCallback(m_stateChangedCallback));
    }
    /// <summary>
    /// Reads the client's ini file and joins the broker; throws EdgeClientInitException on failure.
    /// </summary>
    public unsafe void Init(string iniFilePath) {
        string error = Module1.EdgeClient_Init(NativeObject, iniFilePath);
        if (error != null) {
            throw new EdgeClientInitException(error);
        }
    }
    public unsafe void Shutdown() {
        string error = Module1.EdgeClient_Shutdown(NativeObject);
        if (error != null) {
            throw new EdgeClientShutdownException(error);
        }
    }
}
}
