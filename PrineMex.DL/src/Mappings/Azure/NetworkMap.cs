/*
 * Maps the Network entity to Entity Framework Core's relational model. It targets table
 * AzureNetwork in schema az, with an Id key generated on insert, required or optional string
 * columns with length limits, and two required flags. It also sets up a one-to-many link to
 * Subnets. Configure runs once when this class is applied while the model is built.
 */
namespace PrineMex.DL.Mappings.Azure
{
    using PrineMex.Domain.AzureScanning;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    public class NetworkMap : IEntityTypeConfiguration<Network>
    {
        public void Configure(EntityTypeBuilder<Network> builder)
        {
            builder.ToTable("AzureNetwork", "az");

            builder.HasKey(t => t.Id);

            builder.Property(t => t.Id)
                   .IsRequired()
                   .ValueGeneratedOnAdd();

            builder.Property(t => t.AzureId)
                   .HasColumnType("nvarchar")
                   .IsRequired()
                   .HasMaxLength(500);

            // Stores the foreign key in column AzureResourceGroupFK, not under its property name.
            // It is required, so every network row must belong to a resource group.
            builder.Property(x => x.ResourceGroupId).HasColumnName("AzureResourceGroupFK").IsRequired();

            builder.Property(t => t.Name)
                .HasColumnType("nvarchar")
                .IsRequired()
                .HasMaxLength(255);

            builder.Property(t => t.Region)
                .HasColumnType("nvarchar")
                .IsRequired(false)
                .HasMaxLength(50);

            // TagsInternal holds the stored tags under the column name Tags. The computed Tags
            // property is ignored below, so EF does not try to map it by convention alongside
            // TagsInternal.
            builder.Property(t => t.TagsInternal)
                .HasColumnType("nvarchar")
                .HasColumnName("Tags")
                .IsRequired(false)
                .HasMaxLength(2000);

            builder.Property(t => t.ProvisioningState)
                .HasColumnType("nvarchar")
                .IsRequired(false)
                .HasMaxLength(50);

            builder.Property(t => t.IsDdosProtectionEnabled)
                .IsRequired();

            builder.Property(t => t.IsVmProtectionEnabled)
                .IsRequired();

            // navigation properties

            builder.HasMany(t => t.Subnets);

            // computed properties

            builder.Ignore(t => t.Tags);
        }
    }
}
