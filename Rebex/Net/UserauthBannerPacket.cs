using System;
using System.Globalization;
using System.Text;

namespace Rebex.Net
{
    internal class UserauthBannerPacket : ExtendedPacket
    {
        private string bannerText;
        public UserauthBannerPacket(byte[] source, int index, int length, Encoding encoding)
        {
            PacketReader reader = new PacketReader(source, index, length, encoding);
            byte packetType = reader.ReadByte();
            if (packetType != (byte)PacketType.UserauthBanner)
            {
                throw new SshException(SshExceptionCode.ProtocolError, String.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", packetType));
            }
            string banner = reader.ReadString();
            StringBuilder sb = new StringBuilder();
            // Control characters and DEL become spaces while newlines stay, so the banner cannot
            // carry terminal control codes and keeps its length. Example: "a\tb\n" becomes "a
            // b\n".
            for (int i = 0; i < banner.Length; i++)
            {
                char ch = banner[i];
                if ((ch >= ' ' && ch != 127) || ch == '\n')
                {
                    sb.Append(ch);
                }
                else
                {
                    sb.Append(' ');
                }
            }
            this.bannerText = sb.ToString();
            string languageTag = reader.ReadString();
        }
        public string Banner
        {
            get { return this.bannerText; }
        }
    }
}
