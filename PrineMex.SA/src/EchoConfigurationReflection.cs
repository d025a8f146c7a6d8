#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace PrineMex.SA
{

    /// <summary>
    /// Static holder for the descriptor, so it has no instances and no per-call state; every caller
    /// shares the single descriptor built in the type initializer.
    /// </summary>
    public static class EchoConfigurationReflection
    {
        #region Descriptor
        /// <summary>
        /// Reading this property is the first member access that triggers the static constructor,
        /// so the returned value is always the fully built descriptor, never null unless
        /// construction threw.
        /// </summary>
        public static pbr::FileDescriptor Descriptor
        {
            // Returns the cached instance without rebuilding it, so repeated calls are cheap and
            // all return the same reference.
            get { return descriptor; }
        }
        /// <summary>
        /// Written only by the static constructor; the runtime runs that constructor once and under
        /// its own lock, so no extra synchronization is needed around this field.
        /// </summary>
        private static pbr::FileDescriptor descriptor;

        /// <summary>
        /// If any step here throws, for example on malformed Base64 or descriptor bytes that fail
        /// to parse, the runtime wraps the error in a TypeInitializationException. Every later
        /// access to this class then fails the same way for the life of the process.
        /// </summary>
        static EchoConfigurationReflection()
        {
            // The string pieces are joined before decoding, so their split points carry no
            // meaning; only the concatenated text must be valid Base64. Changing any message or
            // field means replacing the whole block together with the type table below, never
            // editing one piece by hand.
            byte[] descriptorData = global::System.Convert.FromBase64String(
                string.Concat(
                  "Cil2YV9tYW5hZ2VtZW50X2FwaS9BcGkvUHJvdG9zL1NBL0VjaG9Db25maWd1",
                  "cmF0aW9uLnByb3RvEixMYW5zd2VlcGVyLlNlcnZpY2UuR3JwYy5TZXJ2aWNl",
                  "cy5FY2hvR1JQQy5FZGl0GhN2YV9tYW5hZ2VtZW50LnByb3RvGi12YV9tYW5h",
                  "Z2VtZW50X2FwaS9Qcm90b3MvU0EvRWNob01lc3NhZ2VzLnByb3RvGiR2YV9t",
                  "YW5hZ2VtZW50X2FwaS9Qcm90b3MvU0EvRWNoby5wcm90byJLChtVcGRhdGVD",
                  "b25maWd1cmF0aW9uUmVxdWVzdBIMCgRzY2FuGAEgASgJEg4KBmFzc2V0cxgC",
                  "IAMoCRIOCgZncm91cHMYAyADKAkiHAoaVXBkYXRlQ29uZmlndXJhdGlvbkFz",
                  "c2V0IisKIFVwZGF0ZUNvbmZpZ3VyYXRpb25Bc3NldEdyb3VwEgwKBHNjYW4Y",
                  "ASABKAkiMAocVXBkYXRlQ29uZmlndXJhdGlvblJlc3BvbnNlEhAKCGlzU3Vj",
                  "Y2VzcxgCIAEoCCInChVHZXRBc3NldERhdGFSZXF1ZXN0Eg4KBmFzc2V0cxgB",
                  "IAMoCSI0CgpGb3JFYWNoU2NhbhIOCgZuZXdlc3QYASACKAgSDwoHcHJldmlv",
                  "dXMYAiACKAgicAoZR2V0QXNzZXREYXRhUmVzcG9uc2VJdGVtEgwKBHNjYW4Y",
                  "ASABKAkSOgoGZm9yRWFjaBgCIAEoCzIqLkxhbnN3ZWVwZXIuU2VydmljZXMu",
                  "RWNob0dSUEMuRWRpdC5Gb3JFYWNoU2NhbhImCiNEZWxldGVBc3NldFNjYW5E",
                  "YXRhUmVxdWVzdBIOCgZhc3NldHMYASADKAkiIgogRGVsZXRlQXNzZXRTY2Fu",
                  "RGF0YVJlc3BvbnNlEhAKCGlzU3VjY2VzcxgCIAEoCCIdChFHZXRDb21wYW55",
                  "UmVxdWVzdBIICgR0eXBlIj0KEkdldENvbXBhbnlSZXNwb25zZRIpCgdjb21w",
                  "YW55GAEgASgLMhguTGFuc3dlZXBlci5TZXJ2aWNlLkNvbXBhbnkiKQoUVmVy",
                  "aWZ5UmVsYXlSZXF1ZXN0Eg4KBnN0cmF0ZWcYASABKAkiMQoVVmVyaWZ5UmVs",
                  "YXlSZXNwb25zZRIZChFpc0FjY2Vzc0VuYWJsZWQYAiABKAgiFgoURGlzYWJs",
                  "ZVJlbGF5UmVxdWVzdCIqChVEaXNhYmxlUmVsYXlSZXNwb25zZRIRCglpc0Rp",
                  "c2FibGVkGAIgASgIIgwKCkdldFZlcnNpb25SZXF1ZXN0Ij8KC0dldFZlcnNp",
                  "b25SZXNwb25zZRIVCg1kZWZhdWx0VmVyc2lvbhgBIAEoCRINCgV2ZXJzaW9u",
                  "GAIgASgJIi0KF092ZXJyaWRlUmVsYXlBY2Nlc3NSZXF1ZXN0Eg4KBnN0cmF0",
                  "ZWcYASABKAkiNAoYT3ZlcnJpZGVSZWxheUFjY2Vzc1Jlc3BvbnNlEhgKEGxp",
                  "c3RlbellubCBhZGRyZXNzGAIgASgJMpcQCgRFZGl0EpYBChpHZXRVcGRhdGVD",
                  "b25maWd1cmF0aW9uRGF0YRJZLkxhbnN3ZWVwZXIuU2VydmljZS5HcnBjLlNl",
                  "cnZpY2VzLkVjaG9HUlBDLkVkaXQuR2V0QXNzZXREYXRhUmVxdWVzdBpaLkxh",
                  "bnN3ZWVwZXIuU2VydmljZS5HcnBjLlNlcnZpY2VzLkVjaG9HUlBDLkVkaXQu",
                  "R2V0QXNzZXREYXRhUmVzcG9uc2VJdGVtMAESXAoZVXBkYXRlQ29uZmlndXJh",
                  "dGlvbkFzc2V0EioubHNwbHVnaW5ncnBjLkdldFVwZGF0ZUNvbmZpZ3VyYXRp",
                  "b25SZXF1ZXN0GhYubHNwbHVnaW5ncnBjLmF1ZGl0KAEwARJkCiFVcGRhdGVD",
                  "b25maWd1cmF0aW9uQXNzZXRHcm91cBIuLmxzcGx1Z2luZ3JwYy5VcGRhdGVD",
                  "b25maWd1cmF0aW9uUmVxdWVzdBoWLmxzcGx1Z2luZ3JwYy5hdWRpdCgBMAES",
                  "cQodVXBkYXRlQ29uZmlndXJhdGlvbkRpc2NvdmVyeRIwLkxhbnN3ZWVwZXIu",
                  "U2VydmljZS5HcnBjLlNlcnZpY2VzLkdldEFzc2V0SW5mb1JlcXVlc3QaFi5s",
                  "c3BsdWdpbmdycGMuYXVkaXQoATABEm0KG1VwZGF0ZUNvbmZpZ3VyYXRpb25C",
                  "YXNpY3MSMC5MYW5zd2VlcGVyLlNlcnZpY2UuR3JwYy5TZXJ2aWNlcy5HZXRB",
                  "c3NldEluZm9SZXF1ZXN0GhYubHNwbHVnaW5ncnBjLmF1ZGl0KAEwARJ7CidV",
                  "cGRhdGVDb25maWd1cmF0aW9uU2NhbkhvdXJPYnNvbGV0ZVNjYW5zEjAuTGFu",
                  "c3dlZXBlci5TZXJ2aWNlLkdycGMuU2VydmljZXMuR2V0QXNzZXRJbmZvUmVx",
                  "dWVzdBoWLmxzcGx1Z2luZ3JwYy5hdWRpdCgBMAESXAoPRGVsZXRlQXNzZXRT",
                  "Y2FuEjMuTGFuc3dlZXBlci5TZXJ2aWNlLkdycGMuU2VydmljZXMuRGVsZXRl",
                  "QXNzZXRTY2FuUmVxdWVzdBoWLmxzcGx1Z2luZ3JwYy5hdWRpdCgBMAEiGYoX",
                  "GkxhbnN3ZWVwZXIuQXBpLlNBLkVkaXRHUlBDYgZwcm90bzM="));
            // The runtime binds the table by position, not by name. Entries must follow the order
            // in which the messages appear in the serialized descriptor, and each name array must
            // follow that message's field order; a swapped entry would attach the wrong parser or
            // property to a field. The two leading nulls mean there are no file-level enums or
            // extensions. The empty dependency array links no other file descriptors here.
            // Messages with no fields, DisableRelayRequest and GetVersionRequest, pass null
            // instead of a name array. Every entry passes null for oneofs, nested enums,
            // extensions and nested types.
            descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
                new pbr::FileDescriptor[] { },
                new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
                    new pbr::GeneratedClrTypeInfo(typeof(global::PrineMex.SA.UpdateConfigurationRequest), global::PrineMex.SA.UpdateConfigurationRequest.Parser, new[]{ "Scan", "Assets", "Groups" }, null, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PrineMex.SA.UpdateConfigurationAsset), global::PrineMex.SA.UpdateConfigurationAsset.Parser, new[]{ "Scan", "Asset" }, null, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PrineMex.SA.UpdateConfigurationAssetGroup), global::PrineMex.SA.UpdateConfigurationAssetGroup.Parser, new[]{ "Scan", "Asset", "Group" }, null, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PrineMex.SA.UpdateConfigurationResponse), global::PrineMex.SA.UpdateConfigurationResponse.Parser, new[]{ "IsSuccess" }, null, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PrineMex.SA.GetAssetDataRequest), global::PrineMex.SA.GetAssetDataRequest.Parser, new[]{ "Assets" }, null, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PrineMex.SA.GetAssetDataResponseItem), global::PrineMex.SA.GetAssetDataResponseItem.Parser, new[]{ "Scan", "ForEach", "Group" }, null, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PrineMex.SA.DeleteAssetScanDataRequest), global::PrineMex.SA.DeleteAssetScanDataRequest.Parser, new[]{ "Assets" }, null, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PrineMex.SA.DeleteAssetScanDataResponse), global::PrineMex.SA.DeleteAssetScanDataResponse.Parser, new[]{ "IsSuccess" }, null, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PrineMex.SA.GetCompanyRequest), global::PrineMex.SA.GetCompanyRequest.Parser, new[]{ "Type" }, null, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PrineMex.SA.GetCompanyResponse), global::PrineMex.SA.GetCompanyResponse.Parser, new[]{ "Company" }, null, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PrineMex.SA.VerifyRelayRequest), global::PrineMex.SA.VerifyRelayRequest.Parser, new[]{ "Strateg" }, null, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PrineMex.SA.VerifyRelayResponse), global::PrineMex.SA.VerifyRelayResponse.Parser, new[]{ "IsAccessEnabled" }, null, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PrineMex.SA.DisableRelayRequest), global::PrineMex.SA.DisableRelayRequest.Parser, null, null, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PrineMex.SA.DisableRelayResponse), global::PrineMex.SA.DisableRelayResponse.Parser, new[]{ "IsDisabled" }, null, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PrineMex.SA.GetVersionRequest), global::PrineMex.SA.GetVersionRequest.Parser, null, null, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PrineMex.SA.GetVersionResponse), global::PrineMex.SA.GetVersionResponse.Parser, new[]{ "DefaultVersion", "Version" }, null, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PrineMex.SA.OverrideRelayAccessRequest), global::PrineMex.SA.OverrideRelayAccessRequest.Parser, new[]{ "Strateg" }, null, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PrineMex.SA.OverrideRelayAccessResponse), global::PrineMex.SA.OverrideRelayAccessResponse.Parser, new[]{ "ListenYlnAddress" }, null, null, null, null)
                }));
        }
        #endregion
    }
}

#endregion Designer generated code
