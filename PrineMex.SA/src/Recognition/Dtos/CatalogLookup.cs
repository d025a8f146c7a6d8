/*
 * Request body listing the brand, model and OS ids to look up. Model ids travel under the JSON key
 * devices, not models.
 */
#nullable enable
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PrineMex.SA.Recognition.Dtos
{
    public class CatalogLookup
    {
        [JsonProperty("brands")]
        public List<long> BrandIds { get; set; } = null!;

        [JsonProperty("devices")]
        public List<long> ModelIds { get; set; } = null!;

        [JsonProperty("oses")]
        public List<long> OsIds { get; set; } = null!;
    }
}
