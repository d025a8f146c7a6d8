/*
 * Maps the Office365License entity to the dbo.Office365Licenses table for Entity Framework Core,
 * setting column names, required flags and string lengths. It also links licenses to users
 * many-to-many through an Office365LicenseUsers join table, whose rows are deleted along with
 * either the user or the license, and to service plans one-to-many by LicenseId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Office365;

namespace PrineMex.DL.Mappings.Office365
{
    public class Office365LicenseMap : IEntityTypeConfiguration<Office365License>
    {
        public Office365LicenseMap()
        {

        }

        public void Configure(EntityTypeBuilder<Office365License> builder)
        {
            // Gives the schema explicitly rather than relying on the context default.
            builder.ToTable("Office365Licenses", "dbo");
            builder.HasKey(p => p.Id);

            // The database generates the ID on insert, so new licenses are saved without setting
            // Id.
            builder.Property(p => p.Id).HasColumnName("ID").IsRequired().ValueGeneratedOnAdd();
            builder.Property(p => p.OrganizationId).IsRequired();
            // Renames the column so it ends in "ID" instead of "Id".
            builder.Property(p => p.SkuId).HasColumnName("SkuID").IsRequired();
            builder.Property(p => p.ConsumedUnits).IsRequired();
            builder.Property(p => p.PrepaidUnitsEnabled).IsRequired();
            builder.Property(p => p.PrepaidUnitsSuspended).IsRequired();
            builder.Property(p => p.PrepaidUnitsWarning).IsRequired();
            builder.Property(p => p.SkuPartNumber).HasColumnName("SkuPartNumber").HasMaxLength(150).IsRequired();
            // AppliesTo is the only string column here that may be null.
            builder.Property(p => p.AppliesTo).HasColumnName("AppliesTo").HasMaxLength(32).IsRequired(false);
            builder.Property(p => p.CapabilityStatus).HasColumnName("CapabilityStatus").HasMaxLength(128).IsRequired();

            // User assignments
            builder.HasMany(p => p.Users).WithMany().UsingEntity(
                "Office365LicenseUsers",
                l => l.HasOne(typeof(Office365User))
                    .WithMany()
                    .OnDelete(DeleteBehavior.Cascade),
                r => r.HasOne(typeof(Office365License))
                    .WithMany()
                    .OnDelete(DeleteBehavior.Cascade),
                j =>
                {
                    // Configure the junction table
                    j.ToTable("Office365LicenseUsers");
                });

            // Service plans (one-to-many)
            builder.HasMany(p => p.ServicePlans).WithOne().HasForeignKey(p => p.LicenseId);
        }
    }
}
