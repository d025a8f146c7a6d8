using System.Globalization;
using System.Text;
using Rebex.Security.Cryptography;

namespace Rebex.Net
{
    /// <summary>
    /// Reads one raw string after the type byte and exposes it parsed as an object identifier.
    /// </summary>
    internal class GssapiResponsePacket : ExtendedPacket
    {
        private ObjectIdentifier objectIdentifier;
        public GssapiResponsePacket(byte[] source, int index, int length, Encoding encoding)
        {
            PacketReader reader = new PacketReader(source, index, length, encoding);
            byte packetType = reader.ReadByte();
            // This accepts the same type byte as UserauthInfoRequestPacket, so the caller must choose which of the two
            // parsers applies.
            if (packetType != (byte)PacketType.UserauthInfoRequest)
            {
                throw new SshException(SshExceptionCode.ProtocolError, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", packetType));
            }
            byte[] methodIdentifier = reader.ReadStringRaw();
            this.objectIdentifier = ObjectIdentifier.Parse(methodIdentifier);
        }
        public ObjectIdentifier MethodIdentifier
        {
            get { return this.objectIdentifier; }
        }
    }
}
