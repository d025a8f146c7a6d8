using System.Text;
using System.Numerics;

namespace Rebex.Net
{
    /// <summary>
    /// Parses the group exchange reply; the whole layout comes from TEO, and only the expected type
    /// byte differs.
    /// </summary>
    internal class UEO : TEO
    {
        public UEO(byte[] source, int index, int length, Encoding encoding)
            :
            base(source, index, length, (BNO)PacketType.KexGroupExchangeReply, encoding)
        {
        }
    }
}
