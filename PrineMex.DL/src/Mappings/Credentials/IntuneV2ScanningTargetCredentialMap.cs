/*
 * Maps IntuneV2 scanning target credentials to cmdb.IntuneV2_Target_Credentials, reusing the base
 * column layout and the target's Credentials collection.
 */
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
 
namespace PrineMex.DL.Mappings.Credentials
{
    public class IntuneV2ScanningTargetCredentialMap : ScanningTargetCredentialMap<IntuneV2ScanningTargetCredential, IntuneV2ScanningTarget>
    {
        public IntuneV2ScanningTargetCredentialMap() : base("IntuneV2_Target_Credentials", "Credentials")
        {
        }
    }
}
