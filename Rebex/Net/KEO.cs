/*
 * Parses a packet of type 31 from a byte range and keeps the two raw byte strings that follow the
 * type byte, which the two accessors return as stored.
 */
using System.Text;
using System.Globalization;

namespace Rebex.Net
{
    internal class KEO : ExtendedPacket
    {
        private readonly byte[] dhE;
        private readonly byte[] dhF;
        public KEO(byte[] source, int index, int length, Encoding encoding)
        {
            PacketReader reader = new PacketReader(source, index, length, encoding);
            byte packetType = reader.ReadByte();
            // Any other type byte throws before more is read, so an object only exists for a
            // type-31 packet.
            if (packetType != 31)
            {
                throw new SshException(SshExceptionCode.ProtocolError, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", packetType));
            }
            // Read order matters: the first string goes to DH_E and the second to DH_F.
            this.dhE = reader.ReadStringRaw();
            this.dhF = reader.ReadStringRaw();
        }
        public byte[] DH_E()
        {
            return this.dhE;
        }
        public byte[] DH_F()
        {
            return this.dhF;
        }
    }
}
