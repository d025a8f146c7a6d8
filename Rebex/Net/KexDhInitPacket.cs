namespace Rebex.Net
{
    internal class KexDhInitPacket : ExtendedPacket
    {
        private byte[] value;
        public KexDhInitPacket(byte[] value)
        {
            this.value = value;
        }
        /// <summary>
        /// The message is the header followed by the value as a single string field.
        /// </summary>
        public override void WriteTo(PacketWriter writer)
        {
            ExtendedPacket.WriteHeader(writer, PacketType.KexDhInit);
            ExtendedPacket.WriteValue(writer, this.value, false);
        }
        protected byte[] Fingerprint()
        {
            return this.value;
        }
    }
}
