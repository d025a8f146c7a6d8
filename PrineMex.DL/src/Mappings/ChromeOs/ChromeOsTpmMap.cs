/*
 * Maps the ChromeOsTpm entity onto the dbo.ChromeOsTpm table for Entity Framework Core. Configure
 * sets the key, column names and types, lengths and required flags once this configuration is
 * applied to the model builder. Six descriptive text properties share the same nvarchar,
 * 100-length setup. The owning ChromeOsId and the LastChanged time are required.
 */
using PrineMex.Domain.ChromeOs;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ChromeOs
{
    public class ChromeOsTpmMap : IEntityTypeConfiguration<Domain.ChromeOs.ChromeOsTpm>
    {
        public ChromeOsTpmMap()
        {

        }

        public void Configure(EntityTypeBuilder<Domain.ChromeOs.ChromeOsTpm> builder)
        {
            builder.ToTable("ChromeOsTpm", "dbo");

            builder.HasKey(x => x.Id);
            // The database generates the key on insert, so new rows are added without an Id and EF
            // Core reads the generated value back after saving.
            builder.Property(x => x.Id)
                     .HasColumnName("Id")
                     .IsRequired()
                     .ValueGeneratedOnAdd();

            // ChromeOsId is configured only as a required column; this map sets up no relationship
            // to a parent entity.
            builder.Property(x => x.ChromeOsId)
                    .HasColumnName("ChromeOsId")
                    .IsRequired();

            builder.Property(x => x.Family)
                    .HasColumnName("Family")
                    .HasColumnType("nvarchar")
                    .HasMaxLength(100);

            builder.Property(x => x.FirmwareVersion)
                    .HasColumnName("FirmwareVersion")
                    .HasColumnType("nvarchar")
                    .HasMaxLength(100);

            builder.Property(x => x.ManufacturerCode)
                    .HasColumnName("ManufacturerCode")
                    .HasColumnType("nvarchar")
                    .HasMaxLength(100);

            builder.Property(x => x.SpecLevel)
                    .HasColumnName("SpecLevel")
                    .HasColumnType("nvarchar")
                    .HasMaxLength(100);

            builder.Property(x => x.ModelNumber)
                    .HasColumnName("ModelNumber")
                    .HasColumnType("nvarchar")
                    .HasMaxLength(100);

            builder.Property(x => x.VendorSpecific)
                    .HasColumnName("VendorSpecific")
                    .HasColumnType("nvarchar")
                    .HasMaxLength(100);

            // The SQL Server datetime type keeps less precision than .NET DateTime, so a value
            // read back can differ slightly from the one saved.
            builder.Property(x => x.LastChanged)
                    .HasColumnName("LastChanged")
                    .HasColumnType("datetime")
                    .IsRequired();

        }
    }
}
