/*
 * The explicit O = 3 skips 2, so A, T and J are 4, 5 and 6, and R jumps to 15.
 */
namespace Rebex.IO.Compression
{
    internal enum Z
    {
        D,
        C,
        O = 3,
        A,
        T,
        J,
        R = 15
    }
}
