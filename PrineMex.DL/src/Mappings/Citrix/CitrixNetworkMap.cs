/*
 * Maps the CitrixNetwork entity for Entity Framework Core: its own table in the
 * Constants.ObjectNamespace schema, a store-generated key and sized text columns. It also sets up
 * two many-to-many links, to physical and to virtual interfaces. Each link goes through its own
 * join table with no entity class of its own.
 */
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Citrix
{
    public class CitrixNetworkMap : IEntityTypeConfiguration<CitrixNetwork>
    {
        public CitrixNetworkMap()
        {
        }

        public void Configure(EntityTypeBuilder<CitrixNetwork> builder)
        {
            // The table name comes from nameof, so renaming the class also renames the table and
            // needs a migration.
            builder.ToTable(nameof(CitrixNetwork), Constants.ObjectNamespace);
            builder.HasKey(p => p.NetworkId);
            // The key is filled in by the database on insert, so new networks are saved without
            // setting NetworkId.
            builder.Property(x => x.NetworkId).IsRequired().ValueGeneratedOnAdd();
            // The column type carries the length, so the column comes out as
            // nvarchar(150). Name is the only required text column on a network.
            builder.Property(x => x.Name).HasColumnType("nvarchar(150)").IsRequired().HasMaxLength(150);
            builder.Property(x => x.Description).HasColumnType("nvarchar(150)").IsRequired(false).HasMaxLength(150);
            builder.Property(x => x.Bridge).HasColumnType("nvarchar(100)").IsRequired(false).HasMaxLength(100);
            // Mtu is stored as a nullable 64-bit integer; a missing MTU stays null rather than
            // zero.
            builder.Property(x => x.Mtu).HasColumnType("bigint").IsRequired(false);
            builder.Property(x => x.Tags).HasColumnType("nvarchar(300)").IsRequired(false).HasMaxLength(300);
            // The join entity is a named shared type, and each row pairs a PhysicalInterfaceId
            // with a NetworkId. ToTable is given no schema here, unlike the network table.
            builder.HasMany(x => x.PhysicalInterfaces).WithMany(x => x.Networks).UsingEntity("CitrixNetworkPhysicalInterface", b => b.HasOne(typeof(CitrixPhysicalInterface)).WithMany().HasForeignKey("PhysicalInterfaceId"), b => b.HasOne(typeof(CitrixNetwork)).WithMany().HasForeignKey("NetworkId"), b => b.ToTable("CitrixNetworkPhysicalInterface"));
            // This mirrors the physical link: the VirtualInterfaceId and NetworkId foreign keys go
            // in their own join table.
            builder.HasMany(x => x.VirtualInterfaces).WithMany(x => x.Networks).UsingEntity("CitrixNetworkVirtualInterface", b => b.HasOne(typeof(CitrixVirtualInterface)).WithMany().HasForeignKey("VirtualInterfaceId"), b => b.HasOne(typeof(CitrixNetwork)).WithMany().HasForeignKey("NetworkId"), b => b.ToTable("CitrixNetworkVirtualInterface"));
        }
    }
}
