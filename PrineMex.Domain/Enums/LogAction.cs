/*
 * Log action kinds, None at 0, then Create to ChangeType as 1 to 6.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    [ComVisible(false)]
    public enum LogAction
    {
        None = 0,
        Create = 1,
        Move = 2,
        Delete = 3,
        Edited = 4,
        Cleared = 5,
        ChangeType = 6
    }
}
