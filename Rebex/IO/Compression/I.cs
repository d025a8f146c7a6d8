/*
 * Three members, D, C and O, implicitly valued 0, 1 and 2.
 */
namespace Rebex.IO.Compression
{
    internal enum I
    {
        D,
        C,
        O
    }
}
