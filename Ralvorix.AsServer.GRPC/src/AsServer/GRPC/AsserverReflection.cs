#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using grpc = global::Grpc.Core;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace Ralvorix.AsServer.GRPC {

  /// <summary>Holder for reflection information generated from proto/asserver.proto</summary>
  public static partial class AsserverReflection {
    #region Descriptor

    /// <summary>
    /// Assigned only inside the static constructor, so once type initialization has succeeded it
    /// holds the same built descriptor for the rest of the process.
    /// </summary>
    private static pbr::FileDescriptor descriptor;
    /// <summary>
    /// Reading this property first triggers the static constructor, so the descriptor is always
    /// built before anyone sees it. NullableInt64.Descriptor reaches its own message descriptor
    /// through this property as MessageTypes[0]. The other message classes depend on the same
    /// positional lookup.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      // No lock is needed here because the runtime runs the static constructor exactly once, and
      // finishes it, before any thread can read this field.
      get { return descriptor; }
    }

    /// <summary>
    /// If anything in this constructor throws, such as bad Base64 or an unresolvable dependency,
    /// the runtime wraps the error in TypeInitializationException. Every later use of
    /// AsserverReflection then fails the same way, and so does every message class that asks it for
    /// a descriptor.
    /// </summary>
    static AsserverReflection() {
      // The string pieces are joined by string.Concat before decoding, so how the text is split
      // across lines does not matter. The concatenated text must stay byte-for-byte intact,
      // because Convert.FromBase64String throws FormatException on malformed input. Any edit to
      // the bytes also changes the field and message layout that the type info below has to match.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChRwcm90by9hc3NlcnZlci5wcm90bxIWbGFuc3dlZXBlci5hc3NlcnZlci52",
            "MRoPdjEvc3RyZWFtLnByb3RvIicKDU51bGxhYmxlSW50NjQSDgoEZGF0YRgB",
            "IAEoA0gAQgYKBGtpbmQiKQoPTnVsbGFibGVCb29sZWFuEg4KBGRhdGEYASAB",
            "KAhIAEIGCgRraW5kIosgCghBc1NlcnZlchIUCgxhc19zZXJ2ZXJfaWQYASAB",
            "KAkSPQoPc2VydmljZV9zdGFydGVkGAIgASgLMiQubGFuc3dlZXBlci5zdHJl",
            "YW0udjEuTnVsbGFibGVTdHJpbmcSQQoTc2VydmljZV9sYXN0X3BvbGxlZBgD",
            "IAEoCzIkLmxhbnN3ZWVwZXIuc3RyZWFtLnYxLk51bGxhYmxlU3RyaW5nEj4K",
            "EGNvbXB1dGVyX3NjYW5uZWQYBCABKAsyJC5sYW5zd2VlcGVyLnN0cmVhbS52",
            "MS5OdWxsYWJsZVN0cmluZxIXCg9hY3RpdmVfc2Nhbm5pbmcYBSABKAgSRAoT",
            "d29ya19ncm91cF9zY2FubmluZxgGIAEoCzInLmxhbnN3ZWVwZXIuYXNzZXJ2",
            "ZXIudjEuTnVsbGFibGVCb29sZWFuEjUKB3ZlcnNpb24YByABKAsyJC5sYW5z",
            "d2VlcGVyLnN0cmVhbS52MS5OdWxsYWJsZVN0cmluZxITCgtsaXN0ZW5fcG9y",
            "dBgIIAEoCRIaChJjb25jdXJyZW50X3RocmVhZHMYCSABKAkSFwoPaV9wc2Nh",
            "bl90aHJlYWRzGAogASgJEhIKCnJtX2FkX2NvbXAYCyABKAgSEQoJbmFhZF9j",
            "b21wGAwgASgIEhIKCnJtX2FkX3VzZXIYDSABKAgSEwoLbWFrZV9hY3RpdmUY",
            "DiABKAgSEAoIZGVsX2hpc3QYDyABKAgSFQoNZGVsX2hpc3RfZGF5cxgQIAEo",
            "CRIQCghkZWxfY29tcBgRIAEoCBIVCg1kZWxfY29tcF9kYXlzGBIgASgJEg8K",
            "B25hX2NvbXAYEyABKAgSFAoMbmFfY29tcF9kYXlzGBQgASgJEhUKDWRlbGV2",
            "ZW50X2RheXMYFSABKAkSFwoPZGVsc3lzX2xvZ19kYXlzGBYgASgJEhMKC3Jl",
            "ZnJhZF9jb21wGBcgASgIEhQKDHJlZnJhZF91c2VycxgYIAEoCBI5CgtzbXRw",
            "X3NlcnZlchgZIAEoCzIkLmxhbnN3ZWVwZXIuc3RyZWFtLnYxLk51bGxhYmxl",
            "U3RyaW5nEjcKCXNtdHBfcG9ydBgaIAEoCzIkLmxhbnN3ZWVwZXIuc3RyZWFt",
            "LnYxLk51bGxhYmxlU3RyaW5nEjYKCHNtdHBmcm9tGBsgASgLMiQubGFuc3dl",
            "ZXBlci5zdHJlYW0udjEuTnVsbGFibGVTdHJpbmcSPwoRc210cF9mcm9tX2Rp",
            "c3BsYXkYHCABKAsyJC5sYW5zd2VlcGVyLnN0cmVhbS52MS5OdWxsYWJsZVN0",
            "cmluZxJCChFzbXRwX2F1dGhlbnRpY2F0ZRgdIAEoCzInLmxhbnN3ZWVwZXIu",
            "YXNzZXJ2ZXIudjEuTnVsbGFibGVCb29sZWFuEjwKDnNtdHBfdXNlcl9uYW1l",
            "GB4gASgLMiQubGFuc3dlZXBlci5zdHJlYW0udjEuTnVsbGFibGVTdHJpbmcS",
            "GgoSc2VuZF9hbGVydF9yZXBvcnRzGB8gASgIEhkKEXNlbmRfZXZlbnRfYWxl",
            "cnRzGCAgASgIEhAKCG1haWxfbm93GCEgASgIEhMKC2lwX3NjYW5fbm93GCIg",
            "ASgIEhAKCGRheTFfcmVwGCMgASgIEhAKCGRheTJfcmVwGCQgASgIEhAKCGRh",
            "eTNfcmVwGCUgASgIEhAKCGRheTRfcmVwGCYgASgIEhAKCGRheTVfcmVwGCcg",
            "ASgIEhAKCGRheTZfcmVwGCggASgIEhAKCGRheTdfcmVwGCkgASgIEhUKDWRh",
            "eTFfdGltZV9yZXAYKiABKAkSFQoNZGF5Ml90aW1lX3JlcBgrIAEoCRIVCg1k",
            "YXkzX3RpbWVfcmVwGCwgASgJEhUKDWRheTRfdGltZV9yZXAYLSABKAkSFQoN",
            "ZGF5NV90aW1lX3JlcBguIAEoCRIVCg1kYXk2X3RpbWVfcmVwGC8gASgJEhUK",
            "DWRheTdfdGltZV9yZXAYMCABKAkSOQoLbGFzdF9tYWlsZWQYMSABKAsyJC5s",
            "YW5zd2VlcGVyLnN0cmVhbS52MS5OdWxsYWJsZVN0cmluZxIRCglybWRpX3Vz",
            "ZXIYMiABKAgSEQoJcm1kaV9jb21wGDMgASgIEhAKCG5hZGljb21wGDQgASgI",
            "EjcKCXNjYW5fdXNlchg1IAEoCzIkLmxhbnN3ZWVwZXIuc3RyZWFtLnYxLk51",
            "bGxhYmxlU3RyaW5nEg8KB2V2X2luZm8YNiABKAgSEgoKZV92c3VjY2Vzcxg3",
            "IAEoCBISCgpldl91cF90aW1lGDggASgIEhgKEGRlbF91cF90aW1lX2RheXMY",
            "OSABKAUSEgoKZXZfd2FybmluZxg6IAEoCBISCgpldl9mYWlsdXJlGDsgASgI",
            "EhYKDmRlbF9sb2dvbl9pbmZvGDwgASgFEhEKCWlzX2RvbWFpbhg9IAEoCBI5",
            "Cgtkb21haW5fbmFtZRg+IAEoCzIkLmxhbnN3ZWVwZXIuc3RyZWFtLnYxLk51",
            "bGxhYmxlU3RyaW5nEjYKCGRuc19uYW1lGD8gASgLMiQubGFuc3dlZXBlci5z",
            "dHJlYW0udjEuTnVsbGFibGVTdHJpbmcSNgoIc3RhcnRfaXAYQCABKAsyJC5s",
            "YW5zd2VlcGVyLnN0cmVhbS52MS5OdWxsYWJsZVN0cmluZxI0CgZlbmRfaXAY",
            "QSABKAsyJC5sYW5zd2VlcGVyLnN0cmVhbS52MS5OdWxsYWJsZVN0cmluZxIU",
            "CgxzbXRwX3VzZV9zc2wYQiABKAgSFAoMZW5hYmxlX3Byb3h5GEMgASgIEjgK",
            "CnByb3h5X25hbWUYRCABKAsyJC5sYW5zd2VlcGVyLnN0cmVhbS52MS5OdWxs",
            "YWJsZVN0cmluZxIZChFlbmFibGVfcHJveHlfYXV0aBhFIAEoCBI5Cgtwcm94",
            "eV9sb2dpbhhGIAEoCzIkLmxhbnN3ZWVwZXIuc3RyZWFtLnYxLk51bGxhYmxl",
            "U3RyaW5nEjoKDHByb3h5X2RvbWFpbhhHIAEoCzIkLmxhbnN3ZWVwZXIuc3Ry",
            "ZWFtLnYxLk51bGxhYmxlU3RyaW5nEiEKGWVuYWJsZV93YXJyYW5fdHlfc2Nh",
            "bm5pbmcYSCABKAgSFAoMY3VycmVudF91c2VyGEkgASgJEkUKFGFzc2V0X2dy",
            "b3VwX3NzY2Fubm93GEogASgLMicubGFuc3dlZXBlci5hc3NlcnZlci52MS5O",
            "dWxsYWJsZUJvb2xlYW4SIgoacmVuYW1lZF9jb21wdXRlcl9kZXRlY3Rpb24Y",
            "SyABKAgSGAoQbGFzdF9hY3RpdmVfc2NhbhhMIAEoCRJDChZtYXhfZGVwbG95",
            "bWVudF90aHJlYWRzGE0gASgLMiMubGFuc3dlZXBlci5zdHJlYW0udjEuTnVs",
            "bGFibGVJbnQzMhIfChdkZWxfZGVwbG95bWVudF9sb2dfZGF5cxhOIAEoCRIZ",
            "ChFzY2FuX2hpc3RvcnlfZGF5cxhPIAEoBRImCh5hY3RpdmVfc2Nhbm5pbmdf",
            "bWF4cmVzY2FuX3RpbWUYUCABKAUSJwofYWN0aXZlX3NjYW5uaW5nX21pbl9y",
            "ZXNjYW5fdGltZRhRIAEoBRIhChlhY3RpdmVfc2Nhbm5pbmdfaW50ZXJfdmFs",
            "GFIgASgFEhMKC2NsZWFyX3F1ZXVlGFMgASgIEhMKC21haWxfc2VydmVyGFQg",
            "ASgIEkAKE2VuY3J5cHRpb25fa2V5X2hhc2gYVSABKAsyIy5sYW5zd2VlcGVy",
            "LnN0cmVhbS52MS5OdWxsYWJsZUludDMyEiIKGmRlbF9jb25maWd1cmF0aW9u",
            "X2xvZ19kYXlzGFYgASgFEhoKEmRlbF9sb2dpbl9sb2dfZGF5cxhXIAEoBRIV",
            "Cg1wcm94eV90aW1lb3V0GFggASgFEhwKFGRvX2ZhbGxiYWNrX3NjYW5uaW5n",
            "GFkgASgIEiQKHGRlbF9wZXJmb3JtYW5jZV9jb3VudGVyX2RheXMYWiABKAUS",
            "OQoIaXM2NF9iaXQYWyABKAsyJy5sYW5zd2VlcGVyLmFzc2VydmVyLnYxLk51",
            "bGxhYmxlQm9vbGVhbhItCiVpc19wZXJmb3JtYW5jZV9jb3VudGVyX3Rhcmdl",
            "dF9jcmVhdGVkGFwgASgIEhcKD3NfYV9kX2RfY19vX21fcBhdIAEoCBIXCg9z",
            "X2FfZF9kX3Vfc19lX3IYXiABKAgSJQodZGVsX3dpbmRvd3NfY2x1c3Rlcl9s",
            "b2dzX2RheXMYXyABKAUSHQoVZGVsX2h5cGVyX3ZfbG9nc19kYXlzGGAgASgF",
            "EhoKEmRlbF9zY2NtX2RhdGFfZGF5cxhhIAEoBRIdChVkX2VfbF9zX2NfY19t",
            "X2Nfb19tX3AYYiABKAgSFwoPc2Nhbl9sYXN0X2xvZ29uGGMgASgIEjcKCnBy",
            "b3h5X3BvcnQYZCABKAsyIy5sYW5zd2VlcGVyLnN0cmVhbS52MS5OdWxsYWJs",
            "ZUludDMyEiEKGWlzX2Fzc2V0X3JhZGFyX2NvbXBhdGlibGUYZSABKAgSUQoj",
            "YXNzZXRfcmFkYXJfY29tcGF0aWJsZV9sYXN0X3NjYW5uZWQYZiABKAsyJC5s",
            "YW5zd2VlcGVyLnN0cmVhbS52MS5OdWxsYWJsZVN0cmluZxIrCiNjaGVja19h",
            "c3NldF9yYWRhcl9jb21wYXRpYmlsaXR5X25vdxhnIAEoCBImCh5pbnN0YWxs",
            "X2Fzc2V0X3JhZGFyX2RyaXZlcl9ub3cYaCABKAgSHgoWaXNfYXNzZXRfcmFk",
            "YXJfZW5hYmxlZBhpIAEoBRIcChRkZWxfYXNzZXRfcmFkYXJfY29tcBhqIAEo",
            "CBIpCiFkZWxfYXNzZXRfcmFkYXJfY29tcF91bmtub3duX29ubHkYayABKAgS",
            "HAoUZGVsX2Fzc2V0X3JhZGFyX2RheXMYbCABKAUSIAoYZGVsX2Fzc2V0X3Jh",
            "ZGFyX2xvZ19jb21wGG0gASgIEiAKGGRlbF9hc3NldF9yYWRhcl9sb2dfZGF5",
            "cxhuIAEoBRIjChtub25fYWN0aXZlX2Fzc2V0X3JhZGFyX2NvbXAYbyABKAgS",
            "KAogbm9uX2FjdGl2ZV9hc3NldF9yYWRhcl9jb21wX2RheXMYcCABKAUSMAoo",
            "bm9uX2FjdGl2ZV9hc3NldF9yYWRhcl9jb21wX3Vua25vd25fb25seRhxIAEo",
            "CBI1Ci1ub25fYWN0aXZlX2Fzc2V0X3JhZGFyX2NvbXBfdW5rbm93bl9vbmx5",
            "X2RheXMYciABKAUSLgomZGVsX2Fzc2V0X3JhZGFyX2NvbXBfdW5rbm93bl9v",
            "bmx5X2RheXMYcyABKAUSNgoIY2xvdWRfaWQYdCABKAsyJC5sYW5zd2VlcGVy",
            "LnN0cmVhbS52MS5OdWxsYWJsZVN0cmluZxIVCg1hc19zZXJ2ZXJfa2V5GHUg",
            "ASgJEhYKDmlzX2Nkcl9lbmFibGVkGHYgASgIIjUKIlN5bmNBc1NlcnZlclNl",
            "cnZpY2VTZW5kT25lUmVzcG9uc2USDwoHbWVzc2FnZRgBIAEoCSKpAQohU3lu",
            "Y0FzU2VydmVyU2VydmljZVNlbmRPbmVSZXF1ZXN0EjUKCWFzX3NlcnZlchgB",
            "IAEoCzIgLmxhbnN3ZWVwZXIuYXNzZXJ2ZXIudjEuQXNTZXJ2ZXJIABITCgtl",
            "bnRpdHlfbmFtZRgCIAEoCRIuCgdoZWFkZXJzGAMgASgLMh0ubGFuc3dlZXBl",
            "ci5zdHJlYW0udjEuSGVhZGVyc0IICgZlbnRpdHkypAIKE1N5bmNBc1NlcnZl",
            "clNlcnZpY2USggEKB1NlbmRPbmUSOS5sYW5zd2VlcGVyLmFzc2VydmVyLnYx",
            "LlN5bmNBc1NlcnZlclNlcnZpY2VTZW5kT25lUmVxdWVzdBo6LmxhbnN3ZWVw",
            "ZXIuYXNzZXJ2ZXIudjEuU3luY0FzU2VydmVyU2VydmljZVNlbmRPbmVSZXNw",
            "b25zZSIAEocBCgpTZW5kU3RyZWFtEjkubGFuc3dlZXBlci5hc3NlcnZlci52",
            "MS5TeW5jQXNTZXJ2ZXJTZXJ2aWNlU2VuZE9uZVJlcXVlc3QaOi5sYW5zd2Vl",
            "cGVyLmFzc2VydmVyLnYxLlN5bmNBc1NlcnZlclNlcnZpY2VTZW5kT25lUmVz",
            "cG9uc2UiACgBQnVaWGdpdGh1Yi5jb20vTGFuc3dlZXBlci9sYW5zd2VlcGVy",
            "YXBpcy9wYWNrYWdlcy9zeW5jZXIvYXNzZXJ2ZXIvZ3JwYy9nZW5lcmF0ZWQt",
            "Z287YXNzZXJ2ZXKqAhhMYW5zd2VlcGVyLkFzU2VydmVyLkdSUENiBnByb3Rv",
            "Mw=="));
      // FromGeneratedCode parses the bytes and checks them against the dependency array, which
      // here holds only StreamReflection.Descriptor. Reading that property builds the stream
      // descriptor first. The outer GeneratedClrTypeInfo's two nulls mean no top-level enums or
      // extensions. The inner array is matched to the described messages by position, so
      // NullableInt64 must stay first to keep MessageTypes[0] valid. Each entry gives the CLR
      // type, its parser, property names in field order and oneof names. These are "Kind" for the
      // two nullable wrappers, matching NullableInt64.KindOneofCase, and "Entity" for the request.
      // The trailing nulls mean no nested enums, extensions or nested types.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Ralvorix.Stream.GRPC.StreamReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Ralvorix.AsServer.GRPC.NullableInt64), global::Ralvorix.AsServer.GRPC.NullableInt64.Parser, new[]{ "Data" }, new[]{ "Kind" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Ralvorix.AsServer.GRPC.NullableBoolean), global::Ralvorix.AsServer.GRPC.NullableBoolean.Parser, new[]{ "Data" }, new[]{ "Kind" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Ralvorix.AsServer.GRPC.AsServer), global::Ralvorix.AsServer.GRPC.AsServer.Parser, new[]{ "AsServerId", "ServiceStarted", "ServiceLastPolled", "ComputerScanned", "ActiveScanning", "WorkGroupScanning", "Version", "ListenPort", "ConcurrentThreads", "IPscanThreads", "RmAdComp", "NaadComp", "RmAdUser", "MakeActive", "DelHist", "DelHistDays", "DelComp", "DelCompDays", "NaComp", "NaCompDays", "DeleventDays", "DelsysLogDays", "RefradComp", "RefradUsers", "SmtpServer", "SmtpPort", "Smtpfrom", "SmtpFromDisplay", "SmtpAuthenticate", "SmtpUserName", "SendAlertReports", "SendEventAlerts", "MailNow", "IpScanNow", "Day1Rep", "Day2Rep", "Day3Rep", "Day4Rep", "Day5Rep", "Day6Rep", "Day7Rep", "Day1TimeRep", "Day2TimeRep", "Day3TimeRep", "Day4TimeRep", "Day5TimeRep", "Day6TimeRep", "Day7TimeRep", "LastMailed", "RmdiUser", "RmdiComp", "Nadicomp", "ScanUser", "EvInfo", "EVsuccess", "EvUpTime", "DelUpTimeDays", "EvWarning", "EvFailure", "DelLogonInfo", "IsDomain", "DomainName", "DnsName", "StartIp", "EndIp", "SmtpUseSsl", "EnableProxy", "ProxyName", "EnableProxyAuth", "ProxyLogin", "ProxyDomain", "EnableWarranTyScanning", "CurrentUser", "AssetGroupSscannow", "RenamedComputerDetection", "LastActiveScan", "MaxDeploymentThreads", "DelDeploymentLogDays", "ScanHistoryDays", "ActiveScanningMaxrescanTime", "ActiveScanningMinRescanTime", "ActiveScanningInterVal", "ClearQueue", "MailServer", "EncryptionKeyHash", "DelConfigurationLogDays", "DelLoginLogDays", "ProxyTimeout", "DoFallbackScanning", "DelPerformanceCounterDays", "Is64Bit", "IsPerformanceCounterTargetCreated", "SADDCOMP", "SADDUSER", "DelWindowsClusterLogsDays", "DelHyperVLogsDays", "DelSccmDataDays", "DELSCCMCOMP", "ScanLastLogon", "ProxyPort", "IsAssetRadarCompatible", "AssetRadarCompatibleLastScanned", "CheckAssetRadarCompatibilityNow", "InstallAssetRadarDriverNow", "IsAssetRadarEnabled", "DelAssetRadarComp", "DelAssetRadarCompUnknownOnly", "DelAssetRadarDays", "DelAssetRadarLogComp", "DelAssetRadarLogDays", "NonActiveAssetRadarComp", "NonActiveAssetRadarCompDays", "NonActiveAssetRadarCompUnknownOnly", "NonActiveAssetRadarCompUnknownOnlyDays", "DelAssetRadarCompUnknownOnlyDays", "CloudId", "AsServerKey", "IsCdrEnabled" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneResponse), global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneResponse.Parser, new[]{ "Message" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest), global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest.Parser, new[]{ "AsServer", "EntityName", "Headers" }, new[]{ "Entity" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
