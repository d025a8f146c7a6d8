namespace LS.Models.ActiveDirectory
{
    /// <summary>
    /// A scanning server's Active Directory scanning scope (Scanning/ScanningMethods/ScanningScope.aspx): the
    /// tsysASServers options the service's AD and Azure AD scans read (TsysASServersCachedRow: SADDCOMP, SADDUSER,
    /// ScanLastLogon, REFRADCOMP, REFRADUSERS, RMDICOMP, RMDIUSER and the Azure AD ones).
    /// </summary>
    public class AdScanningOptions
    {
        public string Servername { get; set; }
        public bool ScanDisabledComputers { get; set; }
        public bool RemoveDisabledComputers { get; set; }
        public bool ScanDisabledUsers { get; set; }
        public bool RemoveDisabledUsers { get; set; }
        public bool ScanLastLogon { get; set; }
        public bool RefreshComputerDetails { get; set; }
        public bool RefreshUserDetails { get; set; }
        public bool ScanDisabledAzureAdDevices { get; set; }
        public bool RemoveDisabledAzureAdDevices { get; set; }
        public bool ScanDisabledAzureAdUsers { get; set; }
        public bool RemoveDisabledAzureAdUsers { get; set; }
        public bool RefreshAzureAdDeviceDetails { get; set; }
        public bool RefreshAzureAdUserDetails { get; set; }
        public bool MergeAzureAdDevice { get; set; }
    }
}
