namespace PrineMex.Utilities.Credentials
{
    /// <summary>
    /// Starts at 1, so the default value 0 names no member; Citrix is 8 and Aws skips to 10.
    /// </summary>
    public enum CredentialType
    {
        Windows = 1,
        Snmp,
        SSH,
        Vmware,
        SnmpV3,
        SSHKey,
        VCenter,
        Citrix,
        Aws = 10,
        Azure,
        Office365,
        Intune,
        ChromeOs
    }
}
