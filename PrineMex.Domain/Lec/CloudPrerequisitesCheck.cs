using System.Runtime.InteropServices;
using PrineMex.Domain.Enums;

namespace PrineMex.Domain.Lec
{
    [ComVisible(false)]
    public class CloudPrerequisitesCheck : IPrerequisitesCheck
    {
        public int CloudPrerequisitesCheckId { get; set; }
        public string ServerName { get; set; }
        public PrerequisiteResultStatus HasServiceTls1Dot2 { get; set; }
        public PrerequisiteResultStatus HasServiceInternetAccess { get; set; }
        public PrerequisiteResultStatus HasMinimumRalvorixVersion { get; set; }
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

        /// <summary>
        /// A check is finished once its end time is written.
        /// </summary>
        public bool IsFinished() => CheckEnded.HasValue;

        /// <summary>
        /// The website's part of the check is done once its TLS and internet results are known.
        /// </summary>
        public bool IsWebsiteFinished() => HasWebsiteTls1Dot2 != (int)PrerequisiteResultStatus.Unknown && HasWebsiteInternetAccess != (int)PrerequisiteResultStatus.Unknown;
    }
}
