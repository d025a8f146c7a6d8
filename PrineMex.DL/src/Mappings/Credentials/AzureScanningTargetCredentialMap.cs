/*
 * Maps Azure scanning target credentials to cmdb.Azure_Scanning_Target_Credentials, and the base
 * mapping binds each row to its target's Credentials collection.
 */
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
 
namespace PrineMex.DL.Mappings.Credentials
{
    public class AzureScanningTargetCredentialMap : ScanningTargetCredentialMap<AzureScanningTargetCredential, AzureScanningTarget>
    {
        public AzureScanningTargetCredentialMap() : base("Azure_Scanning_Target_Credentials", "Credentials")
        {
        }
    }
}
