using PacketDotNet;

namespace Ralvorix.PassiveScanning.Tools;

public static class PacketExtensions
{
    /// <summary>
    /// The bytes a packet carries after its own header: the raw payload, or the bytes of the packet
    /// PacketDotNet parsed from it (e.g. DHCP over UDP); null when it carries none.
    /// </summary>
    public static byte[] GetPayloadBytes(this Packet packet)
    {
        return packet.PayloadData ?? packet.PayloadPacket?.Bytes;
    }
}
