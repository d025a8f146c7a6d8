/*
 * Tells Entity Framework Core how to store Office365ServicePlan: its table and schema, its key,
 * and each column's name, database type, length and whether it is required.
 */
using PrineMex.Domain.Office365;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Office365
{
    public class Office365ServicePlanMap : IEntityTypeConfiguration<Office365ServicePlan>
    {
        public Office365ServicePlanMap() : base()
        {
        }

        public void Configure(EntityTypeBuilder<Office365ServicePlan> builder)
        {
            builder.ToTable(nameof(Office365ServicePlan).CoreEntityName(), DbConfig.LsOnlineDb.DatabaseSchema);
            builder.HasKey(x => x.Id);
            // The key is generated by the database on insert, and its column name comes from the
            // LicenseId property name, not from Id.
            builder.Property(x => x.Id).HasColumnName(nameof(Office365ServicePlan.LicenseId).ColumnName()).IsRequired().ValueGeneratedOnAdd();
            builder.Property(x => x.LicenseId).IsRequired();
            // ServicePlanId is stored as text whose width is the configured GUID column size.
            builder.Property(x => x.ServicePlanId).HasColumnType($"varchar({DbConfig.LsOnlineDb.ColGuidColSize})").IsRequired();
            // The explicit varchar type sets the database column size, while HasMaxLength(50)
            // stays in the model metadata.
            builder.Property(x => x.ServicePlanName).HasColumnType($"varchar({DbConfig.LsOnlineDb.ColNameSize})").HasMaxLength(50).IsRequired(false);
            builder.Property(x => x.ProvisioningStatus).HasColumnType($"varchar({DbConfig.LsOnlineDb.ColNameSize})").HasMaxLength(50).IsRequired(false);
            builder.Property(x => x.AppliesTo).HasColumnType($"varchar({DbConfig.LsOnlineDb.ColNameSize})").HasMaxLength(32).IsRequired(false);
        }
    }
}
