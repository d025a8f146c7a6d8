/*
 * Maps the AssetRadarDevice entity onto the dbo.AssetRadar_Devices table for EF Core, fixing its
 * key, column names, SQL types, lengths and nullability; IsDirty stays unmapped.
 */
using PrineMex.Domain.Recognition;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Recognition
{
    /// <summary>
    /// EF Configuration for [AssetRadar_Devices] table.
    /// </summary>
    public class AssetRadarDeviceMap : IEntityTypeConfiguration<AssetRadarDevice>
    {
        public AssetRadarDeviceMap()
        {
        }

        /// <summary>
        /// EF Core calls this while it builds the model, so a change here only reaches the database
        /// through a matching schema change.
        /// </summary>
        public void Configure(EntityTypeBuilder<AssetRadarDevice> builder)
        {
            builder.ToTable("AssetRadar_Devices", "dbo");

            builder.HasKey(t => t.DeviceId);

            // The database is expected to generate DeviceId on insert, and EF reads the value back
            // afterwards.
            builder.Property(x => x.DeviceId)
                .IsRequired()
                .ValueGeneratedOnAdd();

            // IsRequired(false) makes the column nullable, so a device with no MAC address can
            // still be saved.
            builder.Property(x => x.MacAddress)
                .HasColumnType("nvarchar")
                .HasMaxLength(20)
                .IsRequired(false);

            builder.Property(x => x.DeviceName)
                .HasColumnType("nvarchar")
                .HasMaxLength(150)
                .IsRequired(false);

            builder.Property(x => x.DomainName)
                .HasColumnType("nvarchar")
                .HasMaxLength(150)
                .IsRequired(false);

            // Without an explicit IsRequired, nullability follows the property's CLR type under EF
            // conventions.
            builder.Property(x => x.Ipv4Address)
                .HasColumnType("nvarchar")
                .HasMaxLength(30);

            builder.Property(x => x.Ipv6Address)
                .HasColumnType("nvarchar")
                .HasMaxLength(50);

            builder.Property(x => x.Manufacturer)
                .HasColumnType("nvarchar")
                .HasMaxLength(200);

            builder.Property(x => x.ScanServer)
                .HasColumnType("nvarchar")
                .HasColumnName("ScanServer")
                .HasMaxLength(150);

            // SQL Server datetime stores only about 3 ms precision and no dates before 1753, so
            // stored values can come back rounded.
            builder.Property(x => x.FirstSeen)
                .HasColumnType("datetime");

            builder.Property(x => x.LastSeen)
                .HasColumnType("datetime");

            // The property and the column have different names, so renaming either one breaks the
            // mapping unless HasColumnName is updated too.
            builder.Property(x => x.PacketsRetrieved)
                .HasColumnType("bigint")
                .HasColumnName("PacketsCaptured");

            // No column type is given, so the provider picks one from the property's CLR type.
            builder.Property(x => x.CaptureProtocol)
                .HasColumnName("CaptureProtocol");

            builder.Property(x => x.IpSubnet)
                .HasColumnType("nvarchar")
                .HasMaxLength(30)
                .IsRequired(false);

            builder.Property(x => x.DefaultGateway)
                .HasColumnType("nvarchar")
                .HasMaxLength(50)
                .IsRequired(false);

            // PingTtl and Rtt are stored as text of at most 10 characters, not as numbers.
            builder.Property(x => x.PingTtl)
                .HasColumnType("nvarchar")
                .HasMaxLength(10)
                .IsRequired(false);

            builder.Property(x => x.Rtt)
                .HasColumnType("nvarchar")
                .HasMaxLength(10)
                .IsRequired(false);

            builder.Property(x => x.DetectedDuringFreshInstall)
                .IsRequired();

            // IsDirty is left out of the model and is never read from or written to the table.
            builder.Ignore(x => x.IsDirty);
        }
    }
}
