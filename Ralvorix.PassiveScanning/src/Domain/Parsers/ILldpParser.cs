/*
 * Turns one PacketDotNet LldpPacket into its LldpData through a single Parse call.
 */
using PacketDotNet;

namespace Ralvorix.PassiveScanning.Domain.Parsers;

public interface ILldpParser
{
	LldpData Parse(LldpPacket packet);
}
