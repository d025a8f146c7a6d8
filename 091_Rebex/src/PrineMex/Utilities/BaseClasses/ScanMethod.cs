namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// Values follow declaration order from Unknown = 0, so inserting or reordering members changes
    /// their numbers.
    /// </summary>
    public enum ScanMethod
    {
        Unknown,
        NotAScan,
        Rescan,
        ActiveScanning,
        Workgroup,
        Scheduled,
        EventLog,
        IpRange,
        BatchScanning,
        Group,
        LsClient,
        BriviVel,
        LsTrigger,
        RescanAfterDeployment,
        LsFallBack,
        DalteLor,
        PerformanceCounters,
        ChromeOs
    }
}
