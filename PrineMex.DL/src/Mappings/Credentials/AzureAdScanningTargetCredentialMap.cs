/*
 * Maps Azure AD scanning target credentials to cmdb.AzureAD_Scanning_Target_Credentials, and the
 * shared base mapping links each row to its target's Credentials collection.
 */
using PrineMex.Domain.AzureAd;
using PrineMex.Domain.ScanningTargetCredentials;
 
namespace PrineMex.DL.Mappings.Credentials
{
    public class AzureAdScanningTargetCredentialMap : ScanningTargetCredentialMap<AzureAdScanningTargetCredential, AzureAdScanningTarget>
    {
        public AzureAdScanningTargetCredentialMap() : base("AzureAD_Scanning_Target_Credentials", "Credentials")
        {
        }
    }
}
