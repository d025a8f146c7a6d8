/*
 * Maps AWS region credentials to cmdb.AWS_Scanning_Region_Credentials through the shared base
 * configuration, then renames the target key column.
 */
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
 
namespace PrineMex.DL.Mappings.Credentials
{
    public class AwsScanningRegionCredentialMap : ScanningTargetCredentialMap<AwsScanningRegionCredential, AwsScanningRegion>
    {
        /// <summary>
        /// Passing null makes the base call WithMany() with no inverse navigation, so no
        /// credentials collection on AwsScanningRegion is bound.
        /// </summary>
        public AwsScanningRegionCredentialMap() : base("AWS_Scanning_Region_Credentials", null)
        {            
        }
 
        public override void Configure(EntityTypeBuilder<AwsScanningRegionCredential> builder)
        {
            base.Configure(builder);
 
            // Runs after base.Configure, so this column name replaces the base name TargetId.
            builder.Property(x => x.ScanningTargetId).HasColumnName("AwsRegionId");
        }
    }
}
