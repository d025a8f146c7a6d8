/*
 * Network counter properties 0 to 3; BytesReceivedPerSec, at 0, is the default value.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.PerformanceCounters
{
    [ComVisible(false)]
    public enum NetworkPerformanceProperties
    {
        BytesReceivedPerSec = 0,
        BytesSentPersec = 1,
        BytesTotalPersec = 2,
        Name = 3
    }
}
