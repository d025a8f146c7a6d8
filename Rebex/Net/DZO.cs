/*
 * Three members, D, C and O, implicitly numbered 0 to 2.
 */
namespace Rebex.Net
{
    internal enum DZO
    {
        D,
        C,
        O
    }
}
