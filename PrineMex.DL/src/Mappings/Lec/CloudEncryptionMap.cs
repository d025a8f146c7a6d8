/*
 * Tells Entity Framework Core how to store CloudEncryption rows in dbo.RalvoRixCloudEncryption.
 * The table has a database-generated key and two text columns filled from the Internal properties.
 * The CurrentKeys, PreviousKeys and PublicKey properties are left unmapped.
 */
using PrineMex.Domain.Lec;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Lec
{
    public class CloudEncryptionMap : IEntityTypeConfiguration<CloudEncryption>
    {
        public CloudEncryptionMap()
        { }

        public void Configure(EntityTypeBuilder<CloudEncryption> builder)
        {
            builder.ToTable("RalvoRixCloudEncryption", "dbo");

            builder.HasKey(x => x.CloudEncryptionId);
            builder.Property(x => x.CloudEncryptionId).IsRequired();
            builder.Property(x => x.CloudEncryptionId).ValueGeneratedOnAdd();

            // Only CurrentKeysInternal is written to the CurrentKeys column, and it must not be
            // null. The CurrentKeys property is ignored below, so EF Core does not also map it.
            builder.Property(x => x.CurrentKeysInternal)
                .HasColumnName("CurrentKeys")
                .HasColumnType("nvarchar")
                .IsRequired()
                .HasMaxLength(int.MaxValue);
            builder.Ignore(x => x.CurrentKeys);

            // Unlike the current keys, this column accepts null.
            builder.Property(x => x.PreviousKeysInternal)
                .HasColumnName("PreviousKeys")
                .HasColumnType("nvarchar")
                .IsRequired(false)
                .HasMaxLength(int.MaxValue);
            builder.Ignore(x => x.PreviousKeys);

            builder.Ignore(x => x.PublicKey);
        }
    }
}
