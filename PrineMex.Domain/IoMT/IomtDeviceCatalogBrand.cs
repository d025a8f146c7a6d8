using System.Runtime.InteropServices;

namespace PrineMex.Domain.IoMT
{
    [ComVisible(false)]
    public class IomtDeviceCatalogBrand
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string CountryCode { get; set; }
        public string Classes { get; set; }
        public DateTime? LastUpdateTime { get; set; }
        public string LogoImageUrl { get; set; }
        public string BannerImageUrl { get; set; }
        public string WikipediaId { get; set; }
        public string WikipediaLangCode { get; set; }
        public string WebsiteUrl { get; set; }
        public string SupportUrl { get; set; }
        public string SupportPhone { get; set; }
        public string FacebookAccount { get; set; }
        public string TwitterAccount { get; set; }
        public string InstagramAccount { get; set; }
        public string PinterestAccount { get; set; }
        public string YoutubeAccount { get; set; }
        public string LinkedInAccount { get; set; }
        public string WarrantyUrl { get; set; }
        public string WarrantyDirectUrl { get; set; }
        public string CommunityUrl { get; set; }
        public int? MatchScore { get; set; }
        public DateTime LastOnlineUpdateTimeUtc { get; set; }
    }
}
