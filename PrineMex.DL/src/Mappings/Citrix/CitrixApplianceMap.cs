/*
 * Entity Framework Core mapping that stores CitrixAppliance in the dbo.CitrixAppliance table,
 * keyed by a database-generated ApplianceId, and ties each appliance to its CitrixGuest rows.
 */
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Citrix
{
    public class CitrixApplianceMap : IEntityTypeConfiguration<CitrixAppliance>
    {
        public CitrixApplianceMap()
        {
        }

        public void Configure(EntityTypeBuilder<CitrixAppliance> builder)
        {
            builder.ToTable("CitrixAppliance", "dbo");
            builder.HasKey((CitrixAppliance x) => x.ApplianceId);
            builder.Property((CitrixAppliance x) => x.ApplianceId).IsRequired().ValueGeneratedOnAdd();
            // Name must be present while Description may be null; both are nvarchar capped at 150
            // characters.
            builder.Property((CitrixAppliance x) => x.Name).IsRequired().HasColumnType("nvarchar").HasMaxLength(150);
            builder.Property((CitrixAppliance x) => x.Description).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(150);
            // The relationship is declared without a navigation back from CitrixGuest;
            // CitrixGuest.ApplianceId carries the foreign key.
            builder.HasMany((CitrixAppliance x) => x.Guests).WithOne().HasForeignKey((CitrixGuest d) => d.ApplianceId);
        }
    }
}
