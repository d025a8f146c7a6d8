using System.Runtime.InteropServices;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.Softwares;

namespace PrineMex.Domain.Mac
{
    [ComVisible(false)]
    public class MacApplication
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public int SoftwareUniId { get; set; }
        public string Version { get; set; }
        public DateTime? InstallDate { get; set; }
        public DateTime LastChanged { get; set; }
        public string Description { get; set; }
        public string Path { get; set; }
        public string RuntimeEnvironment { get; set; }
        public string Has64BitIntelCode { get; set; }
        public int? CatalogSoftwareId { get; set; }
        public DateTime? LastNormalizationAttempt { get; set; }
        public SoftwareUni SoftwareUni { get; set; }
        public CatalogSoftware CatalogSoftware { get; set; }
    }
}
