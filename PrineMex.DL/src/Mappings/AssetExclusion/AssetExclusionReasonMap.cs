/*
 * Maps the AssetExclusionReason entity onto the dbo.AssetExclusionReason table, with the Id
 * property stored in the AssetExclusionReasonID column.
 */
using PrineMex.Domain.AssetExclusion;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.AssetExclusion
{
    public class AssetExclusionReasonMap : IEntityTypeConfiguration<AssetExclusionReason>
    {
        public AssetExclusionReasonMap()
        {
        }

        public void Configure(EntityTypeBuilder<AssetExclusionReason> builder)
        {
            // table name
            builder.ToTable("AssetExclusionReason", "dbo");

            // primary key
            builder.HasKey(t => t.Id);

            // The database generates this key on insert, and AssetTypeExcludeMap refers to it
            // through its AssetExclusionReasonId foreign key.
            builder.Property(t => t.Id).HasColumnName("AssetExclusionReasonID").IsRequired().ValueGeneratedOnAdd();
            // The reason text is mapped as non-nullable, up to 4000 characters.
            builder.Property(t => t.AssetExclusionReasonText).HasColumnName("AssetExclusionReasonText").HasColumnType("nvarchar").IsRequired().HasMaxLength(4000);
        }


    }
}
