/*
 * Maps Office365V2 scanning target credentials to cmdb.Office365V2_Target_Credentials, reusing the
 * base column layout and the target's Credentials collection.
 */
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
 
namespace PrineMex.DL.Mappings.Credentials
{
    public class Office365V2ScanningTargetCredentialMap : ScanningTargetCredentialMap<Office365V2ScanningTargetCredential, Office365V2ScanningTarget>
    {
        public Office365V2ScanningTargetCredentialMap() : base("Office365V2_Target_Credentials", "Credentials")
        {
        }
    }
}
