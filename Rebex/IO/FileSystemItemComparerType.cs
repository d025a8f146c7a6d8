/*
 * Sort keys for comparing file system items, numbered 0 to 5, with Name as the default.
 */
using System.Runtime.InteropServices;

namespace Rebex.IO
{
    [ComVisible(false)]
    public enum FileSystemItemComparerType
    {
        Name,
        Length,
        CreationTime,
        LastWriteTime,
        LastAccessTime,
        FileType
    }
}
