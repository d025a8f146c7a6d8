/*
 * Data object that Newtonsoft.Json fills from JSON with "name" and "services" keys; either may
 * stay null.
 */
using PrineMex.Domain.Bonjour;
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos;

public class Bonjour
{
    [JsonProperty("name")]
    public string? Name { get; set; }


    [JsonProperty("services")]
    public IList<BonjourService>? Services { get; set; }
}
