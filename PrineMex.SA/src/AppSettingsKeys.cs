namespace PrineMex.SA
{
    /// <summary>
    /// Names of the service's appSettings the agents read.
    /// </summary>
    public static class AppSettingsKeys
    {
        /// <summary>The Office 365 scan's PowerShell timeout, in minutes (Office365V2Client reads the same key).</summary>
        public const string OfficeScanTimeout = "Office365ScanTimeoutMinutes";
    }
}
