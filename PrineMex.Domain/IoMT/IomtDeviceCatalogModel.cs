using System.Runtime.InteropServices;

namespace PrineMex.Domain.IoMT
{
    [ComVisible(false)]
    public class IomtDeviceCatalogModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime? LastUpdateTime { get; set; }
        public int TypeId { get; set; }
        public int BrandId { get; set; }
        public string ModelCodes { get; set; }
        public bool IsFamily { get; set; }
        public int? FamilyId { get; set; }
        public DateTime? ReleaseDate { get; set; }
        public DateTime? EndOfSupportDate { get; set; }
        public DateTime? EndOfLifeDate { get; set; }
        public string ManualUrl { get; set; }
        public string FaqUrl { get; set; }
        public int? Popularity { get; set; }
        public string PriceClass { get; set; }
        public string ProductClass { get; set; }
        public int? MatchScore { get; set; }
        public bool? SmartHomeAppleHomeKit { get; set; }
        public string SmartHomeIftttHandle { get; set; }
        public string SmartHomeHomeAssistantHandle { get; set; }
        public string SmartHomeOpenHabHandle { get; set; }
        public bool? SmartHomeAmazonAlexa { get; set; }
        public string SmartHomeAmazonAlexaLanguageCodes { get; set; }
        public bool? SmartHomeGoogleAssistant { get; set; }
        public string SmartHomeGoogleAssistantLanguageCodes { get; set; }
        public DateTime LastOnlineUpdateTimeUtc { get; set; }
    }
}
