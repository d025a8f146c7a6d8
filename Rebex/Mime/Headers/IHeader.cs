/*
 * A contract for a header that writes itself to a TextWriter through Encode and returns a copy of
 * itself through Clone.
 */
using System.IO;
using System.Runtime.InteropServices;

namespace Rebex.Mime.Headers
{
    [ComVisible(false)]
    public interface IHeader
    {
        void Encode(TextWriter writer);

        IHeader Clone();
    }
}
