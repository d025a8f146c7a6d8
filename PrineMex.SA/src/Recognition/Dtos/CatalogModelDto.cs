/*
 * Carries one device model record from catalog JSON and maps it onto the CatalogModel domain
 * entity. CopyTo fills an existing instance, and ToCatalogModel fills a new one. Four timestamps
 * go through the DateTime conversion, and the list fields are flattened to JSON strings. The
 * nested smart-home object is spread across flat SmartHome* properties on the entity.
 */
#nullable enable
using PrineMex.Domain.Recognition;
using PrineMex.Utilities;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PrineMex.SA.Recognition.Dtos
{
    public class CatalogModelDto
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("name")]
        public string? Name { get; set; }

        [JsonProperty("last_update_time")]
        public long LastUpdateTime { get; set; }

        [JsonProperty("type_id")]
        public long TypeId { get; set; }

        [JsonProperty("brand_id")]
        public long BrandId { get; set; }

        [JsonProperty("is_family")]
        public bool IsFamily { get; set; }

        [JsonProperty("family_id")]
        public long? FamilyId { get; set; }

        /// <summary>
        /// The three lifecycle dates are non-nullable, so a missing key arrives as 0 and is still
        /// converted. The JSON keys eos_date and disc_date map to EndOfSupportDate and
        /// EndOfLifeDate.
        /// </summary>
        [JsonProperty("release_date")]
        public long ReleaseDate { get; set; }

        [JsonProperty("eos_date")]
        public long EndOfSupportDate { get; set; }

        [JsonProperty("disc_date")]
        public long EndOfLifeDate { get; set; }

        [JsonProperty("manual_url")]
        public string? ManualUrl { get; set; }

        [JsonProperty("faq_url")]
        public string? FaqUrl { get; set; }

        [JsonProperty("popularity")]
        public byte? Popularity { get; set; }

        [JsonProperty("price_class")]
        public string? PriceClass { get; set; }

        [JsonProperty("product_class")]
        public string? ProductClass { get; set; }

        [JsonProperty("match_score")]
        public byte? MatchScore { get; set; }

        [JsonProperty("model_codes")]
        public List<string>? ModelCodes { get; set; }

        /// <summary>
        /// Null when the record has no smart_home object, and CopyTo then leaves the entity's
        /// smart-home fields untouched.
        /// </summary>
        [JsonProperty("smart_home")]
        public CatalogModelSmartHomeDto? CatalogModelSmartHomeDto { get; set; }

        /// <summary>
        /// Core fields are always overwritten, even with null. Smart-home fields change only when
        /// the nested object is present, so a reused entity can keep smart-home values from an
        /// earlier copy.
        /// </summary>
        public void CopyTo(CatalogModel model)
        {
            model.Id = Id;
            model.Name = Name;
            model.LastUpdateTime = Utils.DateTimeFromMillisecondsTimestamp(LastUpdateTime);
            model.TypeId = TypeId;
            model.BrandId = BrandId;
            model.IsFamily = IsFamily;
            model.FamilyId = FamilyId;
            model.ReleaseDate = Utils.DateTimeFromMillisecondsTimestamp(ReleaseDate);
            model.EndOfSupportDate = Utils.DateTimeFromMillisecondsTimestamp(EndOfSupportDate);
            model.EndOfLifeDate = Utils.DateTimeFromMillisecondsTimestamp(EndOfLifeDate);
            model.ManualUrl = ManualUrl;
            model.FaqUrl = FaqUrl;
            model.Popularity = Popularity;
            model.PriceClass = PriceClass;
            model.ProductClass = ProductClass;
            model.MatchScore = MatchScore;
            // Serialized the same way as the language lists below. Null stays null; otherwise a
            // list like ["A1","B2"] becomes the string ["A1","B2"].
            model.ModelCodes = ModelCodes == null ? null : JsonConvert.SerializeObject(ModelCodes);

            if (CatalogModelSmartHomeDto != null)
            {
                model.SmartHomeAmazonAlexa = CatalogModelSmartHomeDto.AmazonAlexa;
                model.SmartHomeAppleHomeKit = CatalogModelSmartHomeDto.AppleHomeKit;
                model.SmartHomeIftttHandle = CatalogModelSmartHomeDto.IftttHandle;
                model.SmartHomeHomeAssistantHandle = CatalogModelSmartHomeDto.HomeAssistantHandle;
                model.SmartHomeOpenHabHandle = CatalogModelSmartHomeDto.OpenHabHandle;
                model.SmartHomeAmazonAlexaLanguageCodes = CatalogModelSmartHomeDto.AmazonAlexaLanguageCodes == null ? null : JsonConvert.SerializeObject(CatalogModelSmartHomeDto.AmazonAlexaLanguageCodes);
                model.SmartHomeGoogleAssistant = CatalogModelSmartHomeDto.GoogleAssistant;
                model.SmartHomeGoogleAssistantLanguageCodes = CatalogModelSmartHomeDto.GoogleAssistantLanguageCodes == null ? null : JsonConvert.SerializeObject(CatalogModelSmartHomeDto.GoogleAssistantLanguageCodes);
            }
        }

        /// <summary>
        /// A new entity starts with default smart-home fields and keeps them when the DTO has no
        /// smart_home object.
        /// </summary>
        public CatalogModel ToCatalogModel()
        {
            var catalogModel = new CatalogModel();

            CopyTo(catalogModel);            

            return catalogModel;
        }
    }
}
