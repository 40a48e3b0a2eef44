#region using
using System;
#endregion
// Release steps of the handle classes: each frees its native object only when the wrapper owns it,
// once (the flag is dropped first, as both dispose paths may reach it).
public partial class SampleHandle {
    private unsafe void ReleaseNative() {
        if (m_hasOwnership && m_obj != null) {
            m_hasOwnership = false;
            Module1.delete(m_obj);
        }
    }
}
public partial class StreamRepositoryHandle {
    private unsafe void ReleaseNative() {
        if (m_hasOwnership && m_obj != null) {
            m_hasOwnership = false;
            Module1.delete(m_obj);
        }
    }
}
public partial class StreamGroupHandle {
    private unsafe void ReleaseNative() {
        if (m_hasOwnership && m_obj != null) {
            m_hasOwnership = false;
            Module1.delete(m_obj);
        }
    }
}
public partial class StreamTypeCollectionHandle {
    private unsafe void ReleaseNative() {
        if (m_hasOwnership && m_obj != null) {
            m_hasOwnership = false;
            Module1.delete(m_obj);
        }
    }
}
public partial class StreamTypeHandle {
    private unsafe void ReleaseNative() {
        if (m_hasOwnership && m_obj != null) {
            m_hasOwnership = false;
            Module1.delete(m_obj);
        }
    }
}
/// <summary>
/// A stream built with a public constructor is owned until a group takes it over (AddStream).
/// </summary>
public partial class StreamHandle {
    private unsafe void ReleaseNative() {
        if (m_hasOwnership && m_obj != null) {
            m_hasOwnership = false;
            Module1.delete(m_obj);
        }
    }
}
public partial class StreamTypeCollectionGroupHandle {
    private unsafe void ReleaseNative() {
        if (m_hasOwnership && m_obj != null) {
            m_hasOwnership = false;
            Module1.delete(m_obj);
        }
    }
}
namespace Core.TypeSystem {
public partial class LoggerMessage {
    internal unsafe LoggerMessage(std.MessageRef* message) : base(message){
    }
}
}
