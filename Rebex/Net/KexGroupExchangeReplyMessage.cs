using System.Text;
using System.Numerics;

namespace Rebex.Net
{
    /// <summary>
    /// Parses the group exchange reply; the whole layout comes from KexDhReplyMessage, and only the expected type
    /// byte differs.
    /// </summary>
    internal class KexGroupExchangeReplyMessage : KexDhReplyMessage
    {
        public KexGroupExchangeReplyMessage(byte[] source, int index, int length, Encoding encoding)
            :
            base(source, index, length, (SshMessageNumber)PacketType.KexGroupExchangeReply, encoding)
        {
        }
    }
}
