/*
 * Service startup modes with a gap: 1 has no member, Other is 0.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.SQL_Server
{
    [ComVisible(false)]
    public enum ServiceStartupType
    {
        Other = 0,
        Automatic = 2,
        Manual = 3,
        Disabled = 4
    }
}
