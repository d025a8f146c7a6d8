/*
 * Lookup response holding brand, model and OS records keyed by integer id. Any key missing from
 * the JSON leaves its dictionary null.
 */
#nullable enable
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PrineMex.SA.Recognition.Dtos
{
    public class CatalogLookupResult
    {
        [JsonProperty("brands")]
        public Dictionary<int, CatalogBrandDto> Brands { get; set; } = null!;

        [JsonProperty("models")]
        public Dictionary<int, CatalogModelDto> Models { get; set; } = null!;

        [JsonProperty("oses")]
        public Dictionary<int, CatalogOsDto> Oses { get; set; } = null!;
    }
}
