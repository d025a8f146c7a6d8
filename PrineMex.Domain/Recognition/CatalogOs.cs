using System.Runtime.InteropServices;

namespace PrineMex.Domain.Recognition
{
    [ComVisible(false)]
    public class CatalogOs : Interfaces.IBigEntity
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string Build { get; set; }
        public string FullName { get; set; }
        public DateTime? LastUpdateTime { get; set; }
        public long? MakeId { get; set; }
        public long? ParentId { get; set; }
        public DateTime? ReleaseDate { get; set; }
        public DateTime? EndOfLifeDate { get; set; }
        public DateTime? EndOfSupportDate { get; set; }
        public string LogoImageUrl { get; set; }
        public string BannerImageUrl { get; set; }
        public string WikipediaId { get; set; }
        public string WikipediaLangCode { get; set; }
        public string WebsiteUrl { get; set; }
        public string SupportUrl { get; set; }
        public string SupportPhone { get; set; }
        public string FacebookAccount { get; set; }
        public string TwitterAccount { get; set; }
        public DateTime LastOnlineUpdateTimeUtc { get; set; }

        /// <summary>
        /// How well the recognition API matched this OS; set from its answer, not stored with the catalog.
        /// </summary>
        public short? MatchScore { get; set; }
    }
}
