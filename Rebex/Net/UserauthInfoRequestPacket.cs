using System;
using System.Text;
using System.Globalization;

namespace Rebex.Net
{
    /// <summary>
    /// Keyboard-interactive info request: name, instruction and language, then a count of prompt
    /// and visibility pairs.
    /// </summary>
    internal class UserauthInfoRequestPacket : ExtendedPacket
    {
        private string name;
        private string instruction;
        private string language;
        private string[] prompts;
        private bool[] promptsVisibility;
        public UserauthInfoRequestPacket(byte[] source, int index, int length, Encoding encoding)
        {
            PacketReader reader = new PacketReader(source, index, length, encoding);
            byte packetType = reader.ReadByte();
            if (packetType != (byte)PacketType.UserauthInfoRequest)
            {
                throw new SshException(SshExceptionCode.ProtocolError, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", packetType));
            }
            this.name = reader.ReadString();
            this.instruction = reader.ReadString();
            this.language = reader.ReadString();
            uint promptCount = reader.ReadUInt32();
            // Counts above 1024 are rejected before the arrays are allocated, so a bogus count
            // cannot force a huge allocation. A count of zero gives empty arrays.
            if (promptCount > 1024)
                throw new InvalidOperationException();
            this.prompts = new string[promptCount];
            this.promptsVisibility = new bool[promptCount];
            // Each prompt is followed directly by its visibility flag, and both arrays share the
            // same index.
            for (int i = 0; i < this.prompts.Length; i++)
            {
                this.prompts[i] = reader.ReadString();
                this.promptsVisibility[i] = reader.ReadBoolean();
            }
        }
        public string Name
        {
            get { return this.name; }
        }
        public string Instruction
        {
            get { return this.instruction; }
        }
        public string[] Prompts
        {
            get { return this.prompts; }
        }
        public bool[] PromptsVisibility
        {
            get { return this.promptsVisibility; }
        }
    }
}
