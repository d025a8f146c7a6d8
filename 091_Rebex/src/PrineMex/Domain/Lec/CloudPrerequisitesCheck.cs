using System.Runtime.InteropServices;

namespace PrineMex.Domain.Lec
{
    [ComVisible(false)]
    public class CloudPrerequisitesCheck
    {
        public int CloudPrerequisitesCheckId { get; set; }
        public string ServerName { get; set; }
        public int HasServiceTls1Dot2 { get; set; }
        public int HasServiceInternetAccess { get; set; }
        public int HasMinimumRalvorixVersion { get; set; }
        public string MinimumRalvorixVersion { get; set; }
        public int HasWebsiteTls1Dot2 { get; set; }
        public int HasWebsiteInternetAccess { get; set; }
        public int IsServiceUp { get; set; }
        public int HasValidRalvorixLicense { get; set; }
        public int HasCorrectDatabaseRights { get; set; }
        public int HasEnoughDiskSpace { get; set; }
        public int HasItAssetDataPlatformEnoughCapacity { get; set; }
        public DateTime CheckStarted { get; set; }
        public int IsDatabaseHostedOnWindows { get; set; }
        public DateTime? CheckEnded { get; set; }
        public List<CloudPrerequisitesReason> Reasons { get; set; } = new List<CloudPrerequisitesReason>();
        public DateTime? MetricsSent { get; set; }
        public bool? AutoFixTls { get; set; }
    }
}
