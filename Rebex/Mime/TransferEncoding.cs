/*
 * Declared in Rebex.Mime.Headers; Unknown is -1, so the default value 0 means QuotedPrintable, not
 * Unknown.
 */
using System.Runtime.InteropServices;

namespace Rebex.Mime.Headers
{
    [ComVisible(false)]
    public enum TransferEncoding
    {
        Unknown = -1,
        QuotedPrintable = 0,
        Base64 = 1,
        SevenBit = 2,
        EightBit = 3,
        Binary = 4
    }
}
