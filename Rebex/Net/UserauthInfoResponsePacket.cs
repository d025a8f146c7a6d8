namespace Rebex.Net
{
    internal class UserauthInfoResponsePacket : ExtendedPacket
    {
        private string[] responses;
        /// <summary>
        /// The count is written first, then the responses in the order given, so they must line up
        /// with the prompts they answer.
        /// </summary>
        public UserauthInfoResponsePacket(params string[] responses)
        {
            this.responses = responses;
        }
        public override void WriteTo(PacketWriter writer)
        {
            ExtendedPacket.WriteHeader(writer, PacketType.UserauthInfoResponse);
            ExtendedPacket.WriteValue(writer, (uint)this.responses.Length);
            for (int i = 0; i < this.responses.Length; i++)
            {
                ExtendedPacket.WriteValue(writer, this.responses[i]);
            }
        }
    }
}
