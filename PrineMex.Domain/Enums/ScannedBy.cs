namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    [Flags]
    public enum ScannedBy
    {
        ScanNETVirtualMachineWindows = 1,
        AzureVM = 2,
        AIRWATCH = 4,
        OTScan = 8,
        ClassicNetworkDiscovery = 16,
        IoMt = 32,
        Intune = 64,
        MsIntune = 128,
        MsgGraph = 256,
        ScanningTarget = 512,
        Office365 = 1024,
        AZURE_SCAN = 2048,
        Office365V2ScanningJob = 4096,
        AWS = 8192,
        AZURE_AD_SCAN = 16384,
        AssetRadar = 32768,
        Citrix = 65536,
        Abi = 131072,
        SCCM = 262144,
        AGENT = 524288,
        AzureAd = 1048576,
        Vcenter = 2097152,
        GUIwmionly = 4194304,
        Vmware = 8388608,
        VMware = Vmware,
        Echo = 16777216,
        IndirectChild = 33554432,
        ActiveDirectory = 67108864,
        AWS_VIA_LS2 = 134217728,
        VMwareWorkspaceOneUem = 268435456,
        SERVICE = 536870912
    }
}
