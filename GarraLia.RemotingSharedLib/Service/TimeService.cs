using System;

namespace GarraLia.RemotingSharedLib.Service
{
    /// <summary>
    /// The clock the service and its clients read.
    /// </summary>
    public static class TimeService
    {
        public static DateTime UtcNow => DateTime.UtcNow;
    }
}
