/*
 * Stages of a delete operation, numbered 1 to 5; the zero value names no member.
 */
using System.Runtime.InteropServices;

namespace Rebex.IO
{
    [ComVisible(false)]
    public enum DeleteProgressState
    {
        FileDeleting = 1,
        FileDeleted,
        DirectoryProcessing,
        DirectoryDeleted,
        DeleteCompleted
    }
}
