#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Stream.GRPC
{
  /// <summary>
  /// for the origin of data (IT or OT)
  /// </summary>
  public enum SourceOrigin {
    /// <summary>
    /// Zero is the proto3 default, so an unset or unknown-absent field reads as IT; a sender that
    /// omits this field is treated as IT.
    /// </summary>
    [pbr::OriginalName("IT")] It = 0,
    [pbr::OriginalName("OT")] Ot = 1,
  }

  /// <summary>
  /// for the destination of data (on prem or cloud)
  /// </summary>
  public enum Origin {
    [pbr::OriginalName("ONPREM")] Onprem = 0,
    [pbr::OriginalName("CLOUD")] Cloud = 1,
  }

  /// <summary>
  /// sets the type that will be sync
  /// </summary>
  public enum SyncType {
    /// <summary>
    /// The default value when unset; protobuf maps names to C# by casing, so this spelling must
    /// match the proto name exactly.
    /// </summary>
    [pbr::OriginalName("FULLLSYNC")] Fulllsync = 0,
    [pbr::OriginalName("REGULARSYNC")] Regularsync = 1,
  }

  /// <summary>
  /// sets the action for the data
  /// </summary>
  public enum Action {
    [pbr::OriginalName("INSERT")] Insert = 0,
    [pbr::OriginalName("UPDATE")] Update = 1,
    /// <summary>
    /// Wire value is 3, not 2; value 2 decodes as an unnamed Action, so keep numbers fixed.
    /// </summary>
    [pbr::OriginalName("DELETE")] Delete = 3,
  }

}

#endregion Designer generated code
