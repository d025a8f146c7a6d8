/*
 * Maps Office365 scanning target credentials to cmdb.Office365_Target_Credentials, reusing the
 * base column layout and the target's Credentials collection.
 */
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
 
namespace PrineMex.DL.Mappings.Credentials
{
    public class Office365ScanningTargetCredentialMap : ScanningTargetCredentialMap<Office365ScanningTargetCredential, Office365ScanningTarget>
    {
        public Office365ScanningTargetCredentialMap() : base("Office365_Target_Credentials", "Credentials")
        {
        }
    }
}
