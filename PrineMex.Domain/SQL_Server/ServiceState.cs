/*
 * Service states numbered 1 to 7, from Stopped to Paused; default 0 matches no member.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.SQL_Server
{
    [ComVisible(false)]
    public enum ServiceState
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }
}
