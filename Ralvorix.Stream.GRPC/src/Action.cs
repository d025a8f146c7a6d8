/*
 * Declares a protobuf enum with three named values, each tagged with the upper-case name that
 * protobuf reflection and JSON formatting use.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Stream.GRPC {

  /// <summary>Holder for enum Action</summary>
  public enum Action {
    [pbr::OriginalName("INSERT")] Insert = 0,
    [pbr::OriginalName("UPDATE")] Update = 1,
    /// <summary>
    /// Numbered 3, not 2, so an integer 2 cast to this type matches no named member.
    /// </summary>
    [pbr::OriginalName("DELETE")] Delete = 3,
  }

}

#endregion Designer generated code
