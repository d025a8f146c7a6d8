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
        ChromeOs,
        // The Linux scan's save checks them.
        SemiDeep,
        VTManagerFix,
        // The SCCM (WMI data) scan the scan history records.
        SCCM,
        // The SNMP rescan of one address (Asset Radar's, IpRescanner).
        Snmp,
        // The AirWatch scan the scan history records.
        AirWatch,
        // The Workspace ONE UEM scan (AirWatch's later name; the same scan).
        VMWARE_WORKSPACE_ONE_UEM = AirWatch
    }
}
