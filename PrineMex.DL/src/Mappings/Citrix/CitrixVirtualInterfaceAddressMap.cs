/*
 * Stores the interface address entity in the Citrix_VirtualInterfaceAddress table with a
 * database-generated key.
 */
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Citrix;

public class CitrixVirtualInterfaceAddressMap : IEntityTypeConfiguration<CitrixVirtualInterfaceAddress>
{
    public void Configure(EntityTypeBuilder<CitrixVirtualInterfaceAddress> builder)
    {
        builder.ToTable("Citrix_VirtualInterfaceAddress");

        builder.HasKey(e => e.AddressId);
        builder.Property(e => e.AddressId).IsRequired().ValueGeneratedOnAdd();

        // Required properties become NOT NULL columns, so a row without InterfaceId, IpVersion or
        // Ip is rejected.
        builder.Property(e => e.InterfaceId).IsRequired();
        builder.Property(e => e.IpVersion).IsRequired();
        builder.Property(e => e.Ip).HasColumnType("nvarchar(50)").IsRequired().HasMaxLength(50);
    }
}
