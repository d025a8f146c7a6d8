/*
 * Tells Entity Framework Core how the AssetError entity maps onto the dbo.AssetError table: Teller
 * is the store-generated key, and the other properties are set as required or optional, with
 * length limits on the text columns.
 */
using PrineMex.Utilities.BaseClasses;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    public class AssetErrorMap : IEntityTypeConfiguration<AssetError>
    {
        public AssetErrorMap()
        {
        }

        public void Configure(EntityTypeBuilder<AssetError> builder)
        {
            // table name
            builder.ToTable("AssetError", "dbo");

            // primary key
            builder.HasKey(t => t.Teller);

            // The database generates Teller when a row is inserted, so new AssetError objects need
            // no key set.
            builder.Property(t => t.Teller).IsRequired().ValueGeneratedOnAdd();
            builder.Property(t => t.AssetId).IsRequired();
            builder.Property(t => t.CFGname).HasColumnType("nvarchar").IsRequired(false).HasMaxLength(20);
            builder.Property(t => t.Errortype).IsRequired();
            builder.Property(t => t.ErrorText).HasColumnType("nvarchar").IsRequired(false).HasMaxLength(2000);

        }
    }
}
