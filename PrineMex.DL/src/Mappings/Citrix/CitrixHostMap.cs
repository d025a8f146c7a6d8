/*
 * Tells Entity Framework Core how CitrixHost objects are stored: the XA_Host table, its key, and
 * the type, length and nullability of each column. Seven of the eight child collections (storages,
 * guests, PCI devices, extra infos, patches, physical CPUs, crash dumps) are one-to-many. Each
 * uses the child's HostId as the foreign key and has no navigation back to the host. Physical
 * interfaces are many-to-many through the XA_HostToPhysicalInterface join table. A few properties
 * are excluded so they never reach the database.
 */
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Citrix
{
    /// <summary>
    /// Implements IEntityTypeConfiguration so all of CitrixHost's mapping sits in one place. These
    /// rules take effect only once this configuration is applied to the model builder.
    /// </summary>
    public class CitrixHostMap : IEntityTypeConfiguration<CitrixHost>
    {
        /// <summary>
        /// Takes no arguments and holds no state, so the class can be created without any setup.
        /// </summary>
        public CitrixHostMap()
        {
        }

        /// <summary>
        /// Runs while the model is being built, not on each query, so changes here alter the schema
        /// that migrations and queries expect.
        /// </summary>
        public void Configure(EntityTypeBuilder<CitrixHost> builder)
        {
            // The table name is set explicitly rather than taken from the class name, so renaming
            // CitrixHost still leaves the table as XA_Host.
            builder.ToTable("XA_Host");

            // Primary Key
            builder.HasKey(e => e.HostId);

            // Properties
            builder.Property(e => e.HostId).IsRequired().ValueGeneratedOnAdd();
            // IsRequired(false) makes the column nullable, so a host can be saved with no pool.
            // AssetId stays required even though the Asset navigation is ignored below, so only
            // the id itself is stored.
            builder.Property(e => e.PoolId).IsRequired(false);
            builder.Property(e => e.AssetId).IsRequired();
            builder.Property(e => e.Hostname).HasColumnType("varchar").IsRequired().HasMaxLength(150);
            builder.Property(e => e.Name).HasColumnType("varchar").IsRequired().HasMaxLength(150);
            builder.Property(e => e.Description).HasColumnType("varchar").IsRequired(false).HasMaxLength(150);
            builder.Property(e => e.IsMaster).IsRequired();
            builder.Property(e => e.Address).HasColumnType("varchar").IsRequired(false).HasMaxLength(150);
            // The storage columns hold only ids. The matching properties ending in Ref are ignored
            // at the end of this method and are not persisted.
            builder.Property(e => e.CrashDumpStorageId).IsRequired(false);
            builder.Property(e => e.Edition).HasColumnType("varchar").IsRequired(false).HasMaxLength(150);
            builder.Property(e => e.Enabled).IsRequired(false);
            builder.Property(e => e.ExternalAuthenticationServiceName).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
            builder.Property(e => e.ExternalAuthenticationType).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
            builder.Property(e => e.LocalCacheStorageId).IsRequired(false);
            // Memory values use bigint so byte counts beyond the 32-bit range still fit.
            builder.Property(e => e.MemoryOverhead).HasColumnType("bigint").IsRequired(false);
            builder.Property(e => e.PowerOnMode).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
            builder.Property(e => e.SchedulerPolicy).HasColumnType("varchar").IsRequired(false).HasMaxLength(150);
            builder.Property(e => e.SslLegacy).IsRequired(false);
            builder.Property(e => e.SuspendImageStorageId).IsRequired(false);
            builder.Property(e => e.Tags).HasColumnType("varchar").IsRequired(false).HasMaxLength(300);
            builder.Property(e => e.Display).HasColumnType("varchar").IsRequired(false).HasMaxLength(100);
            // This column is nullable, so rows with no last-update time are accepted.
            builder.Property(e => e.LastUpdated).HasColumnType("DateTime").IsRequired(false);
            builder.Property(e => e.Live).IsRequired(false);
            builder.Property(e => e.MemoryFree).HasColumnType("bigint").IsRequired(false);
            builder.Property(e => e.MemoryTotal).HasColumnType("bigint").IsRequired(false);

            // Relationships
            // Relationship from CitrixHost to Storages (ONE TO MANY)
            builder.HasMany(e => e.Storages)
                .WithOne()
                .HasForeignKey(e => e.HostId);

            // Relationship from CitrixHost to Guests (ONE TO MANY)
            builder.HasMany(e => e.Guests)
                .WithOne()
                .HasForeignKey(e => e.HostId);

            // Relationship from CitrixHost to PhysicalInterfaces (MANY TO MANY)
            builder.HasMany(e => e.PhysicalInterfaces)
                .WithMany(p => p.Hosts)
                .UsingEntity(j => j.ToTable("XA_HostToPhysicalInterface"));

            // Relationship from CitrixHost to Pcis (ONE TO MANY)
            builder.HasMany(e => e.Pcis)
                .WithOne()
                .HasForeignKey(e => e.HostId);

            // Relationship from CitrixHost to ExtraInfos (ONE TO MANY)
            builder.HasMany(e => e.ExtraInfos)
                .WithOne()
                .HasForeignKey(e => e.HostId);

            // Relationship from CitrixHost to Patches (ONE TO MANY)
            builder.HasMany(e => e.Patches)
                .WithOne()
                .HasForeignKey(e => e.HostId);

            // Relationship from CitrixHost to CPUs (ONE TO MANY)
            builder.HasMany(e => e.PhysicalCpus)
                .WithOne()
                .HasForeignKey(e => e.HostId);

            // Relationship from CitrixHost to CrashDumps (ONE TO MANY)
            builder.HasMany(e => e.CrashDumps)
                .WithOne()
                .HasForeignKey(e => e.HostId);

            // Ignored Properties
            builder.Ignore(e => e.HostUuid);
            // Ignored properties get no column: any value set on them is not written on save and
            // is not filled in on load.
            builder.Ignore(e => e.CrashDumpStorageRef);
            builder.Ignore(e => e.LocalCacheStorageRef);
            builder.Ignore(e => e.SuspendImageStorageRef);
            builder.Ignore(e => e.Asset);
            builder.Ignore(e => e.IsDalteLorExclusive);
        }
    }
}
