using System.Runtime.InteropServices;

namespace PrineMex.Domain.Recognition
{
    [ComVisible(false)]
    public class CatalogSoftware : Interfaces.ICatalogSoftwareEntity
    {
        public long Id { get; set; }
        public string RawHash { get; set; }
        public string NreHash { get; set; }
        public string Type { get; set; }
        public string Category { get; set; }
        public string Brand { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string MarketVersion { get; set; }
        public string Build { get; set; }
        public string Edition { get; set; }
        public string Architecture { get; set; }
        public string Language { get; set; }
        public string Cpe { get; set; }
        public int? BrandId { get; set; }
        public int AssetType { get; set; }
        public DateTime LastOnlineUpdateTimeUtc { get; set; }
        public List<int> SoftwareIds { get; set; } = new List<int>();

        /// <summary>When the service gave this entry (its last online update, UTC); default until then.</summary>
        public DateTimeOffset timestamp => LastOnlineUpdateTimeUtc == default ? default : new DateTimeOffset(DateTime.SpecifyKind(LastOnlineUpdateTimeUtc, DateTimeKind.Utc));
    }
}
