/*
 * Configures how Entity Framework Core maps the AssetNetwork entity to its table. It sets Id as
 * the primary key and marks Id, AssetID and Lastchanged as required. It gives most string columns
 * a maximum length. It takes effect only when a DbContext applies it while building its model.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
  public class AssetNetworkMap : IEntityTypeConfiguration<AssetNetwork>
  {
    public AssetNetworkMap()
    {
    }

    /// <summary>
    /// EF Core calls this once while it builds the model, not on every query. Changing a length or
    /// nullability here changes the schema that migrations generate.
    /// </summary>
    public void Configure(EntityTypeBuilder<AssetNetwork> builder)
    {
            // Primary Key
      builder.HasKey(t => t.Id);

      // Properties
      builder.Property(t => t.Id).IsRequired();

      // IsRequired makes the AssetID column non-nullable, so every network row must carry an asset
      // identifier.
      builder.Property(t => t.AssetID).IsRequired();

      builder.Property(t => t.Databasepath)
          .HasMaxLength(500);

      builder.Property(t => t.DefaultIPGateway)
          .HasMaxLength(500);

      builder.Property(t => t.Description)
          .HasMaxLength(450);

      // Properties listed with no facets add no constraint, so their nullability and column type
      // come from the CLR property type.
      builder.Property(t => t.DHCPenabled);

      builder.Property(t => t.DHCPserver)
          .HasMaxLength(50);

      builder.Property(t => t.DNSDomain)
          .HasMaxLength(450);

      builder.Property(t => t.DNSDomainSuffixSearchOrder)
          .HasMaxLength(1000);

      builder.Property(t => t.DNSEnabledForWinsResolution);

      builder.Property(t => t.DNSHostname)
          .HasMaxLength(300);

      builder.Property(t => t.DNSServerSearchOrder)
          .HasMaxLength(500);

      builder.Property(t => t.DomainDNSRegistrationEnabled);

      builder.Property(t => t.FullDNSRegistrationEnabled);

      builder.Property(t => t.GatewayCostMetric)
          .HasMaxLength(500);

      builder.Property(t => t.IPAddress)
          .HasMaxLength(1000);

      builder.Property(t => t.IPConnectionMetric);

      builder.Property(t => t.IPEnabled);

      builder.Property(t => t.IPFiltersecurityEnabled);

      builder.Property(t => t.IPPortSecurityEnabled);

      builder.Property(t => t.IPSecPermitIPProtocols)
          .HasMaxLength(200);

      builder.Property(t => t.IPSecPermitTCPPorts)
          .HasMaxLength(200);

      builder.Property(t => t.IPSubnet)
          .HasMaxLength(1000);

      // A colon-separated MAC address is 17 characters, so it fits within this 20-character limit.
      builder.Property(t => t.MACaddress)
          .HasMaxLength(20);

      builder.Property(t => t.ServiceName)
          .HasMaxLength(900);

      builder.Property(t => t.TcpipNetbiosOptions);

      builder.Property(t => t.WINSEnableLMHostsLookup);

      builder.Property(t => t.WINSPrimaryserver)
          .HasMaxLength(50);

      builder.Property(t => t.WINSScopeID)
          .HasMaxLength(50);

      builder.Property(t => t.WINSSecondaryserver)
          .HasMaxLength(50);

      // Lastchanged is required, so it must be set before each row is saved.
      builder.Property(t => t.Lastchanged)
          .IsRequired();

      builder.Property(t => t.Index);
    }
  }
}
