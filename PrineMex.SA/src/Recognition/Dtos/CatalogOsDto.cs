/*
 * Holds one operating-system catalog record read from JSON through the Newtonsoft property names
 * and turns it into the domain CatalogOs. ToCatalogOs creates an empty entity and hands it to
 * CopyTo, which writes every field across. Callers that already hold an entity can call CopyTo
 * directly. The four long timestamp fields go through a Utils conversion on the way; the rest are
 * copied unchanged.
 */
using System;
using PrineMex.Domain.Recognition;
using PrineMex.Utilities;
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos;

public class CatalogOsDto
{
    [JsonProperty("id")]
    public long Id { get; set; }
    [JsonProperty("os_name")] 
    public string? Name { get; set; }
    [JsonProperty("os_version")] 
    public string? Version { get; set; }
    [JsonProperty("os_build")] 
    public string? Build { get; set; }
    [JsonProperty("os_name_full")]
    public string? FullName { get; set; }
    /// <summary>
    /// Stored as a long and converted only in CopyTo. A missing JSON value leaves it at 0, which is
    /// passed to the conversion like any other value; the same holds for the release,
    /// end-of-support and end-of-life dates.
    /// </summary>
    [JsonProperty("last_update_time")]
    public long LastUpdateTime { get; set; }
    [JsonProperty("make_id")]
    public long? MakeId { get; set; }
    [JsonProperty("parent_id")]
    public long? ParentId { get; set; }
    [JsonProperty("release_date")]
    public long ReleaseDate { get; set; }
    [JsonProperty("eos_date")]
    public long EndOfSupportDate { get; set; }
    [JsonProperty("eol_date")]
    public long EndOfLifeDate { get; set; }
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
    /// <summary>
    /// Nullable, so an absent score stays null in the entity rather than becoming 0.
    /// </summary>
    [JsonProperty("match_score")]
    public byte? MatchScore { get; set; }

    /// <summary>
    /// Overwrites each target field, nulls included, so values already on the entity are lost even
    /// where the JSON left them out.
    /// </summary>
    public void CopyTo(CatalogOs os)
    {
        os.Id = (int)Id;
        os.Name = Name;
        os.Version = Version;
        os.Build = Build;
        os.FullName = FullName;
        os.LastUpdateTime = Utils.DateTimeFromMillisecondsTimestamp(LastUpdateTime);
        os.MakeId = MakeId;
        os.ParentId = ParentId;
        os.ReleaseDate = Utils.DateTimeFromMillisecondsTimestamp(ReleaseDate);
        os.EndOfSupportDate = Utils.DateTimeFromMillisecondsTimestamp(EndOfSupportDate);
        os.EndOfLifeDate = Utils.DateTimeFromMillisecondsTimestamp(EndOfLifeDate);
        os.LogoImageUrl = LogoImageUrl;
        os.BannerImageUrl = BannerImageUrl;
        os.WikipediaId = WikipediaId;
        os.WikipediaLangCode = WikipediaLangCode;
        os.WebsiteUrl = WebsiteUrl;
        os.SupportUrl = SupportUrl;
        os.SupportPhone = SupportPhone;
        os.FacebookAccount = FacebookAccount;
        os.TwitterAccount = TwitterAccount;
        os.MatchScore = MatchScore;
    }

    /// <summary>
    /// Each call returns a new entity, so nothing is shared between calls.
    /// </summary>
    public CatalogOs ToCatalogOs()
    {
        var entity = new CatalogOs();
        CopyTo(entity);
        return entity;
    }
}
