/*
 * Maps the storage entity onto the citrix.CitrixStorage table for Entity Framework Core. Configure
 * sets the key, column types, lengths and nullability, links two child collections through their
 * StorageId, and leaves two members out of the table. EF Core invokes it while building the model.
 */
namespace PrineMex.DL.Mappings.Citrix
{
    using System;

    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    public class CitrixStorageMap : Microsoft.EntityFrameworkCore.IEntityTypeConfiguration<PrineMex.Domain.Citrix.CitrixStorage>
    {
        public CitrixStorageMap()
        {
        }

        public void Configure(EntityTypeBuilder<PrineMex.Domain.Citrix.CitrixStorage> builder)
        {
            #region Root
            builder.ToTable("CitrixStorage", "citrix");
            builder.HasKey(p => p.StorageId);

            // The database generates StorageId on insert, so new entities should leave it at its
            // default value.
            builder.Property(p => p.StorageId).IsRequired().ValueGeneratedOnAdd();
            builder.Property(p => p.HostId).IsRequired();

            // Name is the only required text column; varchar stores non-Unicode text up to 150
            // characters.
            builder.Property(p => p.Name).HasColumnType("varchar").IsRequired().HasMaxLength((150));
            builder.Property(p => p.Description).HasColumnType("varchar").IsRequired(false).HasMaxLength((150));
            builder.Property(p => p.PhysicalSize).HasColumnType("bigint").IsRequired(false);
            builder.Property(p => p.PhysicalUtilization).HasColumnType("bigint").IsRequired(false);
            builder.Property(p => p.Type).HasColumnType("varchar").IsRequired(false).HasMaxLength((15));
            builder.Property(p => p.ContentType).HasColumnType("varchar").IsRequired(false).HasMaxLength((15));
            builder.Property(p => p.Clustered).IsRequired(false);
            builder.Property(p => p.IsToolsStorage).IsRequired(false);
            builder.Property(p => p.LocalCache).IsRequired(false);
            builder.Property(p => p.Shared).IsRequired(false);
            builder.Property(p => p.Tags).HasColumnType("varchar").IsRequired(false).HasMaxLength((300));
            builder.Property(p => p.VirtualAllocation).HasColumnType("bigint").IsRequired(false);
            #endregion Root

            #region cascding

            // WithOne() without an argument gives the children no reference back to the storage;
            // only their own StorageId column links them to it.
            builder.HasMany(p => p.PhysicalBlockDevices).WithOne().HasForeignKey(p => p.StorageId);
            builder.HasMany(p => p.VirtualDiskImages).WithOne().HasForeignKey(p => p.StorageId);
            #endregion cascding

            #region ignored
            // Ignored members get no column, so their values are not saved and are not restored
            // when the entity is loaded.
            _ = builder.Ignore(p => p.HostUuids);
            _ = builder.Ignore(p => p.StorageRef);
            #endregion ignored
        }
    }
}
