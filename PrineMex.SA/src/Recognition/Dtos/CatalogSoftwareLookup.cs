/*
 * Wraps the software inventory list that the JSON carries under the sw-inventories key.
 */
using System.Collections.Generic;
using PrineMex.Domain.Recognition;
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos;

public class CatalogSoftwareLookup
{
    [JsonProperty("sw-inventories")]
    public List<SoftwareInventoryLookup>? Inventories { get; set; }
}
