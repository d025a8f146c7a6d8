using System.Text;
using System.Globalization;

namespace Rebex.Net
{
    /// <summary>
    /// Channel open failure: recipient channel, reason code, description and language tag, in this
    /// order both when read and when written.
    /// </summary>
    internal class ChannelOpenFailurePacket : ExtendedPacket
    {
        private uint recipientChannel;
        private uint reasonCode;
        private string reasonDescription;
        private string languageTag;
        public ChannelOpenFailurePacket(uint recipient, uint reason, string description)
        {
            this.recipientChannel = recipient;
            this.reasonCode = reason;
            this.reasonDescription = description;
            // Locally built failures always send an empty language tag.
            this.languageTag = "";
        }
        public ChannelOpenFailurePacket(byte[] source, int index, int length, Encoding encoding)
        {
            PacketReader reader = new PacketReader(source, index, length, encoding);
            byte packetType = reader.ReadByte();
            if (packetType != (byte)PacketType.ChannelOpenFailure)
            {
                throw new SshException(SshExceptionCode.ProtocolError, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", packetType));
            }
            this.recipientChannel = reader.ReadUInt32();
            this.reasonCode = reader.ReadUInt32();
            this.reasonDescription = reader.ReadString();
            this.languageTag = reader.ReadString();
        }

        public override void WriteTo(PacketWriter writer)
        {
            ExtendedPacket.WriteHeader(writer, PacketType.ChannelOpenFailure);
            ExtendedPacket.WriteValue(writer, this.recipientChannel);
            ExtendedPacket.WriteValue(writer, this.reasonCode);
            ExtendedPacket.WriteValue(writer, this.reasonDescription);
            ExtendedPacket.WriteValue(writer, this.languageTag);
        }

        public uint ReasonCode
        {
            get { return this.reasonCode; }
        }
        public uint RecipientChannel
        {
            get { return this.recipientChannel; }
        }
        public string ReasonDescription
        {
            get { return this.reasonDescription; }
        }
    }
}
