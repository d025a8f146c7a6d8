/*
 * Maps the LinuxPhysicalHardDisk entity onto the dbo.tblLinuxHardDisks table for Entity Framework
 * Core, setting column names, SQL types, lengths, nullability and the link to its owning asset.
 */
using PrineMex.Domain.Linux;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Linux
{
    public class LinuxPhysicalHardDiskMap : IEntityTypeConfiguration<LinuxPhysicalHardDisk>
    {
        public LinuxPhysicalHardDiskMap()
        {
        }

        public void Configure(EntityTypeBuilder<LinuxPhysicalHardDisk> builder)
        {
            builder.ToTable("tblLinuxHardDisks", "dbo");
            builder.HasKey(l => l.Id);

            // The key lives in column fldID and gets its value from the database on insert, so new
            // disks are added with Id unset.
            builder.Property(l => l.Id)
                .HasColumnName("fldID")
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(l => l.AssetId).IsRequired();

            // Descriptive text columns are optional nvarchar fields capped at 500 characters.
            builder.Property(l => l.Name).HasColumnType("nvarchar(500)").IsRequired(false).HasMaxLength(500);
            builder.Property(l => l.Size).HasColumnType("bigint").IsRequired(false);
            builder.Property(l => l.State).HasColumnType("nvarchar(500)").IsRequired(false).HasMaxLength(500);
            builder.Property(l => l.Hctl).HasColumnType("nvarchar(500)").IsRequired(false).HasMaxLength(500);
            builder.Property(l => l.MajMin).HasColumnType("nvarchar(500)").IsRequired(false).HasMaxLength(500);
            // Hotplug has no explicit column type, so the provider's default mapping for its CLR
            // type applies.
            builder.Property(l => l.Hotplug).IsRequired(false);
            builder.Property(l => l.Model).HasColumnType("nvarchar(500)").IsRequired(false).HasMaxLength(500);
            builder.Property(l => l.Serial).HasColumnType("nvarchar(500)").IsRequired(false).HasMaxLength(500);
            builder.Property(l => l.Vendor).HasColumnType("nvarchar(500)").IsRequired(false).HasMaxLength(500);
            builder.Property(l => l.Rev).HasColumnType("nvarchar(500)").IsRequired(false).HasMaxLength(500);

            builder.Property(l => l.LastChanged).HasColumnType("datetime").IsRequired(true);

            // Many disks may point at one asset through AssetId; the asset side has no navigation
            // collection.
            builder.HasOne(l => l.Asset).WithMany().HasForeignKey(l => l.AssetId);
        }
    }
}
