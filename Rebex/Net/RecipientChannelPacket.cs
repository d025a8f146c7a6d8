using System;

namespace Rebex.Net
{
    /// <summary>
    /// Only for messages whose sole field is the recipient channel. Other types are refused at
    /// construction, so WriteTo never pairs a header with the wrong body.
    /// </summary>
    internal class RecipientChannelPacket : ExtendedPacket
    {
        private PacketType type;
        private uint recipientChannel;

        public RecipientChannelPacket(PacketType type, uint recipientChannel)
        {
            switch (type)
            {
                case PacketType.ChannelEof:
                case PacketType.ChannelClose:
                case PacketType.ChannelRequest:
                case PacketType.ChannelSuccess:
                case PacketType.ChannelFailure:
                    this.type = type;
                    this.recipientChannel = recipientChannel;
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        public override void WriteTo(PacketWriter writer)
        {
            ExtendedPacket.WriteHeader(writer, this.type);
            ExtendedPacket.WriteValue(writer, this.recipientChannel);
        }
    }
}
