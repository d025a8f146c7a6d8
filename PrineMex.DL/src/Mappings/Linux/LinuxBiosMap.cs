/*
 * Tells Entity Framework Core how LinuxBios entities map to a relational table. EF Core calls
 * Configure during model building, and the settings here set the table and schema, the
 * database-generated key, optional text columns capped at 150 characters, two date columns, and
 * the required link to Asset.
 */
using System;
using PrineMex.Domain.Linux;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Linux;

public class LinuxBiosMap : IEntityTypeConfiguration<LinuxBios>
{
    public LinuxBiosMap()
    {
    }

    public void Configure(EntityTypeBuilder<LinuxBios> builder)
    {
        _ = builder.ToTable(p.apl(-2003456332), p.apl(-2003549132));
        _ = builder.HasKey(u => u.Id);
        // Id is the primary key, and the database generates its value on insert, so callers leave
        // it unset when adding a row.
        _ = builder.Property(u => u.Id).HasColumnName(p.apl(-2003456158))
            .IsRequired()
            .ValueGeneratedOnAdd();
        _ = builder.Property(u => u.AssetId).IsRequired();
        // The BIOS text properties allow 150 characters, three times the baseboard limit of 50,
        // and all may be null.
        _ = builder.Property(u => u.Version).HasColumnType(p.apl(-2003549006))
            .HasMaxLength(150)
            .IsRequired(false);
        // ReleaseDate is stored as text; ReleaseDateUtc below is a separate optional column using
        // the same column type as LastChanged.
        _ = builder.Property(u => u.ReleaseDate).HasColumnType(p.apl(-2003549006))
            .HasMaxLength(150)
            .IsRequired(false);
        _ = builder.Property(u => u.Address).HasColumnType(p.apl(-2003549006))
            .HasMaxLength(150)
            .IsRequired(false);
        _ = builder.Property(u => u.Vendor).HasColumnType(p.apl(-2003549006))
            .HasMaxLength(150)
            .IsRequired(false);
        _ = builder.Property(u => u.RuntimeSize).HasColumnType(p.apl(-2003549006))
            .HasMaxLength(150)
            .IsRequired(false);
        _ = builder.Property(u => u.RomSize).HasColumnType(p.apl(-2003549006))
            .HasMaxLength(150)
            .IsRequired(false);
        // LastChanged must be set on every row, while ReleaseDateUtc, which shares its column
        // type, may be null.
        _ = builder.Property(u => u.LastChanged).HasColumnType(p.apl(-2003549999))
            .IsRequired();
        _ = builder.Property(u => u.ReleaseDateUtc).HasColumnType(p.apl(-2003549999))
            .IsRequired(false);
        // AssetId is the foreign key to Asset, and WithMany() with no argument gives Asset no
        // navigation back to its BIOS rows.
        _ = builder.HasOne(u => u.Asset)
            .WithMany()
            .HasForeignKey(u => u.AssetId);
    }
}
