/*
 * Carries one brand record as it arrives in catalog JSON and turns it into the CatalogBrand domain
 * entity. CopyTo fills an existing entity, and ToCatalogBrand runs the same copy on a new one, so
 * both paths map fields identically. Only two fields change shape on the way. The class list is
 * stored as a JSON string, and the numeric update time is passed through
 * Utils.DateTimeFromMillisecondsTimestamp. Every other field passes through unchanged.
 */
#nullable enable
using PrineMex.Domain.Recognition;
using PrineMex.Utilities;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PrineMex.SA.Recognition.Dtos
{
    public class CatalogBrandDto
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("name")]
        public string? Name { get; set; }

        [JsonProperty("country_code")]
        public string? CountryCode { get; set; }

        [JsonProperty("classes")]
        public List<string>? Classes { get; set; }

        /// <summary>
        /// Stays 0 when the JSON has no last_update_time, and CopyTo still passes that 0 to the
        /// timestamp conversion.
        /// </summary>
        [JsonProperty("last_update_time")]
        public long LastUpdateTime { get; set; }

        [JsonProperty("logo_image_url")]
        public string? LogoImageUrl { get; set; }

        [JsonProperty("banner_image_url")]
        public string? BannerImageUrl { get; set; }

        [JsonProperty("wikipedia_id")]
        public string? WikipediaId { get; set; }

        [JsonProperty("wikipedia_lang_code")]
        public string? WikipediaLangCode { get; set; }

        [JsonProperty("website_url")]
        public string? WebsiteUrl { get; set; }

        [JsonProperty("support_url")]
        public string? SupportUrl { get; set; }

        [JsonProperty("support_phone")]
        public string? SupportPhone { get; set; }

        [JsonProperty("facebook_account")]
        public string? FacebookAccount { get; set; }

        [JsonProperty("twitter_account")]
        public string? TwitterAccount { get; set; }

        [JsonProperty("instagram_account")]
        public string? InstagramAccount { get; set; }

        [JsonProperty("pinterest_account")]
        public string? PinterestAccount { get; set; }

        [JsonProperty("youtube_account")]
        public string? YoutubeAccount { get; set; }

        [JsonProperty("linkedin_account")]
        public string? LinkedInAccount { get; set; }

        [JsonProperty("warranty_url")]
        public string? WarrantyUrl { get; set; }

        [JsonProperty("warranty_direct_url")]
        public string? WarrantyDirectUrl { get; set; }

        [JsonProperty("community_url")]
        public string? CommunityUrl { get; set; }

        /// <summary>
        /// Nullable, so an absent score stays distinct from a score of 0.
        /// </summary>
        [JsonProperty("match_score")]
        public byte? MatchScore { get; set; }

        /// <summary>
        /// Every assignment is unconditional, so a field the DTO lacks overwrites the target's
        /// existing value with null. Reusing an entity replaces its values rather than merging into
        /// them.
        /// </summary>
        public void CopyTo(CatalogBrand brand)
        {
            brand.Id = (int)Id;
            brand.Name = Name;
            brand.CountryCode = CountryCode;
            // Null stays null rather than becoming the string "null". A list such as
            // ["tv","audio"] is stored as the text ["tv","audio"], and an empty list as [].
            brand.Classes = Classes == null ? null : JsonConvert.SerializeObject(Classes);
            brand.LastUpdateTime = Utils.DateTimeFromMillisecondsTimestamp(LastUpdateTime);
            brand.LogoImageUrl = LogoImageUrl;
            brand.BannerImageUrl = BannerImageUrl;
            brand.WikipediaId = WikipediaId;
            brand.WikipediaLangCode = WikipediaLangCode;
            brand.WebsiteUrl = WebsiteUrl;
            brand.SupportUrl = SupportUrl;
            brand.SupportPhone = SupportPhone;
            brand.FacebookAccount = FacebookAccount;
            brand.TwitterAccount = TwitterAccount;
            brand.InstagramAccount = InstagramAccount;
            brand.PinterestAccount = PinterestAccount;
            brand.YoutubeAccount = YoutubeAccount;
            brand.LinkedInAccount = LinkedInAccount;
            brand.WarrantyUrl = WarrantyUrl;
            brand.WarrantyDirectUrl = WarrantyDirectUrl;
            brand.CommunityUrl = CommunityUrl;
            brand.MatchScore = MatchScore;
        }

        /// <summary>
        /// Wraps CopyTo so new and updated entities share one mapping.
        /// </summary>
        public CatalogBrand ToCatalogBrand()
        {
            var catalogBrand = new CatalogBrand();

            CopyTo(catalogBrand);

            return catalogBrand;
        }
    }
}
