/*
 * Maps the ChromeOsVolume entity onto dbo.ChromeOsVolume for Entity Framework Core in the same
 * pattern as the TPM map: a database-generated Id, a required ChromeOsId and a required
 * LastChanged time.
 */
using PrineMex.Domain.ChromeOs;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ChromeOs
{
    public class ChromeOsVolumeMap : IEntityTypeConfiguration<Domain.ChromeOs.ChromeOsVolume>
    {
        public ChromeOsVolumeMap()
        {

        }

        public void Configure(EntityTypeBuilder<Domain.ChromeOs.ChromeOsVolume> builder)
        {
            builder.ToTable("ChromeOsVolume", "dbo");

            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id)
                     .HasColumnName("Id")
                     .IsRequired()
                     .ValueGeneratedOnAdd();

            builder.Property(x => x.ChromeOsId)
                    .HasColumnName("ChromeOsId")
                    .IsRequired();

            // VolumeId is the only text property in these maps that is marked required, and it is
            // limited to 100 characters.
            builder.Property(x => x.VolumeId)
                    .HasColumnName("VolumeId")
                    .HasColumnType("nvarchar")
                    .HasMaxLength(100)
                    .IsRequired();

            // Both storage figures are stored as 64-bit integers so large values fit, and neither
            // is marked required.
            builder.Property(x => x.StorageFree)
                    .HasColumnName("StorageFree")
                    .HasColumnType("bigint");

            builder.Property(x => x.StorageTotal)
                    .HasColumnName("StorageTotal")
                    .HasColumnType("bigint");

            builder.Property(x => x.LastChanged)
                    .HasColumnName("LastChanged")
                    .HasColumnType("datetime")
                    .IsRequired();

        }
    }
}
