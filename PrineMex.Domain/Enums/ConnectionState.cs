/*
 * Connection states numbered from 1; default 0 matches no member.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    [ComVisible(false)]
    public enum ConnectionState
    {
        Connected = 1,
        Disconnected = 2,
        NotResponding = 3
    }
}
