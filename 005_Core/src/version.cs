#region using
using System;
#endregion
namespace Core.TypeSystem {
/// <summary>
/// A stream type version delta, owned from its reference slot.
/// </summary>
public class Version : VersionHandle {
    internal unsafe Version(std.VersionRef* version) : base(version){
    }
}
}
