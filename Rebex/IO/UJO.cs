/*
 * Six members, D to J, implicitly numbered 0 to 5.
 */
namespace Rebex.IO
{
    internal enum UJO
    {
        D,
        C,
        O,
        A,
        T,
        J
    }
}
