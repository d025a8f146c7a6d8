using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Enums;

namespace PrineMex.Domain.AutoUpdater
{
    /// <summary>
    /// One installation of an update on a scan server.
    /// </summary>
    public class AutoUpdateHistory
    {
        public int Id { get; set; }
        public DateTime InstallationDate { get; set; }
        public AutoUpdateStatus Status { get; set; }
        public string ScanServerName { get; set; }
        public string Description { get; set; }
        public string VersionInternal { get; set; }
        public string PreviousVersionInternal { get; set; }
        public bool IsSentToApi { get; set; }
        public string OsBuildNumber { get; set; }
        public string InstallationFeedbackMessage { get; set; }

        [NotMapped]
        public Version Version
        {
            get => System.Version.TryParse(VersionInternal, out var version) ? version : null;
            set => VersionInternal = value?.ToString();
        }

        [NotMapped]
        public Version PreviousVersion
        {
            get => System.Version.TryParse(PreviousVersionInternal, out var version) ? version : null;
            set => PreviousVersionInternal = value?.ToString();
        }
    }
}
