/*
 * Two members: D is 0 and C is 1.
 */
namespace Rebex.IO.Compression
{
    internal enum L
    {
        D,
        C
    }
}
