using System.Globalization;
using System.Text;

namespace Rebex.Net
{
    /// <summary>
    /// Holds one raw value under the info-response type. The parsing constructor and WriteTo use
    /// the same layout, so a written value parses back unchanged.
    /// </summary>
    internal class GssapiTokenPacket : ExtendedPacket
    {
        private byte[] value;
        public GssapiTokenPacket(byte[] value)
        {
            this.value = value;
        }
        public GssapiTokenPacket(byte[] source, int index, int length, Encoding encoding)
        {
            PacketReader reader = new PacketReader(source, index, length, encoding);
            byte packetType = reader.ReadByte();
            if (packetType != (byte)PacketType.UserauthInfoResponse)
            {
                throw new SshException(SshExceptionCode.ProtocolError, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", packetType));
            }
            this.value = reader.ReadStringRaw();
        }
        public override void WriteTo(PacketWriter writer)
        {
            ExtendedPacket.WriteHeader(writer, PacketType.UserauthInfoResponse);
            ExtendedPacket.WriteValue(writer, this.value, false);
        }
        public byte[] Value
        {
            get { return this.value; }
        }
    }
}
