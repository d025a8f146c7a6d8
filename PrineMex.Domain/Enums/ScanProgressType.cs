namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Scan queue states; 1-9 as the status service (084) stores them, the later ones after them.
    /// </summary>
    public enum ScanProgressType
    {
        InQueue = 1,
        InProcess = 2,
        InIPQueue = 3,
        InIPProcess = 4,
        NoAction = 5,
        InInstallQueue = 6,
        InInstallProcess = 7,
        AlternativeScan = 8,
        DalteLorAndBriviVel = 9,
        ScanRunning = 10,
        Cloud = 11,
        AD_SCANNING = 12,
        SccmScanStatus = 13,
        ScanOffice365 = 14,
        Office365 = 15,
        COMPUTERVMWAREWORKSPACEONEUEM = 16
    }
}
