/*
 * Declares a two-value protobuf enum, mapping each C# member to its upper-case protobuf name
 * through OriginalName for reflection and JSON.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Stream.GRPC {

  /// <summary>Holder for enum SourceOrigin</summary>
  public enum SourceOrigin {
    /// <summary>
    /// Value 0, so default(SourceOrigin) yields It.
    /// </summary>
    [pbr::OriginalName("IT")] It = 0,
    [pbr::OriginalName("OT")] Ot = 1,
  }

}

#endregion Designer generated code
