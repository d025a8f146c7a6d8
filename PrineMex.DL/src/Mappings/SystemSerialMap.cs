/*
 * Maps the SystemSerial entity onto the dbo.SYSTEM_SERIALS table for Entity Framework Core, which
 * runs Configure once while building the model. The mapping sets the key, column types, lengths
 * and required flags.
 */
using PrineMex.Domain;
using PrineMex.DL.Mappings;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Definition (mapping) of table in code first model 
    /// </summary>
    public class SystemSerialMap : IEntityTypeConfiguration<SystemSerial>
    {
        public SystemSerialMap()
        {
        }

        /// <summary>
        /// Every mapped property is marked required, so each column is NOT NULL. Value alone is
        /// stored as non-Unicode varchar; Product and Regkey use nvarchar.
        /// </summary>
        public void Configure(EntityTypeBuilder<SystemSerial> builder)
        {
            // Table
            builder.ToTable(@"SYSTEM_SERIALS", @"dbo");

            // Product is the primary key, and ValueGeneratedNever below means the caller must set
            // it before insert. Two rows with the same Product would violate the key.
            builder.HasKey(m => m.Product);

            // Product
            builder.Property(m => m.Product)
                .HasColumnType("nvarchar")
                .IsRequired()
                .HasMaxLength(255)
                .ValueGeneratedNever();

            // Regkey
            builder.Property(m => m.Regkey)
                .HasColumnType("nvarchar")
                .IsRequired()
                .HasMaxLength(400);

            // Enabled
            builder.Property(m => m.Enabled)
                .IsRequired();

            // SerialId
            builder.Property(m => m.SerialId)
                .HasColumnType("numeric")
                .IsRequired()
                .HasPrecision(18, 0);

            // Value
            builder.Property(m => m.Value)
                .HasColumnType("varchar")
                .IsRequired()
                .IsUnicode(false)
                .HasMaxLength(300);

            // Variations
            builder.Property(m => m.Variations)
                .IsRequired();
        }
    }
}
