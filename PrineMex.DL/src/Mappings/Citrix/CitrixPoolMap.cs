/*
 * Maps the CitrixPool entity to a relational table for EF Core: it sets the table and schema,
 * primary key, whether each column is required, column types and lengths, the one-to-many links to
 * child collections, and which members stay out of the model. EF Core calls Configure while it
 * builds the model, once this configuration is applied. The class holds no state. Every child
 * collection points back to the pool through its own PoolId foreign key, with no navigation from
 * the child to the pool.
 */
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Citrix
{
    /// <summary>
    /// Entity configuration for the <see cref="CitrixPool"/> table.
    /// </summary>
    public class CitrixPoolMap : IEntityTypeConfiguration<CitrixPool>
    {
        /// <summary>
        /// Empty constructor; an instance needs no setup before Configure is called.
        /// </summary>
        public CitrixPoolMap()
        {
        }

        public void Configure(EntityTypeBuilder<CitrixPool> builder)
        {
            // ToTable takes a table name followed by a schema name, and both are produced at run
            // time by p.apl.
            builder.ToTable(p.apl(-2003518449), p.apl(-2003549132));

            // PoolId is the primary key and also the principal key that every child relationship
            // below refers to.
            builder.HasKey(x => x.PoolId);

            // ValueGeneratedOnAdd means PoolId is supplied when a row is inserted, so new pools
            // should leave it at its default value.
            builder.Property(x => x.PoolId)
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(x => x.AssetId)
                .IsRequired();

            // Name is the only text column marked required; every other string property here
            // accepts null. All of these text columns share the column type from
            // p.apl(-2003549006).
            builder.Property(x => x.Name)
                .IsRequired()
                .HasColumnType(p.apl(-2003549006))
                .HasMaxLength(150);

            builder.Property(x => x.Description)
                .IsRequired(false)
                .HasColumnType(p.apl(-2003549006))
                .HasMaxLength(150);

            builder.Property(x => x.CpuCount)
                .IsRequired(false);

            builder.Property(x => x.SocketCount)
                .IsRequired(false);

            builder.Property(x => x.CpuVendor)
                .IsRequired(false)
                .HasColumnType(p.apl(-2003549006))
                .HasMaxLength(150);

            // The storage ids are stored as plain optional columns. Their matching Ref properties
            // are ignored below, so no relationship is configured here for these ids.
            builder.Property(x => x.DefaultStorageId)
                .IsRequired(false);

            builder.Property(x => x.CrashDumpStorageId)
                .IsRequired(false);

            builder.Property(x => x.LivePatching)
                .IsRequired(false);

            builder.Property(x => x.PolicyNoVendorDevice)
                .IsRequired(false);
            builder.Property(x => x.RedoLog)
                .IsRequired(false);

            builder.Property(x => x.SuspendImageStorageId)
                .IsRequired(false);

            // Tags allows 300 characters, twice the 150-character limit used by the other text
            // columns.
            builder.Property(x => x.Tags)
                .IsRequired(false)
                .HasColumnType(p.apl(-2003549006))
                .HasMaxLength(300);

            builder.Property(x => x.VSwitchController)
                .IsRequired(false)
                .HasColumnType(p.apl(-2003549006))
                .HasMaxLength(150);

            // High availability and workload balancing
            builder.Property(x => x.HighAvailability)
                .IsRequired(false);
            builder.Property(x => x.HighAvailabilityAllowOvercommit)
                .IsRequired(false);
            builder.Property(x => x.HighAvailabilityOvercommitted)
                .IsRequired(false);
            // This column and HighAvailabilityPlanExistsFor share the type from
            // p.apl(-2003555334), which is different from the text type used by the string
            // properties.
            builder.Property(x => x.HighAvailabilityHostFailuresToTolerate)
                .IsRequired(false)
                .HasColumnType(p.apl(-2003555334));
            builder.Property(x => x.HighAvailabilityPlanExistsFor)
                .IsRequired(false)
                .HasColumnType(p.apl(-2003555334));
            builder.Property(x => x.HighAvailabilityClusterStack)
                .IsRequired(false)
                .HasColumnType(p.apl(-2003549006))
                .HasMaxLength(150);

            builder.Property(x => x.WorkloadBalancing)
                .IsRequired(false);
            builder.Property(x => x.WorkloadBalancingUrl)
                .IsRequired(false)
                .HasColumnType(p.apl(-2003549006))
                .HasMaxLength(150);
            builder.Property(x => x.WorkloadBalancingUsername)
                .IsRequired(false)
                .HasColumnType(p.apl(-2003549006))
                .HasMaxLength(150);
            builder.Property(x => x.WorkloadBalancingVerifyCert)
                .IsRequired(false);

            // Child collections
            builder.HasMany(x => x.Hosts)
                .WithOne()
                .HasForeignKey(x => x.PoolId);

            // Like Hosts above, each HasMany/WithOne pair sets up a one-to-many link keyed by the
            // child's PoolId. WithOne has no argument, so children have no navigation back to the
            // pool, and the same pattern repeats for all ten collections.
            builder.HasMany(x => x.PhysicalInterfaces)
                .WithOne()
                .HasForeignKey(x => x.PoolId);

            builder.HasMany(x => x.VirtualInterfaces)
                .WithOne()
                .HasForeignKey(x => x.PoolId);

            builder.HasMany(x => x.Networks)
                .WithOne()
                .HasForeignKey(x => x.PoolId);

            builder.HasMany(x => x.OtherConfigurations)
                .WithOne()
                .HasForeignKey(x => x.PoolId);

            builder.HasMany(x => x.Restrictions)
                .WithOne()
                .HasForeignKey(x => x.PoolId);

            builder.HasMany(x => x.Patches)
                .WithOne()
                .HasForeignKey(x => x.PoolId);

            builder.HasMany(x => x.Users)
                .WithOne()
                .HasForeignKey(x => x.PoolId);

            builder.HasMany(x => x.Templates)
                .WithOne()
                .HasForeignKey(x => x.PoolId);

            builder.HasMany(x => x.Appliances)
                .WithOne()
                .HasForeignKey(x => x.PoolId);

            // Ignored members get no column and are neither loaded nor saved. Because Asset is
            // ignored, AssetId is stored as a required column with no relationship configured for
            // it.
            builder.Ignore(x => x.MasterHostUuid);
            builder.Ignore(x => x.CrashDumpStorageRef);
            builder.Ignore(x => x.SuspendImageStorageRef);
            builder.Ignore(x => x.DefaultStorageRef);
            builder.Ignore(x => x.Asset);
        }
    }
}
