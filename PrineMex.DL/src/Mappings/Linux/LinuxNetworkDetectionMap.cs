/*
 * Maps the LinuxNetworkDetection entity onto the tLnLinuxNetworkDetection table for Entity
 * Framework Core. Configure sets the key, column names, SQL Server column types, lengths and
 * nullability, and links each row to an asset; EF Core calls it while building the model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Linux;

namespace PrineMex.DL.Mappings.Linux
{
    public class LinuxNetworkDetectionMap : IEntityTypeConfiguration<LinuxNetworkDetection>
    {
        public LinuxNetworkDetectionMap()
        {
        }

        public void Configure(EntityTypeBuilder<LinuxNetworkDetection> builder)
        {
            builder.ToTable("tLnLinuxNetworkDetection");

            // Id is the primary key, stored in the LinuxNetworkDetectionID column, and the
            // database generates its value on insert.
            builder.HasKey(nd => nd.Id);

            builder.Property(nd => nd.Id)
                .HasColumnName("LinuxNetworkDetectionID")
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(nd => nd.AssetId)
                .IsRequired();

            // Each text column here is a nullable, non-Unicode varchar of at most 200 characters,
            // so longer values or characters outside the column's code page can fail or change on
            // save.
            builder.Property(nd => nd.Name)
                .IsRequired(false)
                .HasColumnType("varchar")
                .HasMaxLength(200);

            builder.Property(nd => nd.LinkEncap)
                .IsRequired(false)
                .HasColumnType("varchar")
                .HasMaxLength(200);

            builder.Property(nd => nd.Mac)
                .IsRequired(false)
                .HasColumnType("varchar")
                .HasMaxLength(200);

            // The column names IP4, IP6 and Netmask differ from the property names, so renaming a
            // property keeps the column, but editing HasColumnName needs a schema migration.
            builder.Property(nd => nd.Ip4)
                .HasColumnType("varchar")
                .HasColumnName("IP4")
                .IsRequired(false)
                .HasMaxLength(200);

            builder.Property(nd => nd.Ip6)
                .HasColumnType("varchar")
                .HasColumnName("IP6")
                .IsRequired(false)
                .HasMaxLength(200);

            builder.Property(nd => nd.Broadcast)
                .IsRequired(false)
                .HasColumnType("varchar")
                .HasMaxLength(200);

            builder.Property(nd => nd.Mask)
                .HasColumnType("varchar")
                .HasColumnName("Netmask")
                .IsRequired(false)
                .HasMaxLength(200);

            builder.Property(nd => nd.Scope)
                .IsRequired(false)
                .HasColumnType("varchar")
                .HasMaxLength(200);

            // LastChanged is mandatory and stored as datetime2, which keeps the full range and
            // precision of DateTime.
            builder.Property(nd => nd.LastChanged)
                .HasColumnType("datetime2")
                .IsRequired();

            builder.Property(nd => nd.Gateway)
                .IsRequired(false)
                .HasColumnType("varchar")
                .HasMaxLength(200);

            builder.Property(nd => nd.QDisc)
                .IsRequired(false)
                .HasColumnType("varchar")
                .HasMaxLength(200);

            builder.Property(nd => nd.Master)
                .IsRequired(false)
                .HasColumnType("varchar")
                .HasMaxLength(200);

            // Mtu has no explicit column type, so the provider picks the default for its type;
            // null is allowed.
            builder.Property(nd => nd.Mtu)
                .IsRequired(false);

            builder.Property(nd => nd.Group)
                .IsRequired(false)
                .HasColumnType("varchar")
                .HasMaxLength(200);

            builder.Property(nd => nd.State)
                .IsRequired(false)
                .HasColumnType("varchar")
                .HasMaxLength(200);

            // No inverse collection is mapped on Asset; AssetId is required, so by EF Core
            // convention the relationship is required and deleting an asset cascades to its
            // detections.
            builder.HasOne(nd => nd.Asset)
                .WithMany()
                .HasForeignKey(nd => nd.AssetId);
        }
    }
}
