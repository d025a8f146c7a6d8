/*
 * Configures how EF Core stores invalid warranty serial records: the table, the generated key, and
 * the column types, lengths and nullability.
 */
using PrineMex.Domain.Warranty;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Warranty;

public class InvalidWarrantySerialMap : IEntityTypeConfiguration<InvalidWarrantySerial>
{
    public InvalidWarrantySerialMap()
    {
    }

    public void Configure(EntityTypeBuilder<InvalidWarrantySerial> builder)
    {
        builder.ToTable(p.apl(-2003466232), p.apl(-2003549132));
        builder.HasKey(p => p.InvalidWarrantySerialId);
        // The database generates the key on insert, so new entities need no id set.
        builder.Property(p => p.InvalidWarrantySerialId).IsRequired().ValueGeneratedOnAdd();
        builder.Property(p => p.Serialnumber).HasColumnType(p.apl(-2003549006)).IsRequired().HasMaxLength(100);
        // Added is store-generated on insert and update, so EF Core reads it back after saving.
        builder.Property(p => p.Added).HasColumnType(p.apl(-2003549999)).IsRequired().ValueGeneratedOnAddOrUpdate();
        // Message may be null, unlike Serialnumber.
        builder.Property(p => p.Message).HasColumnType(p.apl(-2003549006)).IsRequired(false).HasMaxLength(100);
    }
}
