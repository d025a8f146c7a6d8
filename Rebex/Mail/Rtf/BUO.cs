/*
 * Six members, D to J, implicitly numbered 0 to 5.
 */
namespace Rebex.Mail.Rtf
{
    internal enum BUO
    {
        D,
        C,
        O,
        A,
        T,
        J
    }
}
