using System.Runtime.InteropServices;

namespace PrineMex.Domain.Recognition
{
    [ComVisible(false)]
    public class CatalogModel : Interfaces.IBigEntity
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public DateTime? LastUpdateTime { get; set; }
        public long TypeId { get; set; }
        public long BrandId { get; set; }
        public string ModelCodes { get; set; }
        public bool IsFamily { get; set; }
        public long? FamilyId { get; set; }
        public DateTime? ReleaseDate { get; set; }
        public DateTime? EndOfLifeDate { get; set; }
        public DateTime? EndOfSupportDate { get; set; }
        public string ManualUrl { get; set; }
        public string FaqUrl { get; set; }
        public byte? Popularity { get; set; }
        public string PriceClass { get; set; }
        public string ProductClass { get; set; }
        public byte? MatchScore { get; set; }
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
