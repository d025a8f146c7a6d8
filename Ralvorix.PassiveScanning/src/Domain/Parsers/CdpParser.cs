/*
 * Turns a decoded CDP packet into a CdpData record. It starts from the packet's organization code,
 * then walks the TLV list once and copies each recognised TLV's value into the matching field.
 */
using PrineMex.Logging;
using PrineMex.Utilities;

namespace Ralvorix.PassiveScanning.Domain.Parsers

{
	public class CdpParser : ICdpParser
	{
		public CdpData Parse(CdpPacket packet)
		{
			CdpData cdpData = new CdpData
			{
				Organization = packet.OrganizationCode.GetDescription()
			};
			foreach (CdpPacket.CdpTlv tlv in packet.TlvCollection)
			{
				try
				{
					// TLVs are matched by runtime type. Unmatched types are ignored, and a
					// repeated type overwrites the value taken from the earlier TLV.
					switch (tlv)
					{
						case CdpPacket.DeviceIdCdpTlv deviceIdCdpTlv:
							cdpData.DeviceId = deviceIdCdpTlv.Value;
							break;
						case CdpPacket.AddressesCdpTlv addressesCdpTlv:
							// Only IPv4 entries are kept. An entry whose IpAddress is null fails
							// the ?. comparison and is dropped, so the list can end up empty.
							cdpData.Addresses = (from a in addressesCdpTlv.Value
												 where a.IpAddress?.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork
												 select a.IpAddress).ToList();
							break;
						case CdpPacket.PortIdCdpTlv portIdCdpTlv:
							cdpData.PortId = portIdCdpTlv.Value;
							break;
						case CdpPacket.CapabilitiesCdpTlv capabilitiesCdpTlv:
							cdpData.Capabilities = (int)capabilitiesCdpTlv.Value;
							break;
						case CdpPacket.SoftwareVersionCdpTlv softwareVersionCdpTlv:
							cdpData.SoftwareVersion = softwareVersionCdpTlv.Value;
							break;
						case CdpPacket.PlatformCdpTlv platformCdpTlv:
							cdpData.Platform = platformCdpTlv.Value;
							break;
						case CdpPacket.SystemNameCdpTlv systemNameCdpTlv:
							cdpData.SystemName = systemNameCdpTlv.Value;
							break;
						case CdpPacket.SystemOidCdpTlv systemOidCdpTlv:
							cdpData.SystemOid = systemOidCdpTlv.Value;
							break;
						case CdpPacket.ManagementAddressesCdpTlv managementAddressesCdpTlv:
							cdpData.ManagementAddresses = (from a in managementAddressesCdpTlv.Value
														   where a.IpAddress?.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork
														   select a.IpAddress).ToList();
							break;
					}
				}
				catch (Exception ex)
				{
					// A failure on one TLV is logged at Debug level and the loop moves on, so the
					// fields already filled are still returned.
					Logger.LogSection(LogSection.Transport, LogLevel.Debug, ex, "[DEBUG_CdpParser:32] catch block at line 32");
				}
			}
			return cdpData;
		}
	}
}
