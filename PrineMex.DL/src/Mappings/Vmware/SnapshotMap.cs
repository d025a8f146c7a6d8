/*
 * Maps the Snapshot entity to the dbo.EF_VMWARE_SNAPSHOT table for Entity Framework Core, setting
 * its key, column names, column types, lengths and which columns may be null. EF Core calls
 * Configure while building the model once this configuration is applied to it.
 */
using PrineMex.Domain.vCenter;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Vmware
{
    /// <summary>
    /// Mapping of Snapshot
    /// </summary>
    public class SnapshotMap : IEntityTypeConfiguration<Snapshot>
    {
        /// <summary>
        /// init
        /// </summary>
        public SnapshotMap()
        {
        }

        /// <summary>
        /// Configures the Snapshot entity model
        /// </summary>
        /// <param name="builder"></param>
        public void Configure(EntityTypeBuilder<Snapshot> builder)
        {
            builder.ToTable("EF_VMWARE_SNAPSHOT", "dbo");

            //Table properties
            builder.HasKey(entry => entry.Id);

            // The key is stored in EF_VMWARE_SNAPSHOT_ID and generated by the database on insert,
            // so new snapshots leave it unset.
            builder.Property(m => m.Id)
                .HasColumnName("EF_VMWARE_SNAPSHOT_ID")
                .IsRequired()
                .ValueGeneratedOnAdd();

            // InternalKey is the only optional column here and allows 256 characters, one more
            // than Name.
            builder.Property(m => m.InternalKey)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(256);

            builder.Property(m => m.Name)
                .HasColumnType("VARCHAR")
                .IsRequired()
                .HasMaxLength(255);

            builder.Property(m => m.CreateTime)
                .HasColumnType("DATETIME")
                .IsRequired();
        }
    }
}
