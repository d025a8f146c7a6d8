using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.Domain.AutoUpdater
{
    /// <summary>
    /// An error met while updating a scan server from one version to another.
    /// </summary>
    public class AutoUpdateError
    {
        public int Id { get; set; }
        public string VersionInternal { get; set; }
        public string PreviousVersionInternal { get; set; }
        public string ErrorMessage { get; set; }
        public bool IsSentToApi { get; set; }
        public DateTime DateOccurred { get; set; }

        /// <summary>The version the failed update was to install (the phone-home job groups the errors by it).</summary>
        [NotMapped]
        public string TargetVersion => VersionInternal;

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
