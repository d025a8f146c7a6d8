/*
 * Maps ChromeOS scanning target credentials to cmdb.ChromeOS_Scanning_Credentials, and the base
 * mapping ties each row to its target's Credentials collection.
 */
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
 
namespace PrineMex.DL.Mappings.Credentials
{
    public class ChromeOsScanningTargetCredentialMap : ScanningTargetCredentialMap<ChromeOsScanningTargetCredential, ChromeOsScanningTarget>
    {
        public ChromeOsScanningTargetCredentialMap() : base("ChromeOS_Scanning_Credentials", "Credentials")
        {
        }
    }
}
