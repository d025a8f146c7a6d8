using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain;
using PrineMex.Domain.AzureScanning;

namespace PrineMex.DL.Mappings.Azure
{
    /// <summary>
    /// EF Core applies Configure once while building the model, mapping ResourceGroup to its table.
    /// </summary>
    public class ResourceGroupMap : IEntityTypeConfiguration<ResourceGroup>
    {
        public ResourceGroupMap()
        {
        }

        public void Configure(EntityTypeBuilder<ResourceGroup> builder)
        {
            // Rows go into the SchemaSls schema rather than the default one.
            builder.ToTable("AzureResourceGroups", "SchemaSls");

            // Primary key
            builder.HasKey(rg => rg.Id);

            // Relationships
            builder.HasMany(rg => rg.NetworkInterfaces);

            // No WithOne is given, so each collection's foreign key comes from EF conventions on
            // the child type.
            builder.HasMany(rg => rg.Disks);

            builder.HasMany(rg => rg.Networks);

            builder.HasMany(rg => rg.NetworkSecurityGroups);

            builder.HasMany(rg => rg.VirtualMachines);

            // AssetId, marked required below, makes this reference mandatory.
            builder.HasOne(rg => rg.Asset);

            // Properties
            builder.Property(rg => rg.Id).IsRequired().ValueGeneratedOnAdd();
            builder.Property(rg => rg.AssetId).IsRequired();
            // Column type and max length state the same limit, so change both together.
            builder.Property(rg => rg.AzureId).HasColumnType("nvarchar(500)").IsRequired().HasMaxLength(500);
            builder.Property(rg => rg.Name).HasColumnType("nvarchar(255)").IsRequired().HasMaxLength(255);
            builder.Property(rg => rg.Region).HasColumnType("nvarchar(50)").IsRequired(false).HasMaxLength(50);
            // Only TagsInternal is stored, in a column named Tags, because the Tags property is
            // ignored on the next line.
            builder.Property(rg => rg.TagsInternal).HasColumnName("Tags").HasColumnType("nvarchar(2000)").IsRequired(false).HasMaxLength(2000);
            builder.Ignore(rg => rg.Tags);
            builder.Property(rg => rg.ProvisioningState).HasColumnType("nvarchar(50)").IsRequired(false).HasMaxLength(50);
            // 36 characters fits a GUID in its hyphenated text form.
            builder.Property(rg => rg.SubscriptionId).HasColumnType("nvarchar(36)").IsRequired().HasMaxLength(36);

            // Nullable, so rows without a change time hold null.
            builder.Property(rg => rg.LastChanged).HasColumnType("datetime2").IsRequired(false);
        }
    }
}
