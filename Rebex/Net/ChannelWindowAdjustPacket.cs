using System.Globalization;
using System.Text;

namespace Rebex.Net
{
    /// <summary>
    /// Window adjust: bytesToAdd is added to the recipient channel's window by the side that
    /// receives it. The same layout is used for sending and for parsing.
    /// </summary>
    internal class ChannelWindowAdjustPacket : ExtendedPacket
    {
        private uint recipientChannel;
        private uint bytesToAdd;
        public ChannelWindowAdjustPacket(uint recipientChannel, uint bytesToAdd)
        {
            this.recipientChannel = recipientChannel;
            this.bytesToAdd = bytesToAdd;
        }
        public ChannelWindowAdjustPacket(byte[] source, int index, int length, Encoding encoding)
        {
            PacketReader reader = new PacketReader(source, index, length, encoding);
            byte packetType = reader.ReadByte();
            if (packetType != (byte)PacketType.ChannelWindowAdjust)
            {
                throw new SshException(SshExceptionCode.ProtocolError, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", packetType));
            }
            this.recipientChannel = reader.ReadUInt32();
            this.bytesToAdd = reader.ReadUInt32();
        }
        public uint RecipientChannel
        {
            get { return this.recipientChannel; }
        }
        public uint BytesToAdd
        {
            get { return this.bytesToAdd; }
        }
        public override void WriteTo(PacketWriter writer)
        {
            ExtendedPacket.WriteHeader(writer, PacketType.ChannelWindowAdjust);
            ExtendedPacket.WriteValue(writer, this.recipientChannel);
            ExtendedPacket.WriteValue(writer, this.bytesToAdd);
        }
    }
}
