namespace Rebex.Net
{
    /// <summary>
    /// Sends count bytes starting at index in data, so callers can pass a slice of a larger buffer.
    /// That buffer must stay unchanged until WriteTo runs.
    /// </summary>
    internal class ChannelDataPacket : ExtendedPacket
    {
        private uint recipientChannel;
        private byte[] data;
        private int index;
        private int count;
        public ChannelDataPacket(uint recipientChannel, byte[] data, int index, int count)
        {
            this.recipientChannel = recipientChannel;
            this.data = data;
            this.index = index;
            this.count = count;
        }
        public override void WriteTo(PacketWriter writer)
        {
            ExtendedPacket.WriteHeader(writer, PacketType.ChannelData);
            ExtendedPacket.WriteValue(writer, this.recipientChannel);
            ExtendedPacket.WriteValue(writer, this.data, this.index, this.count, false);
        }
    }
}
