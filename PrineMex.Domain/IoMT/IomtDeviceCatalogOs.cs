using System.Runtime.InteropServices;

namespace PrineMex.Domain.IoMT
{
    [ComVisible(false)]
    public class IomtDeviceCatalogOs
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string Build { get; set; }
        public string FullName { get; set; }
        public DateTime? LastUpdateTime { get; set; }
        public int? MakeId { get; set; }
        public int? ParentId { get; set; }
        public DateTime? ReleaseDate { get; set; }
        public DateTime? EndOfSupportDate { get; set; }
        public DateTime? EndOfLifeDate { get; set; }
        public string LogoImageUrl { get; set; }
        public string BannerImageUrl { get; set; }
        public string WikipediaId { get; set; }
        public string WikipediaLangCode { get; set; }
        public string WebsiteUrl { get; set; }
        public string SupportUrl { get; set; }
        public string SupportPhone { get; set; }
        public string FacebookAccount { get; set; }
        public string TwitterAccount { get; set; }
        public int? MatchScore { get; set; }
        public DateTime LastOnlineUpdateTimeUtc { get; set; }
    }
}
