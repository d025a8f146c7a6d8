/*
 * Keeps the protobuf file descriptor for the asset proto in a private static field and exposes it
 * read-only through the Descriptor property.
 */
#pragma warning disable 0414, 1591, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace Ralvorix.Asset.GRPC {
  /// <summary>Holder for reflection information of the asset proto file</summary>
  public static partial class AssetReflection {

    #region Descriptor
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// There is no setter, so only code inside this partial class can replace the shared
    /// descriptor.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
}
#endregion

}

#endregion Designer generated code
