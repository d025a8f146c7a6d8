/*
 * Turns one CdpPacket into its CdpData through a single Parse call.
 */
namespace Ralvorix.PassiveScanning.Domain.Parsers;

public interface ICdpParser
{
	CdpData Parse(CdpPacket packet);
}
