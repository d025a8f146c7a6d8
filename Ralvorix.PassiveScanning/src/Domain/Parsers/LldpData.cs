/*
 * Holds the fields LldpParser copies out of an LLDP packet. Each field stays null unless a
 * matching TLV was seen.
 */
using System.Net.NetworkInformation;

namespace Ralvorix.PassiveScanning.Domain.Parsers
{
	public class LldpData
	{
		public PhysicalAddress? MacAddress { get; set; }

		public string? NetworkAddress { get; set; }

		public string? SystemName { get; set; }

		public string? SystemDescription { get; set; }

		public string? PortDescription { get; set; }
	}
}
