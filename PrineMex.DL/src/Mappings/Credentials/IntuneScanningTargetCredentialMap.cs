/*
 * Maps Intune scanning target credentials to cmdb.Intune_Target_Credentials. The base mapping
 * supplies every column and both relationships, and it names the inverse navigation Credentials.
 */
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
 
namespace PrineMex.DL.Mappings.Credentials
{
    public class IntuneScanningTargetCredentialMap : ScanningTargetCredentialMap<IntuneScanningTargetCredential, IntuneScanningTarget>
    {
        public IntuneScanningTargetCredentialMap() : base("Intune_Target_Credentials", "Credentials")
        {
        }
    }
}
