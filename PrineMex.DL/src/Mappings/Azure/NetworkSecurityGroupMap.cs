/*
 * Maps the NetworkSecurityGroup entity for Entity Framework Core to table
 * AzureNetworkSecurityGroup in schema az. It uses the same key, Azure id, name, region, tag and
 * provisioning-state layout as the network mapping, without the protection flags. Its child
 * collection is SecurityRules.
 */
namespace PrineMex.DL.Mappings.Azure
{
    using PrineMex.Domain.AzureScanning;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    public class NetworkSecurityGroupMap : IEntityTypeConfiguration<NetworkSecurityGroup>
    {
        public void Configure(EntityTypeBuilder<NetworkSecurityGroup> builder)
        {
            builder.ToTable("AzureNetworkSecurityGroup", "az");

            builder.HasKey(t => t.Id);

            builder.Property(t => t.Id)
                   .IsRequired()
                   .ValueGeneratedOnAdd();

            builder.Property(t => t.AzureId)
                   .HasColumnType("nvarchar")
                   .IsRequired()
                   .HasMaxLength(500);

            // The resource-group foreign key goes to column AzureResourceGroupFK and cannot be
            // null.
            builder.Property(x => x.ResourceGroupId).HasColumnName("AzureResourceGroupFK").IsRequired();

            builder.Property(t => t.Name)
                .HasColumnType("nvarchar")
                .IsRequired()
                .HasMaxLength(255);

            builder.Property(t => t.Region)
                .HasColumnType("nvarchar")
                .IsRequired(false)
                .HasMaxLength(50);

            // The persisted tag text lives in TagsInternal, written to column Tags. Ignoring the
            // Tags property further down keeps EF from mapping it as a second member next to it.
            builder.Property(t => t.TagsInternal)
                .HasColumnType("nvarchar")
                .HasColumnName("Tags")
                .IsRequired(false)
                .HasMaxLength(2000);

            builder.Property(t => t.ProvisioningState)
                .HasColumnType("nvarchar")
                .IsRequired(false)
                .HasMaxLength(50);

            // navigation properties

            builder.HasMany(t => t.SecurityRules);

            // computed properties

            builder.Ignore(t => t.Tags);
        }
    }
}
