/*
 * Maps the AssetTypeExclude entity onto the dbo.AssetExclusion table and gives each property its
 * own column name. Each exclusion is linked to an asset type and, optionally, to an
 * AssetExclusionReason row. ScanServer is left out of the model, so it is never read from or
 * written to the database.
 */
using PrineMex.Domain.AssetExclusion;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.AssetExclusion
{
    public class AssetTypeExcludeMap : IEntityTypeConfiguration<AssetTypeExclude>
    {
        public AssetTypeExcludeMap()
        {
        }

        public void Configure(EntityTypeBuilder<AssetTypeExclude> builder)
        {
            // table name
            builder.ToTable("AssetExclusion", "dbo");

            // primary key
            builder.HasKey(t => t.Id);

            builder.Property(t => t.Id).HasColumnName("ID").IsRequired().ValueGeneratedOnAdd();
            // This is the required foreign key for the AssetType relation. The bare WithMany()
            // gives AssetType no navigation back to its exclusions.
            builder.Property(t => t.AssetTypeId).HasColumnName("AssetTypeID").IsRequired();
            builder.Property(t => t.ServerName).HasColumnName("Servername").HasColumnType("nvarchar").IsRequired().HasMaxLength(60);
            builder.Property(t => t.Comment).HasColumnName("Comment").HasColumnType("nvarchar").IsRequired(false).HasMaxLength(150);
            // This is nullable, so an exclusion may exist without a reason, which makes the
            // AssetExclusionReason relation below optional.
            builder.Property(t => t.AssetExclusionReasonId).HasColumnName("AssetExclusionReasonID").IsRequired(false);
            builder.Property(t => t.CloudId).HasColumnName("CloudID").HasColumnType("nvarchar").IsRequired(false).HasMaxLength(128);

            // relations

            // AssetExclusion.AssetType -> AssetType.Id
            builder.HasOne(s => s.AssetType)
                    .WithMany()
                    .HasForeignKey(s => s.AssetTypeId);

            // AssetExclusion.AssetExclusionReason -> AssetExclusionReason.Id
            builder.HasOne(s => s.AssetExclusionReason)
                .WithMany()
                .HasForeignKey(s => s.AssetExclusionReasonId);

            builder.Ignore(s => s.ScanServer);
        }
    }
}
