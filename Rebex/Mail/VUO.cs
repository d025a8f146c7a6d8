/*
 * Five members, D to T, implicitly numbered 0 to 4.
 */
namespace Rebex.Mail
{
    internal enum VUO
    {
        D,
        C,
        O,
        A,
        T
    }
}
