/*
 * Maps the BitLockerRecoveryKey entity to the dbo.tblADBitLockerRecoveryKey table for Entity
 * Framework Core, making every mapped column non-nullable.
 */
using PrineMex.Domain.ActiveDirectory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ActiveDirectory
{
    public class BitLockerRecoveryKeyMap : IEntityTypeConfiguration<BitLockerRecoveryKey>
    {
        public BitLockerRecoveryKeyMap()
        {
        }

        public void Configure(EntityTypeBuilder<BitLockerRecoveryKey> builder)
        {
            builder.ToTable("tblADBitLockerRecoveryKey", "dbo");
            builder.HasKey(config => config.Id);
            // The Id property is stored under a different column name, and the database assigns it
            // on insert, so new entities are added without setting it.
            builder.Property(config => config.Id).HasColumnName("idADBitLockerRecoveryKey").IsRequired().ValueGeneratedOnAdd();
            builder.Property(config => config.AdObjectId).IsRequired();
            // The recovery key is stored as non-Unicode varchar, limited to 256 characters.
            builder.Property(config => config.RecoveryKey).HasColumnType("varchar").HasMaxLength(256).IsRequired();
        }
    }
}
