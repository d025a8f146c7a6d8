using System;
using System.Text;
using System.Globalization;

namespace Rebex.Net
{
    internal class RequestSuccessPacket : ExtendedPacket
    {
        private object[] methodResult;
        /// <summary>
        /// The layout after the type byte depends on the type passed in, because the message does
        /// not say which request it answers. Rejected and Failure carry nothing, and Success
        /// carries one uint32.
        /// </summary>
        public RequestSuccessPacket(byte[] source, int index, int length, Encoding encoding, GlobalRequestOutcome type)
        {
            PacketReader reader = new PacketReader(source, index, length, encoding);
            byte packetType = reader.ReadByte();
            if (packetType != (byte)PacketType.RequestSuccess)
            {
                throw new SshException(SshExceptionCode.ProtocolError, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", packetType));
            }
            switch (type)
            {
                case GlobalRequestOutcome.Rejected:
                case GlobalRequestOutcome.Failure:
                    this.methodResult = new object[0];
                    break;
                case GlobalRequestOutcome.Success:
                    this.methodResult = new object[1];
                    this.methodResult[0] = reader.ReadUInt32();
                    break;
                // Any other type is refused, because its payload length cannot be known.
                default:
                    throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Leaves MethodResult null.
        /// </summary>
        public RequestSuccessPacket()
        {
        }
        public object[] MethodResult
        {
            get { return this.methodResult; }
        }
        public override void WriteTo(PacketWriter writer)
        {
            ExtendedPacket.WriteHeader(writer, PacketType.RequestSuccess);
            ExtendedPacket.WriteValue(writer, this.methodResult);
        }
    }
}
