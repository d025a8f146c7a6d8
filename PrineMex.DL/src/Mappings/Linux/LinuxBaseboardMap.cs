/*
 * Tells Entity Framework Core how LinuxBaseboard entities map to a relational table. EF Core calls
 * Configure while it builds the model, and the settings fixed here set the table and schema, the
 * key, the column types, lengths and nullability, and the link to Asset.
 */
using PrineMex.Domain.Linux;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Linux;

public class LinuxBaseboardMap : IEntityTypeConfiguration<LinuxBaseboard>
{
    public LinuxBaseboardMap()
    {
    }

    public void Configure(EntityTypeBuilder<LinuxBaseboard> builder)
    {
        _ = builder.ToTable(p.apl(-2003456086), p.apl(-2003549132));
        // Id is the primary key, and ValueGeneratedOnAdd below lets the database supply it on
        // insert, so new entities can be added without setting Id.
        _ = builder.HasKey(u => u.Id);
        _ = builder.Property(u => u.Id).HasColumnName(p.apl(-2003456001))
            .IsRequired()
            .ValueGeneratedOnAdd();
        _ = builder.Property(u => u.AssetId).IsRequired();
        // The six descriptive text properties all share one column type and a 50-character model
        // limit, and each may be null.
        _ = builder.Property(u => u.ProductName).HasColumnType(p.apl(-2003549006))
            .HasMaxLength(50)
            .IsRequired(false);
        _ = builder.Property(u => u.Manufacturer).HasColumnType(p.apl(-2003549006))
            .HasMaxLength(50)
            .IsRequired(false);
        _ = builder.Property(u => u.Version).HasColumnType(p.apl(-2003549006))
            .HasMaxLength(50)
            .IsRequired(false);
        _ = builder.Property(u => u.SerialNumber).HasColumnType(p.apl(-2003549006))
            .HasMaxLength(50)
            .IsRequired(false);
        _ = builder.Property(u => u.LocationInChassis).HasColumnType(p.apl(-2003549006))
            .HasMaxLength(50)
            .IsRequired(false);
        _ = builder.Property(u => u.Type).HasColumnType(p.apl(-2003549006))
            .HasMaxLength(50)
            .IsRequired(false);
        // LastChanged is the only column besides the key and AssetId that must always hold a
        // value.
        _ = builder.Property(u => u.LastChanged).HasColumnType(p.apl(-2003549999))
            .IsRequired();
        // Each baseboard row points to one Asset through AssetId, and WithMany() with no argument
        // leaves Asset without a collection of its baseboards.
        _ = builder.HasOne(u => u.Asset)
            .WithMany()
            .HasForeignKey(u => u.AssetId);
    }
}
