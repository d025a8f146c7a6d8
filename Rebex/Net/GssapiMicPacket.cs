namespace Rebex.Net
{
    internal class GssapiMicPacket : ExtendedPacket
    {
        private byte[] data;
        public GssapiMicPacket(byte[] data)
        {
            this.data = data;
        }
        /// <summary>
        /// The message is the header followed by the data as a single string field.
        /// </summary>
        public override void WriteTo(PacketWriter writer)
        {
            ExtendedPacket.WriteHeader(writer, PacketType.UserauthGssapiMic);
            ExtendedPacket.WriteValue(writer, this.data, false);
        }
        public byte[] Data
        {
            get { return this.data; }
        }
    }
}
