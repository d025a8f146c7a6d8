using PrineMex.Domain.Enums;

namespace PrineMex.Domain.AutoUpdater
{
    // The JSON records of the update service's API (check for update, is alive, phone home) that the
    // AutoUpdateApiManager and the jobs fill and read.

    /// <summary>What every answer of the update service carries.</summary>
    public class AutoUpdateApiResponse
    {
        /// <summary>Logged when an answer is no JSON (its text is a hidden string: a placeholder).</summary>
        public const string UnknownResponseError = "[AutoUpdateApiResponse.UnknownResponseError]";

        public string ErrorMessage { get; set; }
    }

    public class IsUpdateAvailableRequest
    {
        public int Component { get; set; }
        public string ComponentVersion { get; set; }
        public int SchemaVersion { get; set; }
        public int InstallationMode { get; set; }
        public int ConfigurationEnvironment { get; set; }
        public int AutoUpdateType { get; set; }
        public string AutoUpdateLicenseToken { get; set; }
    }

    public class IsUpdateAvailableResponse : AutoUpdateApiResponse
    {
        public bool? ResultOk { get; set; }
        public bool? UpdateAvailable { get; set; }
        public string VersionToUpdateTo { get; set; }
        public string DownloadUrl { get; set; }
        public UpdateSeverity? Severity { get; set; }
        public int? SpaceRequiredMb { get; set; }
        public string Description { get; set; }
        public bool? IsManualInstallationRequired { get; set; }
        public string FileHash { get; set; }
        public string NewZipFileUrl { get; set; }
    }

    public class IsAliveResponse : AutoUpdateApiResponse
    {
        public string Status { get; set; }
    }

    public class PhoneHomeResponse : AutoUpdateApiResponse
    {
        public bool Ok { get; set; }
    }
}
