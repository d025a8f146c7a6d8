/*
 * Maps SCCM scanning target credentials to cmdb.SCCM_Target_Credential, and the base mapping links
 * each row to its target's Credentials collection.
 */
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
 
namespace PrineMex.DL.Mappings.Credentials
{
    public class SccmScanningTargetCredentialMap : ScanningTargetCredentialMap<SccmScanningTargetCredential, SccmScanningTarget>
    {
        public SccmScanningTargetCredentialMap() : base("SCCM_Target_Credential", "Credentials")
        {
        }
    }
}
