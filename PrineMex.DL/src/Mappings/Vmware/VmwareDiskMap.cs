/*
 * Maps VmwareDisk to dbo.EF_VMWARE_DISKS. It uses a database-generated BIGINT key in
 * EF_VMWARE_DISKS_ID and a required DatastoreId. The asset link, name, URL and space figures are
 * all optional.
 */
using PrineMex.Domain.vCenter;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Vmware
{
    /// <summary>
    /// Mapping of VmwareDisk
    /// </summary>
    public class VmwareDiskMap : IEntityTypeConfiguration<VmwareDisk>
    {
        /// <summary>
        /// Default Constructor 
        /// </summary>
        public VmwareDiskMap()
        {
        }

        /// <summary>
        /// Configures the VmwareDisk entity model
        /// </summary>
        /// <param name="builder"></param>

        public void Configure(EntityTypeBuilder<VmwareDisk> builder)
        {
            builder.ToTable("EF_VMWARE_DISKS", "dbo");

            //Table properties
            builder.HasKey(entry => entry.Id);

            // BIGINT is set explicitly for the key column, and the value is assigned by the
            // database when the row is inserted.
            builder.Property(m => m.Id)
                .HasColumnName("EF_VMWARE_DISKS_ID")
                .HasColumnType("BIGINT")
                .IsRequired()
                .ValueGeneratedOnAdd();

            // AssetId may be null, so a disk row can exist without an asset, while DatastoreId
            // below must always be set.
            builder.Property(m => m.AssetId)
                .IsRequired(false);

            builder.Property(m => m.DatastoreId)
                .IsRequired();

            builder.Property(m => m.Name)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(255);

            // Url allows up to 1024 characters, about four times the 255 allowed for Name.
            builder.Property(m => m.Url)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(1024);

            // TotalSpace and FreeSpace are separate nullable BIGINT columns, so either size can be
            // missing without the other.
            builder.Property(m => m.TotalSpace)
                .HasColumnType("BIGINT")
                .IsRequired(false);

            builder.Property(m => m.FreeSpace)
                .HasColumnType("BIGINT")
                .IsRequired(false);
        }
    }
}
