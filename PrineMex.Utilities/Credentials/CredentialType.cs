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
        // The AWS scan's name for the AWS (IAM access key) credential.
        AwsIam = Aws,
        Azure,
        Office365,
        Intune,
        ChromeOs,
        // The Azure scanner's names for the Azure app registration credential (the console's Azure, 11).
        AzureApp = Azure,
        ENTRA_ID = Azure,
        // The Intune scan's name for the Graph application credential (the console's Intune, 13, its MicrosoftGraphApi).
        SsoGraph = Intune,
        // The SCCM (configuration manager) credential (the console's CredentialType takes 15-19); CorpScan is the SCCM
        // rescan's name of it.
        SCCM = 20,
        CorpScan = SCCM,
        // The AirWatch (Workspace ONE) API credential.
        AirWatch = 21,
        // The Workspace ONE UEM save's name of it (Workspace ONE UEM is AirWatch's later name; the same API credential).
        VMWARE_WORKSPACE_ONE_UEM = AirWatch
    }
}
