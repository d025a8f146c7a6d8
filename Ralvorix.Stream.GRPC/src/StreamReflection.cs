#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Stream.GRPC {

  /// <summary>Holder for reflection information generated from stream.proto</summary>
  public static class StreamReflection {

    #region Descriptor
    /// <summary>File descriptor for stream.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The static constructor always runs before this getter is first reached, so callers never
      // see an unset descriptor.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only in the static constructor and never replaced afterwards.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this exactly once, before the first static member access. If it throws,
    /// every later access to the class fails with TypeInitializationException.
    /// </summary>
    static StreamReflection() {
      // The base64 chunks are concatenated into one string before decoding. A malformed chunk
      // makes FromBase64String throw FormatException inside the type initializer.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CgxzdHJlYW0ucHJvdG8SFGxhbnN3ZWVwZXIuc3RyZWFtLnYxIigKDk51bGxh",
            "YmxlU3RyaW5nEg4KBGRhdGEYASABKAlIAEIGCgRraW5kIhsKClN0cmluZ0xp",
            "c3QSDQoFaXRlbXMYASADKAkiTgoSTnVsbGFibGVTdHJpbmdMaXN0EjAKBGRh",
            "dGEYASABKAsyIC5sYW5zd2VlcGVyLnN0cmVhbS52MS5TdHJpbmdMaXN0SABC",
            "BgoEa2luZCInCg1OdWxsYWJsZUludDMyEg4KBGRhdGEYASABKAVIAEIGCgRr",
            "aW5kIu8DCgdIZWFkZXJzEhMKC2VudGl0eV9uYW1lGAEgASgJEhEKCWVudGl0",
            "eV9pZBgCIAEoCRISCgplbnRpdHlfa2V5GAMgASgJEjEKCXN5bmNfdHlwZRgE",
            "IAEoDjIeLmxhbnN3ZWVwZXIuc3RyZWFtLnYxLlN5bmNUeXBlEiwKBmFjdGlv",
            "bhgFIAEoDjIcLmxhbnN3ZWVwZXIuc3RyZWFtLnYxLkFjdGlvbhJEChJwcm9w",
            "ZXJ0aWVzX2NoYW5nZWQYBiABKAsyKC5sYW5zd2VlcGVyLnN0cmVhbS52MS5O",
            "dWxsYWJsZVN0cmluZ0xpc3QSOgoIcG9saWNpZXMYByABKAsyKC5sYW5zd2Vl",
            "cGVyLnN0cmVhbS52MS5OdWxsYWJsZVN0cmluZ0xpc3QSOQoMcmV0cnlfbnVt",
            "YmVyGAggASgLMiMubGFuc3dlZXBlci5zdHJlYW0udjEuTnVsbGFibGVJbnQz",
            "MhITCgtsYXN0X3N5bmNlZBgJIAEoCRI6CgxvcGVyYXRpb25faWQYCiABKAsy",
            "JC5sYW5zd2VlcGVyLnN0cmVhbS52MS5OdWxsYWJsZVN0cmluZxI5Cg1zb3Vy",
            "Y2Vfb3JpZ2luGAsgASgOMiIubGFuc3dlZXBlci5zdHJlYW0udjEuU291cmNl",
            "T3JpZ2luKioKCFN5bmNUeXBlEg0KCUZVTExMU1lOQxAAEg8KC1JFR1VMQVJT",
            "WU5DEAEqLAoGQWN0aW9uEgoKBklOU0VSVBAAEgoKBlVQREFURRABEgoKBkRF",
            "TEVURRADKh8KBk9yaWdpbhIKCgZPTlBSRU0QABIJCgVDTE9VRBABKh4KDFNv",
            "dXJjZU9yaWdpbhIGCgJJVBAAEgYKAk9UEAFCalpPZ2l0aHViLmNvbS9MYW5z",
            "d2VlcGVyL2xhbnN3ZWVwZXJhcGlzL3BhY2thZ2VzL3N5bmNlci9zaGFyZWQv",
            "Z2VuZXJhdGVkLWdvO3N0cmVhbaoCFkxhbnN3ZWVwZXIuU3RyZWFtLkdSUENi",
            "BnByb3RvMw=="));
      // The empty array means the descriptor depends on no other files. The four enums and five
      // messages are listed positionally and must follow the descriptor's declaration order, as
      // must each property-name list. The three nullable wrappers declare a oneof named Kind,
      // while Headers maps eleven plain properties.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Ralvorix.Stream.GRPC.SyncType), typeof(global::Ralvorix.Stream.GRPC.Action), typeof(global::Ralvorix.Stream.GRPC.Origin), typeof(global::Ralvorix.Stream.GRPC.SourceOrigin), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Ralvorix.Stream.GRPC.NullableString), global::Ralvorix.Stream.GRPC.NullableString.Parser, new[]{ "Data" }, new[]{ "Kind" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Ralvorix.Stream.GRPC.StringList), global::Ralvorix.Stream.GRPC.StringList.Parser, new[]{ "Items" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Ralvorix.Stream.GRPC.NullableStringList), global::Ralvorix.Stream.GRPC.NullableStringList.Parser, new[]{ "Data" }, new[]{ "Kind" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Ralvorix.Stream.GRPC.NullableInt32), global::Ralvorix.Stream.GRPC.NullableInt32.Parser, new[]{ "Data" }, new[]{ "Kind" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Ralvorix.Stream.GRPC.Headers), global::Ralvorix.Stream.GRPC.Headers.Parser, new[]{ "EntityName", "EntityId", "EntityKey", "SyncType", "Action", "PropertiesChanged", "Policies", "RetryNumber", "LastSynced", "OperationId", "SourceOrigin" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
