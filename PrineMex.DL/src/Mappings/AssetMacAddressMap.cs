/*
 * Maps the AssetMacAddress entity to the MAC_ADDRESS table in the dtProperties schema for Entity
 * Framework Core, setting its key, required columns and SQL column types.
 */
#nullable disable
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    public class AssetMacAddressMap : IEntityTypeConfiguration<AssetMacAddress>
    {
        public AssetMacAddressMap()
        {
        }

        public void Configure(EntityTypeBuilder<AssetMacAddress> builder)
        {
            builder.ToTable("MAC_ADDRESS", "dtProperties");
            builder.HasKey(p => p.MacID);
            // The database generates MacID on insert, so new rows need no key set before saving.
            builder.Property(p => p.MacID).HasColumnType("bigint").IsRequired().ValueGeneratedOnAdd();
            builder.Property(p => p.AssetID).IsRequired();
            builder.Property(p => p.FoundByLastScanTypeBitmask).IsRequired();
            builder.Property(p => p.Mac).HasColumnType("nvarchar").IsRequired().HasMaxLength(50);
            // EF Core expects the database to set LastChanged on every insert and update, and
            // reads it back after saving.
            builder.Property(p => p.LastChanged).HasColumnType("datetime").IsRequired().ValueGeneratedOnAddOrUpdate();
            // Unlike the other columns, IsSvi is not marked required, so whether it can be null
            // follows the property's own type.
            builder.Property(p => p.IsSvi).HasColumnType("bit");
        }
    }
}
