/*
 * UnableToParse is 0 and the default, and UnknownCharset is 1.
 */
using System.Runtime.InteropServices;

namespace Rebex.Mime
{
    [ComVisible(false)]
    public enum MimeUnparsableHeaderStatus
    {
        UnableToParse,
        UnknownCharset
    }
}
