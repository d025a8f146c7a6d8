namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping
{
    /// <summary>
    /// The target names the SCCM and Office 365 V2 credential mapping handlers put in their error messages (the other
    /// handlers pass their target's name as a literal).
    /// </summary>
    public static class ScanConstants
    {
        public const string Office365V2ScanningTargetCredential = "Office365V2ScanningTarget";
        public const string SccmScanningTargetCredential = "SccmScanningTarget";
    }
}
