namespace PrineMex.BL.Registry;

/// <summary>
/// The registry key paths and value names the registry manager reads and writes (hidden texts):
/// placeholders built from their names.
/// </summary>
internal static class Constants
{
    internal const string ConfigurationCustomGroupNameNonMapped = "[Constants.ConfigurationCustomGroupNameNonMapped]";
    internal const string ConfigurationIisSiteIdNonMapped = "[Constants.ConfigurationIisSiteIdNonMapped]";
    internal const string SoftwareSimpleTelemetryNonMapped = "[Constants.SoftwareSimpleTelemetryNonMapped]";
    internal const string LastSentConfigHashNonMapped = "[Constants.LastSentConfigHashNonMapped]";
    internal const string LastSentConfigAssetStateNonMapped = "[Constants.LastSentConfigAssetStateNonMapped]";
    internal const string SoftwarePaths = "[Constants.SoftwarePaths]";
    internal const string SaveFilehashStrId = "[Constants.SaveFilehashStrId]";
}
