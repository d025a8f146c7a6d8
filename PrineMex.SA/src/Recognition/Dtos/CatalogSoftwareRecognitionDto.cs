/*
 * Holds the recognition details attached to a software-catalog entry, bound by Newtonsoft to
 * hyphenated JSON keys. CatalogSoftwareDto.CopyTo reads it to fill the domain entity.
 */
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos;

public class CatalogSoftwareRecognitionDto
{
    [JsonProperty("nre-hash")]
    public string? NreHash { get; set; }

    /// <summary>
    /// Nullable, so an absent rank stays null rather than reading as 0.
    /// </summary>
    [JsonProperty("rank")]
    public int? Rank { get; set; }

    [JsonProperty("type")]
    public string? Type { get; set; }

    [JsonProperty("category")]
    public string? Category { get; set; }

    [JsonProperty("brand")]
    public string? Brand { get; set; }

    [JsonProperty("name")]
    public string? Name { get; set; }

    [JsonProperty("version")]
    public string? Version { get; set; }

    [JsonProperty("market-ver")]
    public string? MarketVersion { get; set; }

    [JsonProperty("build")]
    public string? Build { get; set; }

    [JsonProperty("edition")]
    public string? Edition { get; set; }

    [JsonProperty("arch")]
    public string? Architecture { get; set; }

    [JsonProperty("lang")]
    public string? Language { get; set; }

    [JsonProperty("cpe")]
    public string? Cpe { get; set; }

    [JsonProperty("type-id")]
    public long? TypeId { get; set; }

    [JsonProperty("category-id")]
    public long? CategoryId { get; set; }

    [JsonProperty("parent-id")]
    public long? ParentId { get; set; }

    /// <summary>
    /// This is the only id carried into the domain entity, where it is cast from long to int.
    /// </summary>
    [JsonProperty("brand-id")]
    public long? BrandId { get; set; }
}
