using System.Text;
using System.Globalization;

namespace Rebex.Net
{
    /// <summary>
    /// Authentication failure reply: the methods the server still accepts, and whether the last
    /// attempt partially succeeded.
    /// </summary>
    internal class UserauthFailurePacket : ExtendedPacket
    {
        private string[] authenticationsAllowed;
        private bool partialSuccess;
        public UserauthFailurePacket(byte[] source, int index, int length, Encoding encoding)
        {
            PacketReader reader = new PacketReader(source, index, length, encoding);
            byte packetType = reader.ReadByte();
            if (packetType != (byte)PacketType.UserauthFailure)
            {
                throw new SshException(SshExceptionCode.ProtocolError, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", packetType));
            }
            // The name list comes before the boolean on the wire, so reversing these reads would
            // misparse.
            this.authenticationsAllowed = reader.ReadNameList();
            this.partialSuccess = reader.ReadBoolean();
        }
        public string[] AuthenticationsAllowed
        {
            get { return this.authenticationsAllowed; }
        }
        public bool PartialSuccess
        {
            get { return this.partialSuccess; }
        }
    }
}
