#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Stream.GRPC {
#region Enums
/// <summary>
///Possible operations types
/// </summary>
public enum Action {
  /// <summary>
  ///Insert new item
  /// </summary>
  [pbr::OriginalName("INSERT")] Insert = 0,
  /// <summary>
  ///Update existing item
  /// </summary>
  [pbr::OriginalName("UPDATE")] Update = 1,
  /// <summary>
  ///Permanent delete, this deletes the entity itself 
  /// </summary>
  [pbr::OriginalName("DELETE")] Delete = 3,
}

/// <summary>
///Possible origins
/// </summary>
public enum Origin {
  /// <summary>
  ///Originating on-premise
  /// </summary>
  [pbr::OriginalName("ONPREM")] Onprem = 0,
  /// <summary>
  ///Originating in the cloud
  /// </summary>
  [pbr::OriginalName("CLOUD")] Cloud = 1,
}

#endregion

}

#endregion Designer generated code
