namespace PrineMex.BL.Configuration;

/// <summary>Keys of the service's appSettings that the configuration managers read.</summary>
internal static class ConfigurationKeys
{
    internal const string Environment = "Environment";
    internal const string OfflineRetryInterval = "OfflineRetryInterval";
}
