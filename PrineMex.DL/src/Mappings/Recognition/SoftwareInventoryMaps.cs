using PrineMex.Domain.Recognition;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Recognition
{
    /// <summary>
    /// The software rows linked to the software catalog, read by the catalog fetcher's queries
    /// (CatalogSoftwareRepository.GetNewSoftwareIdsToNormalize/GetExistingSoftwareIdsToNormalize), in the
    /// tables its GetTableName names. A Windows row stands for its software (SoftwareId), as UpdateTimestamps
    /// matches it.
    /// </summary>
    public class SoftwareInlineInventoryMap : IEntityTypeConfiguration<SoftwareInlineInventory>
    {
        public void Configure(EntityTypeBuilder<SoftwareInlineInventory> builder)
        {
            builder.ToTable("CatalogSoftwareAssets", "dbo");
            builder.HasKey(p => p.Id);
            builder.Property(p => p.Id).HasColumnName("SoftwareId").ValueGeneratedNever();
        }
    }

    public class SoftwareMacOsInventoryMap : IEntityTypeConfiguration<SoftwareMacOsInventory>
    {
        public void Configure(EntityTypeBuilder<SoftwareMacOsInventory> builder)
        {
            builder.ToTable("CatalogSoftwareMacOsSoftwareItems", "dbo");
            builder.HasKey(p => p.Id);
        }
    }

    public class SoftwareLinuxInventoryMap : IEntityTypeConfiguration<SoftwareLinuxInventory>
    {
        public void Configure(EntityTypeBuilder<SoftwareLinuxInventory> builder)
        {
            builder.ToTable("CatalogSoftwareLinuxPackages", "dbo");
            builder.HasKey(p => p.Id);
        }
    }
}
