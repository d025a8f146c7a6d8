/*
 * Auto is 0; the other members are single bits from 1 to 8, and OAuth20 is 65536, the bit 1 << 16.
 */
using System.Runtime.InteropServices;

namespace Rebex.Net
{
    [ComVisible(false)]
    public enum EwsAuthentication
    {
        Auto = 0,
        Basic = 1,
        Ntlm = 2,
        Kerberos = 4,
        Negotiate = 8,
        OAuth20 = 65536
    }
}
