/*
 * Serializable copy of a parser-side CdpData record, built by copying each field one to one. Both
 * address lists start as empty lists, and the mapper replaces a null source list with an empty
 * one, so a freshly built object can be enumerated without null checks.
 */
#nullable enable
using Ralvorix.PassiveScanning.Domain.Parsers;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net;

namespace PrineMex.SA.Recognition.Dtos.CDP
{
    public class Cdp
    {
        [JsonProperty("organization")]
        public string? Organization { get; set; }

        [JsonProperty("device-id")]
        public string? DeviceId { get; set; }

        [JsonProperty("port-id")]
        public string? PortId { get; set; }

        [JsonProperty("version")]
        public string? SoftwareVersion { get; set; }

        [JsonProperty("platform")]
        public string? Platform { get; set; }

        [JsonProperty("capabilities")]
        public int? Capabilities { get; set; }

        [JsonProperty("system-name")]
        public string? SystemName { get; set; }

        [JsonProperty("system-oid")]
        public string? SystemOid { get; set; }

        /// <summary>
        /// The converter attribute handles the IPAddress elements, and the initializer keeps the
        /// list non-null when the JSON omits the key.
        /// </summary>
        [JsonProperty("addresses")]
        [JsonConverter(typeof(IPAddressConverter))]
        public List<IPAddress> Addresses { get; set; } = new List<IPAddress>();

        [JsonProperty("management-addresses")]
        [JsonConverter(typeof(IPAddressConverter))]
        public List<IPAddress> ManagementAddresses { get; set; } = new List<IPAddress>();

        /// <summary>
        /// Throws NullReferenceException when data is null. Lists are assigned by reference, so the
        /// result and data share the same list instances. The one exception is a null source list,
        /// which gets a new empty list.
        /// </summary>
        public static Cdp MapFromCdpData(CdpData data) => new()
        {
            Organization = data.Organization,
            DeviceId = data.DeviceId,
            PortId = data.PortId,
            SoftwareVersion = data.SoftwareVersion,
            Platform = data.Platform,
            Capabilities = data.Capabilities,
            SystemName = data.SystemName,
            SystemOid = data.SystemOid,
            Addresses = data.Addresses ?? [],
            ManagementAddresses = data.ManagementAddresses ?? []
        };
    }
}
