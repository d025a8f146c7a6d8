/*
 * Transfer actions numbered 1 to 4; the default value 0 names none of them.
 */
using System.Runtime.InteropServices;

namespace Rebex.IO
{
    [ComVisible(false)]
    public enum TransferAction
    {
        Uploading = 1,
        Downloading,
        Deleting,
        Listing
    }
}
