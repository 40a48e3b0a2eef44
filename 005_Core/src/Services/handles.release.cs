#region using
using System;
#endregion
// Release steps of the service handles: both only borrow, so nothing is freed unless owned.
public partial class MethodHandle {
    private unsafe void ReleaseNative() {
        if (m_hasOwnership && m_obj != null) {
            m_hasOwnership = false;
            Module1.delete(m_obj);
        }
    }
}
public partial class ServiceHandle {
    private unsafe void ReleaseNative() {
        if (m_hasOwnership && m_obj != null) {
            m_hasOwnership = false;
            Module1.delete(m_obj);
        }
    }
}
