/*
 * Configures how Entity Framework Core stores the Esxi entity in the "ESXi" table: its key and
 * generated id, column types, lengths and nullability, and its links to network devices, an asset
 * and datastores. EF Core calls Configure while it builds the model, and the class holds no state
 * of its own.
 */
using PrineMex.Domain.vCenter;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Vmware
{
    public class EsxiMap : IEntityTypeConfiguration<Esxi>
    {
        #region Constructors

        public EsxiMap()
        {
        }

        #endregion Constructors

        #region Methods

        public void Configure(EntityTypeBuilder<Esxi> builder)
        {
            builder.ToTable("ESXi");

            // Table & Column Mappings
            builder.HasKey(x => x.Id);
            // The key is stored in column ESXi_ID and generated by the database on insert. New
            // hosts should leave Id unset, and EF reads the generated value back after saving.
            builder.Property(x => x.Id).HasColumnName("ESXi_ID").IsRequired().ValueGeneratedOnAdd();
            // AssetId is the only required scalar. Datacenter and cluster ids allow null, so a
            // host can be saved outside either.
            builder.Property(x => x.AssetId).IsRequired();
            builder.Property(x => x.DatacenterId).IsRequired(false);
            builder.Property(x => x.EsxiClusterId).IsRequired(false);
            // String columns use varchar, which stores non-Unicode text. HasMaxLength sets the
            // size, so this column becomes varchar(255).
            builder.Property(x => x.Hostname).HasColumnType("varchar").IsRequired(false).HasMaxLength(255);
            builder.Property(x => x.InternalKey).HasColumnType("varchar").IsRequired(false).HasMaxLength(256);
            builder.Property(x => x.AdminDisabled).IsRequired(false);
            // This column is 1024 long, while the single-address columns such as DefaultGateway
            // and IpAddress are 50.
            builder.Property(x => x.DnsAddresses).HasColumnType("varchar").IsRequired(false).HasMaxLength(1024);
            builder.Property(x => x.DefaultGateway).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
            builder.Property(x => x.DomainName).HasColumnType("varchar").IsRequired(false).HasMaxLength(255);
            builder.Property(x => x.Dhcp).IsRequired(false);
            builder.Property(x => x.ConnectionState).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
            builder.Property(x => x.PowerState).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
            builder.Property(x => x.BootTime).HasColumnType("datetime").IsRequired(false);
            // Uptime, virtual disk capacity and memory size use bigint, a 64-bit integer column.
            builder.Property(x => x.UpTime).HasColumnType("bigint").IsRequired(false);
            builder.Property(x => x.HostMaxVirtualDiskCapacity).HasColumnType("bigint").IsRequired(false);
            builder.Property(x => x.IpAddress).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
            builder.Property(x => x.Port).IsRequired(false);
            builder.Property(x => x.SslThumbprint).HasColumnType("varchar").IsRequired(false).HasMaxLength(255);
            builder.Property(x => x.ManagementServerIp).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
            builder.Property(x => x.Vendor).HasColumnType("varchar").IsRequired(false).HasMaxLength(255);
            builder.Property(x => x.Model).HasColumnType("varchar").IsRequired(false).HasMaxLength(255);
            // 36 characters fits a UUID written as 32 hex digits plus 4 hyphens.
            builder.Property(x => x.Uuid).HasColumnType("varchar").IsRequired(false).HasMaxLength(36);
            builder.Property(x => x.MemorySize).HasColumnType("bigint").IsRequired(false);
            builder.Property(x => x.CpuModel).HasColumnType("varchar").IsRequired(false).HasMaxLength(255);
            builder.Property(x => x.CpuMhz).IsRequired(false);
            builder.Property(x => x.CpuPackagesDescriptions).HasColumnType("varchar").IsRequired(false).HasMaxLength(1024);
            builder.Property(x => x.NumNics).IsRequired(false);
            builder.Property(x => x.NumHbas).IsRequired(false);
            builder.Property(x => x.Serial).HasColumnType("varchar").IsRequired(false).HasMaxLength(100);
            builder.Property(x => x.BiosVersion).HasColumnType("varchar").IsRequired(false).HasMaxLength(255);
            builder.Property(x => x.BiosDate).HasColumnType("datetime").IsRequired(false);
            builder.Property(x => x.NumCpuThreads).IsRequired(false);
            builder.Property(x => x.NumCpuPackages).HasColumnName("NumCpuPackages").IsRequired(false);
            builder.Property(x => x.NumCpuCores).IsRequired(false);
            builder.Property(x => x.Version).HasColumnType("varchar").IsRequired(false).HasMaxLength(400);
            builder.Property(x => x.HTActive).IsRequired(false);
            builder.Property(x => x.HTAvailable).IsRequired(false);
            builder.Property(x => x.NumCpu).IsRequired(false);
            builder.Property(x => x.NumCoresPerSocket).IsRequired(false);
            // The one-to-many link uses HostId on each network device and has no navigation back
            // to the host. Deleting a host also deletes its network devices.
            builder.HasMany(p => p.NetworkDevices).WithOne()
                .HasForeignKey(z => z.HostId).OnDelete(DeleteBehavior.Cascade);
            // Only the navigation is given here, so EF conventions choose the foreign key and any
            // inverse side.
            builder.HasOne(p => p.Asset);
            // No inverse is named, so the Datastore entity's own navigations decide whether
            // conventions make this one-to-many or many-to-many.
            builder.HasMany(p => p.Datastores);
            // ParentFolder is left out of the model, so it is never saved or loaded, and any value
            // set on it is lost once the entity is reloaded.
            builder.Ignore(p => p.ParentFolder);
        }

        #endregion Methods
    }
}
