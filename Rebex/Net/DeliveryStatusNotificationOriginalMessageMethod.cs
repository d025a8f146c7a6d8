/*
 * Default is 0, FullMessage is 1 and HeadersOnly is 2, so Default is also the zero value.
 */
using System.Runtime.InteropServices;

namespace Rebex.Net
{
    [ComVisible(false)]
    public enum DeliveryStatusNotificationOriginalMessageMethod
    {
        Default = 0,
        FullMessage = 1,
        HeadersOnly = 2
    }
}
