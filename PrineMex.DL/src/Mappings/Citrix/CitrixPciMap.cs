/*
 * Maps the CitrixPci entity to its own table in the Constants.ObjectNamespace schema, with PciId
 * generated by the database on insert. HostId and ClassName must be present. The device, subsystem
 * and vendor names are optional and capped at 150 characters.
 */
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Citrix
{
    public class CitrixPciMap : IEntityTypeConfiguration<CitrixPci>
    {
        public CitrixPciMap()
        {
        }

        public void Configure(EntityTypeBuilder<CitrixPci> builder)
        {
            builder.ToTable(nameof(CitrixPci), Constants.ObjectNamespace);
            builder.HasKey(p => p.PciId);
            builder.Property(x => x.PciId).IsRequired().ValueGeneratedOnAdd();
            // HostId must have a value, but this map declares no relationship on it.
            builder.Property(x => x.HostId).IsRequired();
            // ClassName is the only required text column; a PCI row cannot be saved without it.
            builder.Property(x => x.ClassName).HasColumnType("nvarchar(150)").IsRequired().HasMaxLength(150);
            builder.Property(x => x.DeviceName).HasColumnType("nvarchar(150)").IsRequired(false).HasMaxLength(150);
            builder.Property(x => x.SubsystemDeviceName).HasColumnType("nvarchar(150)").IsRequired(false).HasMaxLength(150);
            builder.Property(x => x.SubsystemVendorName).HasColumnType("nvarchar(150)").IsRequired(false).HasMaxLength(150);
            builder.Property(x => x.VendorName).HasColumnType("nvarchar(150)").IsRequired(false).HasMaxLength(150);
        }
    }
}
