/*
 * Maps VMware Workspace ONE UEM scanning target credentials to
 * cmdb.VMwareWorkspaceOne_Target_Credentials, reusing the base column layout and the target's
 * Credentials collection.
 */
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
 
namespace PrineMex.DL.Mappings.Credentials
{
    public class VMwareWorkspaceOneUemScanningTargetCredentialMap : ScanningTargetCredentialMap<VMwareWorkspaceOneUemScanningTargetCredential, VMwareWorkspaceOneUemScanningTarget>
    {
        public VMwareWorkspaceOneUemScanningTargetCredentialMap() : base("VMwareWorkspaceOne_Target_Credentials", "Credentials")
        {
        }
    }
}
