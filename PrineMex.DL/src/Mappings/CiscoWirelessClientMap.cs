/*
 * Maps the wireless client entity onto the dbo.SNMPCiscoWirelessClient table for Entity Framework
 * Core. Configure runs while the model is built and sets each column's SQL type, length and
 * nullability. It also marks the key and the Lastchanged timestamp as values the database produces
 * rather than the application.
 */
#region Using Directives
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
#endregion

namespace PrineMex.DL.Mappings
{
public class CiscoWirelessClientMap : IEntityTypeConfiguration<CiscoWirelessClient>
{
    #region Constructors
    public CiscoWirelessClientMap() {
    }
    
    #endregion
    
    #region Methods
    public void Configure(EntityTypeBuilder<CiscoWirelessClient> builder) {
        builder.ToTable("SNMPCiscoWirelessClient", "dbo");
        builder.HasKey(x => x.SNMPCiscoWirelessClientID);
        // The database assigns this bigint key when a row is inserted, so callers leave it unset
        // on new clients.
        builder.Property(x => x.SNMPCiscoWirelessClientID).HasColumnType("bigint").IsRequired().ValueGeneratedOnAdd();
        builder.Property(x => x.AssetID).IsRequired();
        // Only the client MAC address below is required; the access point MAC may be null. MAC and
        // IP columns use non-Unicode varchar, while names and labels use Unicode nvarchar.
        builder.Property(x => x.ApMacAddress).HasColumnType("varchar").HasMaxLength(50).IsRequired(false);
        builder.Property(x => x.ClientMacAddress).HasColumnType("varchar").HasMaxLength(50).IsRequired();
        builder.Property(x => x.Ssid).HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
        builder.Property(x => x.RadioType).HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
        builder.Property(x => x.Status).HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
        builder.Property(x => x.AuthMode).HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
        builder.Property(x => x.IpAddress).HasColumnType("varchar").HasMaxLength(50).IsRequired(false);
        // The IPv6 column allows 100 characters, double the IpAddress limit.
        builder.Property(x => x.Ipv6Address).HasColumnType("varchar").HasMaxLength(100).IsRequired(false);
        builder.Property(x => x.ApName).HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
        builder.Property(x => x.ApLocation).HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
        builder.Property(x => x.Username).HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
        builder.Property(x => x.Channel).IsRequired(false);
        builder.Property(x => x.Uptime).HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
        // Because the database sets Lastchanged on every insert and update, EF Core never writes
        // the entity's value and refreshes it after saving.
        builder.Property(x => x.Lastchanged).HasColumnType("datetime").IsRequired().ValueGeneratedOnAddOrUpdate();
    }
    #endregion
}
}
