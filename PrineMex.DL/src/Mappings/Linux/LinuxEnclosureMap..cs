/*
 * Maps the LinuxEnclosure entity onto the linuxEnclosure_lsdata table for Entity Framework Core,
 * which calls Configure while building its model. Each enclosure row belongs to one Asset through
 * the required AssetId key, and most descriptive columns accept null.
 */
using PrineMex.Domain;
using PrineMex.Domain.Linux;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Linux;

public class LinuxEnclosureMap : IEntityTypeConfiguration<LinuxEnclosure>
{
    public LinuxEnclosureMap()
    {
    }

    public void Configure(EntityTypeBuilder<LinuxEnclosure> builder)
    {
        builder.ToTable("linuxEnclosure_lsdata");
        builder.HasKey(e => e.Id);

        // The key property is stored in a column named sysID rather than Id, and the database
        // produces its value when a row is inserted.
        builder.Property(e => e.Id).HasColumnName("sysID").IsRequired().ValueGeneratedOnAdd();
        builder.Property(e => e.AssetId).IsRequired();
        builder.Property(e => e.ChassisTypes).HasColumnType("numeric").IsRequired(false);
        builder.Property(e => e.LockPresent).IsRequired(false);
        builder.Property(e => e.Manufacturer).HasColumnType("varchar").IsRequired(false).HasMaxLength(450);
        builder.Property(e => e.SecurityStatus).HasColumnType("numeric").IsRequired(false);
        builder.Property(e => e.Serial).HasColumnType("varchar").IsRequired(false).HasColumnName("Serial").HasMaxLength(300);
        builder.Property(e => e.SmBiosAssetTag).HasColumnType("varchar").IsRequired(false).HasMaxLength(300);
        builder.Property(e => e.Version).HasColumnType("varchar").IsRequired(false).HasMaxLength(300);
        builder.Property(e => e.LastChanged).HasColumnType("datetime").IsRequired();
        // WithMany() with no argument gives Asset no collection property, so the link can be
        // navigated only from the enclosure side.
        builder.HasOne(e => e.Asset).WithMany().HasForeignKey(e => e.AssetId);
    }
}
