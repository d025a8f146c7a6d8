/*
 * Holds two integer constants, D = 15 and C = 16.
 */
namespace Rebex.IO.Compression
{
    internal static class B
    {
        internal const int D = 15;
        internal const int C = 16;
    }
}
