/*
 * Describes to Entity Framework Core how SystemInitialNetworkInterface entities are stored: one
 * row each in dbo.System_Initial_NetworkInterface, keyed by a database-generated Id, with optional
 * text columns capped at fixed lengths and two required columns.
 */
namespace PrineMex.DL.Mappings
{
    using PrineMex.Domain;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    public class SystemInitialNetworkInterfaceMap : IEntityTypeConfiguration<SystemInitialNetworkInterface>
    {
        public SystemInitialNetworkInterfaceMap()
        { }

        public void Configure(EntityTypeBuilder<SystemInitialNetworkInterface> builder)
        {
            builder.ToTable("System_Initial_NetworkInterface", "dbo");
            builder.HasKey(p => p.Id);
            // ValueGeneratedOnAdd lets the database assign Id on insert, so new entities leave it
            // at its default.
            builder.Property(p => p.Id).HasColumnName("Id").IsRequired().ValueGeneratedOnAdd();
            builder.Property(p => p.Name).IsRequired(false).HasMaxLength(300);
            builder.Property(p => p.Description).IsRequired(false).HasMaxLength(450);
            // The IP fields share a 50-character limit, which sets the column size.
            builder.Property(p => p.IpStart).IsRequired(false).HasMaxLength(50);
            builder.Property(p => p.IpEnd).IsRequired(false).HasMaxLength(50);
            builder.Property(p => p.IpSubnet).IsRequired(false).HasMaxLength(50);
            builder.Property(p => p.IpMachine).IsRequired(false).HasMaxLength(50);
            builder.Property(p => p.SystemInterfaceId).IsRequired(false).HasMaxLength(50);
            builder.Property(p => p.MacAddress).IsRequired(false).HasMaxLength(20);
            // These two columns are NOT NULL.
            builder.Property(p => p.EnabledForAssetRadar).IsRequired();
            builder.Property(p => p.LastChanged).IsRequired();
            builder.Property(p => p.ScanServer).IsRequired(false).HasMaxLength(150);
            builder.Property(p => p.CloudId).IsRequired(false).HasMaxLength(128);
        }
    }
}
