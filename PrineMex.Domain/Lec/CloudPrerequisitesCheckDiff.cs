using System.Runtime.InteropServices;

namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// The latest cloud prerequisites check and, per result, whether it changed since the check last sent.
    /// </summary>
    [ComVisible(false)]
    public class CloudPrerequisitesCheckDiff
    {
        public CloudPrerequisitesCheck LatestCloudPrerequisitesCheck { get; set; }
        public bool HasWebsiteInternetAccessNewValue { get; set; }
        public bool HasWebsiteTls1Dot2NewValue { get; set; }
        public bool HasServiceInternetAccessNewValue { get; set; }
        public bool HasServiceTLs1Dot2NewValue { get; set; }
        public bool IsServiceUpNewValue { get; set; }
        public bool HasItAssetDataPlatformEnoughCapacityNewValue { get; set; }
        public bool HasCorrectDatabaseRightsNewValue { get; set; }
        public bool IsDatabaseHostedOnWindowsNewValue { get; set; }
        public bool HasEnoughDiskSpaceNewValue { get; set; }
        public bool AutoFixTlsNewValue { get; set; }
        public bool HasValidRalvorixLicenseNewValue { get; set; }
    }
}
