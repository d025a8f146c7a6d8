/*
 * Seven members, D to R, implicitly numbered 0 to 6.
 */
namespace Rebex.Net
{
    internal enum DLO
    {
        D,
        C,
        O,
        A,
        T,
        J,
        R
    }
}
