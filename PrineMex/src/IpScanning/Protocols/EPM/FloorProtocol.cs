/*
 * Byte-valued protocol identifiers; UUID is written in decimal (0x0D), the others in hexadecimal.
 */
namespace PrineMex.IpScanning.Protocols.EPM
{
    public enum FloorProtocol : byte
    {
        DOD_UDP = 0x08,
        DOD_TCP = 0x07,
        DOD_IP = 0x09,
        NetBIOS = 0x11,
        NamedPipes = 0x10,
        UUID = 13
    }
}
