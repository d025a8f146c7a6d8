/*
 * Configures how Entity Framework Core maps DataDisk onto the dbo.az_tblDataDisks table, setting
 * the generated key, nullability, column names, VARCHAR lengths and a reference to the related
 * Disk.
 */
using PrineMex.Domain.AzureScanning;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Azure
{
    public class DataDiskMap : IEntityTypeConfiguration<DataDisk>
    {
        public DataDiskMap()
        {
        }

        public void Configure(EntityTypeBuilder<DataDisk> builder)
        {
            builder.ToTable("az_tblDataDisks", "dbo");
            builder.HasKey((DataDisk x) => x.Id);
            // The database generates Id on insert, so new DataDisk rows are added without setting
            // it.
            builder.Property((DataDisk x) => x.Id).IsRequired().ValueGeneratedOnAdd();

            builder.Property((DataDisk x) => x.AzureVirtualMachineId).IsRequired();

            // DiskId is the only property given an explicit column name; the others take their
            // names from the properties.
            builder.Property((DataDisk x) => x.DiskId).HasColumnName("diskId").IsRequired(false);

            // HasColumnType with HasMaxLength yields a non-Unicode VARCHAR(20) column.
            builder.Property((DataDisk x) => x.DiskType).HasColumnType("VARCHAR").IsRequired()
                .HasMaxLength(20);

            builder.Property((DataDisk x) => x.Lun).IsRequired(false);

            builder.Property((DataDisk x) => x.VhdUri).HasColumnType("VARCHAR").IsRequired(false)
                .HasMaxLength(1024);

            builder.Property((DataDisk x) => x.ImageUri).HasColumnType("VARCHAR").IsRequired(false)
                .HasMaxLength(1024);

            builder.Property((DataDisk x) => x.IsWriteAcceleratorEnabled).IsRequired();

            builder.Property((DataDisk x) => x.IsDiskEncryptionEnabled).IsRequired();

            builder.Property((DataDisk x) => x.CachingType).HasColumnType("VARCHAR").IsRequired()
                .HasMaxLength(20);

            // No WithOne or WithMany follows, so EF conventions decide the inverse side and the
            // foreign key for Disk.
            builder.HasOne((DataDisk x) => x.Disk);
        }
    }
}
