using System;
using System.Text;
using System.Globalization;

namespace Rebex.Net
{
    /// <summary>
    /// Channel open message. A session carries no extra fields. Both TCP/IP forms carry host, port,
    /// originator host and originator port.
    /// </summary>
    internal class ChannelOpenPacket : ExtendedPacket
    {
        public const string SessionChannelName = "session";
        public const string DirectTcpIpChannelName = "direct-tcpip";
        public const string ForwardedTcpIpChannelName = "forwarded-tcpip";
        private string channelType;
        private uint senderChannel;
        private uint initialWindowSize;
        private uint maximumPacketSize;
        private object[] extra;
        public ChannelOpenPacket(byte[] source, int index, int length, Encoding encoding)
        {
            PacketReader r = new PacketReader(source, index, length, encoding);
            byte packetType = r.ReadByte();
            if (packetType != (byte)PacketType.ChannelOpen)
            {
                throw new SshException(SshExceptionCode.ProtocolError, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", packetType));
            }
            this.channelType = r.ReadString();
            this.senderChannel = r.ReadUInt32();
            this.initialWindowSize = r.ReadUInt32();
            this.maximumPacketSize = r.ReadUInt32();
            // Unknown channel types are refused, because the size of their extra fields is not
            // known.
            switch (this.channelType)
            {
                case ChannelOpenPacket.SessionChannelName:
                    break;
                case ChannelOpenPacket.ForwardedTcpIpChannelName:
                case ChannelOpenPacket.DirectTcpIpChannelName:
                    // The order is string, uint32, string, uint32; WriteTo emits Extra in the same
                    // order.
                    this.extra = new object[] { r.ReadString(), r.ReadUInt32(), r.ReadString(), r.ReadUInt32() };
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// For the TCP/IP types, extraData holds a host string and an int port. For a session it
        /// must be empty, and Extra stays null.
        /// </summary>
        public ChannelOpenPacket(SshChannel channel, int maximumPacketSize, object[] extraData)
        {
            switch (channel.Type)
            {
                case SshChannelType.Session:
                    this.channelType = SessionChannelName;
                    if (extraData.Length != 0)
                        throw new NotSupportedException();
                    break;
                case SshChannelType.DirectTcpIp:
                    this.channelType = DirectTcpIpChannelName;
                    this.extra = new object[] { (string)extraData[0], (uint)(int)extraData[1], "0.0.0.0", (uint)0 };
                    break;
                case SshChannelType.ForwardedTcpIp:
                    this.channelType = ForwardedTcpIpChannelName;
                    this.extra = new object[] { (string)extraData[0], (uint)(int)extraData[1], "0.0.0.0", (uint)0 };
                    break;
                default:
                    throw new NotSupportedException();
            }
            this.senderChannel = channel.LocalChannelNumber;
            this.initialWindowSize = (uint)channel.LocalWindowSize;
            // The advertised maximum packet size is never larger than the initial window. Example:
            // a window of 0x8000 and a maximum of 0x10000 give 0x8000.
            this.maximumPacketSize = (uint)Math.Min(initialWindowSize, maximumPacketSize);
        }

        public string ChannelType
        {
            get { return this.channelType; }
        }
        public uint SenderChannel
        {
            get { return this.senderChannel; }
        }
        public uint InitialWindowSize
        {
            get { return this.initialWindowSize; }
        }
        public uint MaximumPacketSize
        {
            get { return this.maximumPacketSize; }
        }
        public object[] Extra
        {
            get { return this.extra; }
        }
        public override void WriteTo(PacketWriter writer)
        {
            ExtendedPacket.WriteHeader(writer, PacketType.ChannelOpen);
            ExtendedPacket.WriteValue(writer, this.channelType);
            ExtendedPacket.WriteValue(writer, this.senderChannel);
            ExtendedPacket.WriteValue(writer, this.initialWindowSize);
            ExtendedPacket.WriteValue(writer, this.maximumPacketSize);
            ExtendedPacket.WriteValue(writer, this.extra);
        }
    }
}
