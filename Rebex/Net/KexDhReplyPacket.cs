using System.Text;
using Rebex.Security.Cryptography;

namespace Rebex.Net
{
    /// <summary>
    /// Key exchange reply: host key, fingerprint and signature, read as raw strings in this wire
    /// order.
    /// </summary>
    internal class KexDhReplyPacket : ExtendedPacket
    {
        private byte[] hostKey;
        private byte[] fingerprint;
        private byte[] signature;
        /// <summary>
        /// Protected so that a derived message can reuse this layout with a different expected type
        /// byte.
        /// </summary>
        protected KexDhReplyPacket(byte[] source, int index, int length, PacketType packetType, Encoding encoding)
        {
            PacketReader reader = new PacketReader(source, index, length, encoding);
            byte packetType2 = reader.ReadByte();
            if (packetType2 != (byte)packetType)
            {
                throw new SshException(SshExceptionCode.ProtocolError, string.Format(System.Globalization.CultureInfo.InvariantCulture, "Unexpected packet {0}.", packetType2));
            }
            this.hostKey = reader.ReadStringRaw();
            this.fingerprint = reader.ReadStringRaw();
            this.signature = reader.ReadStringRaw();
        }
        /// <summary>
        /// The public form accepts only the DH reply type.
        /// </summary>
        public KexDhReplyPacket(byte[] source, int index, int length, Encoding encoding)
            :
            this(source, index, length, PacketType.KexDhReply, encoding)
        {
        }
        public byte[] Fingerprint()
        {
            return this.fingerprint;
        }
        public byte[] Signature()
        {
            return this.signature;
        }
        public byte[] HostKey()
        {
            return this.hostKey;
        }
    }
}
