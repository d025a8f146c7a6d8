/*
 * Reads one software-catalog entry from JSON and converts it into the domain CatalogSoftware. The
 * combined software-id string is split into two integer ids during deserialization.
 * ToNormalizedSoftware then creates an entity and CopyTo fills it, copying the recognition details
 * only when that block is present.
 */
using Newtonsoft.Json;
using System;
using PrineMex.Domain.Recognition;

namespace PrineMex.SA.Recognition.Dtos;

public class CatalogSoftwareDto
{
    [JsonProperty("software-id")]
    public string? SetMetaData
    {
        set
        {
            // meta-data looks like "<software-id>-<catalog-software-id>"
            var parts = value?.Split('-') ?? Array.Empty<string>();
            // Anything other than exactly two parts is ignored, such as "1-2-3" or a value with a
            // leading minus, and both ids keep their previous values (0 by default).
            if (parts.Length != 2)
            {
                return;
            }

            // A part that fails to parse yields 0, so "12-ab" gives SoftwareId 12 and
            // CatalogSoftwareId 0.
            int.TryParse(parts[0], out int softwareId);
            int.TryParse(parts[1], out int catalogSoftwareId);
            SoftwareId = softwareId;
            CatalogSoftwareId = catalogSoftwareId;
        }
    }

    [JsonIgnore]
    public int SoftwareId { get; private set; }

    [JsonIgnore]
    public int CatalogSoftwareId { get; private set; }

    [JsonProperty("raw-hash")]
    public string? RawHash { get; set; }

    [JsonProperty("recognition")]
    public CatalogSoftwareRecognitionDto? CatalogSoftwareRecognition { get; set; }

    public void CopyTo(CatalogSoftware ns)
    {
        ns.RawHash = RawHash;
        ns.Id = CatalogSoftwareId;
        ns.SoftwareIds.Add(SoftwareId);

        // Without a recognition block, only the hash and the two ids are set. Rank and the type,
        // category and parent ids are never copied.
        if (CatalogSoftwareRecognition == null)
        {
            return;
        }

        ns.NreHash = CatalogSoftwareRecognition.NreHash;
        ns.Type = CatalogSoftwareRecognition.Type;
        ns.Category = CatalogSoftwareRecognition.Category;
        ns.Brand = CatalogSoftwareRecognition.Brand;
        ns.Name = CatalogSoftwareRecognition.Name;
        ns.Version = CatalogSoftwareRecognition.Version;
        ns.MarketVersion = CatalogSoftwareRecognition.MarketVersion;
        ns.Build = CatalogSoftwareRecognition.Build;
        ns.Edition = CatalogSoftwareRecognition.Edition;
        ns.Architecture = CatalogSoftwareRecognition.Architecture;
        ns.Language = CatalogSoftwareRecognition.Language;
        ns.Cpe = CatalogSoftwareRecognition.Cpe;
        ns.BrandId = (int?)CatalogSoftwareRecognition.BrandId;
    }

    public CatalogSoftware ToNormalizedSoftware()
    {
        var entity = new CatalogSoftware();
        CopyTo(entity);
        return entity;
    }
}
