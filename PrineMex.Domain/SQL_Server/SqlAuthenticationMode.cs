/*
 * SQL Server authentication modes; Unknown is 0, the default when unset.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.SQL_Server
{
    [ComVisible(false)]
    public enum SqlAuthenticationMode
    {
        Unknown = 0,
        Windows = 1,
        Mixed = 2
    }
}
