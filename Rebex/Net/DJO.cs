/*
 * Six members, D to J, implicitly numbered 0 to 5.
 */
namespace Rebex.Net
{
    internal enum DJO
    {
        D,
        C,
        O,
        A,
        T,
        J
    }
}
