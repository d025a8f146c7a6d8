/*
 * Declares a two-value protobuf enum; the OriginalName attributes supply the upper-case names used
 * by protobuf reflection and JSON output.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Stream.GRPC {

  /// <summary>Holder for enum Origin</summary>
  public enum Origin {
    /// <summary>
    /// Value 0, so default(Origin) yields Onprem.
    /// </summary>
    [pbr::OriginalName("ONPREM")] Onprem = 0,
    [pbr::OriginalName("CLOUD")] Cloud = 1,
  }

}

#endregion Designer generated code
