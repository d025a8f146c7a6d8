namespace PrineMex.BL.Helper;

internal static class Constants
{
    /// <summary>Keys of the service's appSettings that the helpers read.</summary>
    internal static class ConfigAppSettings
    {
        internal const string MasterEnvironment = "Component.Master.Environment";
        internal const string SlaveEnvironment = "Component.Slave.Environment";
        internal const string IdentificationEnvironment = "Component.Identification.Environment";
        internal const string FirstRunGraceWaitTime = "FirstRunGraceWaitTime";
    }
}
