using System.Globalization;
using System.Text;

namespace Rebex.Net
{
    /// <summary>
    /// Request failure has no fields past the type byte, so parsing only checks that byte and
    /// writing emits only the header.
    /// </summary>
    internal class RequestFailurePacket : ExtendedPacket
    {
        public RequestFailurePacket(byte[] source, int index, int length, Encoding encoding)
        {
            PacketReader reader = new PacketReader(source, index, length, encoding);
            byte packetType = reader.ReadByte();
            if (packetType != (byte)PacketType.RequestFailure)
            {
                throw new SshException(SshExceptionCode.ProtocolError, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", packetType));
            }
        }
        public RequestFailurePacket()
        {
        }
        public override void WriteTo(PacketWriter writer)
        {
            ExtendedPacket.WriteHeader(writer, PacketType.RequestFailure);
        }
    }
}
