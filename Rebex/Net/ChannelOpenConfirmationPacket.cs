using System;
using System.Text;
using System.Globalization;

namespace Rebex.Net
{
    /// <summary>
    /// Channel open confirmation, either parsed from the peer or built locally to accept the peer's
    /// open.
    /// </summary>
    internal class ChannelOpenConfirmationPacket : ExtendedPacket
    {
        private uint recipientChannel;
        private uint senderChannel;
        private uint initialWindowSize;
        private uint maximumPacketSize;
        public ChannelOpenConfirmationPacket(byte[] source, int index, int length, Encoding encoding)
        {
            PacketReader reader = new PacketReader(source, index, length, encoding);
            byte packetType = reader.ReadByte();
            if (packetType != (byte)PacketType.ChannelOpenConfirmation)
            {
                throw new SshException(SshExceptionCode.ProtocolError, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", packetType));
            }
            this.recipientChannel = reader.ReadUInt32();
            this.senderChannel = reader.ReadUInt32();
            this.initialWindowSize = reader.ReadUInt32();
            this.maximumPacketSize = reader.ReadUInt32();
        }

        public ChannelOpenConfirmationPacket(uint recipientChannel, uint senderChannel, uint initialWindowSize, int maximumPacketSize)
        {
            this.recipientChannel = recipientChannel;
            this.senderChannel = senderChannel;
            this.initialWindowSize = initialWindowSize;
            // The locally advertised maximum packet size is capped at 0x1F800. Example: 0x40000
            // becomes 0x1F800, while 0x8000 stays unchanged.
            this.maximumPacketSize = (uint)Math.Min(0x1F800, maximumPacketSize);
        }

        public uint RecipientChannel
        {
            get { return this.recipientChannel; }
        }
        public uint SenderChannel
        {
            get { return this.senderChannel; }
        }
        public uint InitialWindowSize
        {
            get { return this.initialWindowSize; }
        }
        public int MaximumPacketSize
        {
            get
            {
                // The peer may send any uint32, so values above int.MaxValue are clamped to
                // int.MaxValue instead of wrapping to a negative number.
                if (this.maximumPacketSize <= int.MaxValue)
                    return (int)this.maximumPacketSize;
                return int.MaxValue;
            }
        }

        public override void WriteTo(PacketWriter writer)
        {
            ExtendedPacket.WriteHeader(writer, PacketType.ChannelOpenConfirmation);
            ExtendedPacket.WriteValue(writer, this.recipientChannel);
            ExtendedPacket.WriteValue(writer, this.senderChannel);
            ExtendedPacket.WriteValue(writer, this.initialWindowSize);
            ExtendedPacket.WriteValue(writer, this.maximumPacketSize);
        }
    }
}
