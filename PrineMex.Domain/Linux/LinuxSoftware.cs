using System.Runtime.InteropServices;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.Softwares;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxSoftware
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public int SoftwareUniId { get; set; }
        public string Version { get; set; }
        public string Description { get; set; }
        public string Release { get; set; }
        public string Architecture { get; set; }
        public string Desired { get; set; }
        public string Status { get; set; }
        public string Error { get; set; }
        public string InstallDate { get; set; }
        public DateTime? InstallDateUtc { get; set; }
        public DateTime LastChanged { get; set; }
        public string Type { get; set; }
        public long? Size { get; set; }
        public string Path { get; set; }
        public long? CatalogSoftwareId { get; set; }
        public DateTime? LastNormalizationAttempt { get; set; }
        public Asset Asset { get; set; }
        public SoftwareUni SoftwareUni { get; set; }
        public CatalogSoftware CatalogSoftware { get; set; }
    }
}
