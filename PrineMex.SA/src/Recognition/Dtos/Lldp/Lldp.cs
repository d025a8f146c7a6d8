#nullable enable
using Ralvorix.PassiveScanning.Domain.Parsers;
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos.Lldp
{
    /// <summary>
    /// LLDP neighbour record of a recognition request, the counterpart of CDP.Cdp; JSON names in Cdp's form.
    /// </summary>
    public class Lldp
    {
        [JsonProperty("mac-address")]
        public string? MacAddress { get; set; }

        [JsonProperty("network-address")]
        public string? NetworkAddress { get; set; }

        [JsonProperty("system-name")]
        public string? SystemName { get; set; }

        [JsonProperty("system-description")]
        public string? SystemDescription { get; set; }

        [JsonProperty("port-description")]
        public string? PortDescription { get; set; }

        public static Lldp MapFromLldpData(LldpData data) => new()
        {
            MacAddress = data.MacAddress?.ToString(),
            NetworkAddress = data.NetworkAddress,
            SystemName = data.SystemName,
            SystemDescription = data.SystemDescription,
            PortDescription = data.PortDescription
        };
    }
}
