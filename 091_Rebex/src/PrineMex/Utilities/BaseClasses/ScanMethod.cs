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
        // Told nowhere (the Linux scan's save checks them): the next free numbers.
        SemiDeep,
        VTManagerFix,
        // The SCCM (WMI data) scan the scan history records: told nowhere, the next free number.
        SCCM,
        // The SNMP rescan of one address (Asset Radar's, IpRescanner): told nowhere, the next free number.
        Snmp,
        // The AirWatch scan the scan history records: told nowhere, the next free number.
        AirWatch,
        // The Workspace ONE UEM scan (AirWatch's later name; the same scan).
        VMWARE_WORKSPACE_ONE_UEM = AirWatch
    }
}
