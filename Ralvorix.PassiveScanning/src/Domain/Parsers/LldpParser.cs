/*
 * Builds an LldpData from a PacketDotNet LLDP packet by visiting each TLV once. It copies the
 * chassis ID, system name, system description, port description and management address, and
 * ignores every other TLV.
 */
using PrineMex.Logging;
using PacketDotNet;
using PacketDotNet.Lldp;

namespace Ralvorix.PassiveScanning.Domain.Parsers
{
	public class LldpParser : ILldpParser
	{
		public LldpParser()
		{
		}

		public LldpData Parse(LldpPacket packet)
		{
			LldpData lldpData = new LldpData();
			foreach (PacketDotNet.Lldp.Tlv item in packet.TlvCollection)
			{
				try
				{
					// A later TLV of the same type overwrites the value from an earlier one.
					switch (item)
					{
						case ChassisIdTlv chassisIdTlv:
							lldpData.MacAddress = chassisIdTlv.MACAddress;
							break;
						case SystemNameTlv systemNameTlv:
							lldpData.SystemName = systemNameTlv.Name;
							break;
						case SystemDescriptionTlv systemDescriptionTlv:
							lldpData.SystemDescription = systemDescriptionTlv.Description;
							break;
						case PortDescriptionTlv portDescriptionTlv:
							lldpData.PortDescription = portDescriptionTlv.Description;
							break;
						case ManagementAddressTlv managementAddressTlv:
							// A missing address gives an empty string rather than null. A null
							// NetworkAddress therefore means no management TLV was read.
							lldpData.NetworkAddress = managementAddressTlv.Address?.Address?.ToString() ?? "";
							break;
					}
				}
				catch (InvalidCastException ex)
				{
					// Cast failures are logged as warnings and other exceptions as errors. Either
					// way the loop continues with the next TLV.
					Logger.LogSection(LogSection.Transport, LogLevel.Warn, ex, $"Was unable to decode TLV-type {item.Type}. Type might not be supported. Exception: {ex.Message}");
				}
				catch (Exception ex)
				{
					Logger.LogSection(LogSection.Transport, LogLevel.Error, ex, $"Was unable to decode TLV-type {item.Type}. Exception: {ex.Message}");
				}
			}
			return lldpData;
		}
	}
}
