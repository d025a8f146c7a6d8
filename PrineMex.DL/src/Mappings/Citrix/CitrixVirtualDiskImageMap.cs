/*
 * Describes to Entity Framework Core how the disk image entity is stored in the
 * Citrix_VirtualDiskImage table, setting its key, column types, lengths and which columns allow
 * nulls. Configure takes effect once the configuration is applied while the model is built.
 */
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Citrix;

public class CitrixVirtualDiskImageMap : IEntityTypeConfiguration<CitrixVirtualDiskImage>
{
    public void Configure(EntityTypeBuilder<CitrixVirtualDiskImage> builder)
    {
        builder.ToTable("Citrix_VirtualDiskImage");

        builder.HasKey(e => e.DiskImageId);
        // The key value is left to the database to create on insert, so new entities are added
        // without setting DiskImageId.
        builder.Property(e => e.DiskImageId).IsRequired().ValueGeneratedOnAdd();

        builder.Property(e => e.StorageId).IsRequired();
        // The column type and max length both say 150, so they agree; change both together.
        builder.Property(e => e.Name).HasColumnType("nvarchar(150)").IsRequired().HasMaxLength(150);
        builder.Property(e => e.Description).HasColumnType("nvarchar(150)").IsRequired(false).HasMaxLength(150);

        // Marking a column optional requires a nullable property type; EF Core rejects the model
        // if AllowCaching is a plain bool.
        builder.Property(e => e.AllowCaching).IsRequired(false);
        builder.Property(e => e.IsASnapshot).IsRequired(false);
        builder.Property(e => e.Location).HasColumnType("nvarchar(150)").IsRequired(false).HasMaxLength(150);
        builder.Property(e => e.Managed).IsRequired(false);
        builder.Property(e => e.MetadataLatest).IsRequired(false);
        builder.Property(e => e.Missing).IsRequired(false);
        builder.Property(e => e.OnBoot).HasColumnType("nvarchar(50)").IsRequired(false).HasMaxLength(50);
        builder.Property(e => e.PhysicalUtilisation).HasColumnType("bigint").IsRequired(false);
        builder.Property(e => e.ReadOnly).IsRequired(false);
        builder.Property(e => e.Sharable).IsRequired(false);
        builder.Property(e => e.StorageLock).IsRequired(false);
        builder.Property(e => e.Tags).HasColumnType("nvarchar(300)").IsRequired(false).HasMaxLength(300);
        builder.Property(e => e.Type).HasColumnType("nvarchar(50)").IsRequired(false).HasMaxLength(50);
        builder.Property(e => e.VirtualSize).HasColumnType("bigint").IsRequired(false);

        // Ignored properties are neither saved nor loaded, so their values exist only in memory.
        builder.Ignore(e => e.HostUuid);
        builder.Ignore(e => e.VirtualBlockDeviceUuids);
    }
}
