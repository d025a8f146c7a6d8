namespace PrineMex.BL.Helper;

/// <summary>The environment names as they stand, lower-cased, in the appSettings.</summary>
internal static class ConfigurationEnvironmentString
{
    internal const string Debug = "debug";
}
