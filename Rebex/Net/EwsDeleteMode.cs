/*
 * MoveToDeletedItems is 0 and the default, and Permanent is 1.
 */
using System.Runtime.InteropServices;

namespace Rebex.Net
{
    [ComVisible(false)]
    public enum EwsDeleteMode
    {
        MoveToDeletedItems = 0,
        Permanent
    }
}
