using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Enums;

namespace PrineMex.Domain.AutoUpdater
{
    /// <summary>
    /// A service version the scan servers can update to, with its (encrypted) package.
    /// </summary>
    public class AutoUpdate
    {
        public int Id { get; set; }

        /// <summary>
        /// The version as stored, e.g. "10.2.1.5".
        /// </summary>
        public string VersionInternal { get; set; }

        /// <summary>
        /// VersionInternal as a Version; null when it is empty or malformed.
        /// </summary>
        [NotMapped]
        public Version Version
        {
            get => System.Version.TryParse(VersionInternal, out var version) ? version : null;
            set => VersionInternal = value?.ToString();
        }

        public UpdateSeverity Severity { get; set; }
        public decimal SpaceRequiredMb { get; set; }
        public string Description { get; set; }
        public bool IsManualInstallationRequired { get; set; }
        public string FileHash { get; set; }
        public byte[] ZipFile { get; set; }
        public bool IsValid { get; set; }

        /// <summary>The version waits to be installed on the scanning servers (the pending update the auto-update jobs install).</summary>
        public bool Pending { get; set; }
    }
}
