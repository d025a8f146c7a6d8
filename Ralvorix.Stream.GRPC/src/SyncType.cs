/*
 * Declares a two-value protobuf enum whose OriginalName attributes carry the exact upper-case
 * names that protobuf reflection and JSON formatting read.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Stream.GRPC {

  /// <summary>Holder for enum SyncType</summary>
  public enum SyncType {
    /// <summary>
    /// Value 0, so default(SyncType) yields Fulllsync.
    /// </summary>
    [pbr::OriginalName("FULLLSYNC")] Fulllsync = 0,
    [pbr::OriginalName("REGULARSYNC")] Regularsync = 1,
  }
}

#endregion Designer generated code
