/*
 * Holds values taken from a CDP announcement as settable properties; Capabilities is nullable so a
 * missing value stays distinct from zero.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net;

namespace Ralvorix.PassiveScanning.Domain.Parsers
{
    public class CdpData
    {
        public CdpData() { }

        public string Organization { get; set; }
        public string DeviceId { get; set; }
        public string PortId { get; set; }
        public string SoftwareVersion { get; set; }
        public string Platform { get; set; }
        public int? Capabilities { get; set; }
        public string SystemName { get; set; }
        public string SystemOid { get; set; }

        /// <summary>
        /// Both address lists start empty rather than null and are converted to and from JSON
        /// through IPAddressConverter.
        /// </summary>
        [JsonConverter(typeof(IPAddressConverter))]
        public List<IPAddress> Addresses { get; set; } = new List<IPAddress>();

        [JsonConverter(typeof(IPAddressConverter))]
        public List<IPAddress> ManagementAddresses { get; set; } = new List<IPAddress>();
    }
}
