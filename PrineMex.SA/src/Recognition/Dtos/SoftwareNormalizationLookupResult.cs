using System.Collections.Generic;
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos;

/// <summary>
/// Answer of the software normalization service: per inventory sent, the catalog entries found.
/// The inventories come under the request's JSON name ("sw-inventories").
/// </summary>
public class SoftwareNormalizationLookupResult
{
    [JsonProperty("sw-inventories")]
    public List<SoftwareNormalizationInventoryResult>? Inventories { get; set; }
}

public class SoftwareNormalizationInventoryResult
{
    [JsonProperty("catalog-software")]
    public List<CatalogSoftwareDto> CatalogSoftwares { get; set; } = new List<CatalogSoftwareDto>();
}
