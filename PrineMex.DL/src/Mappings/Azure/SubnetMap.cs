/*
 * Tells Entity Framework Core how subnets are stored in the AzSubnets table of the AzureScanning
 * schema. It sets the key, column names, varchar sizes and nullability, and the links to a
 * security group and IP configurations. Tag properties are kept out of the database. EF Core calls
 * Configure while building its model.
 */
using PrineMex.Domain.AzureScanning;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Azure;

public class SubnetMap : IEntityTypeConfiguration<Subnet>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SubnetMap"/> class.
    /// </summary>
    public SubnetMap()
    {
    }

    public void Configure(EntityTypeBuilder<Subnet> builder)
    {
        builder.ToTable("AzSubnets", "AzureScanning");

        builder.HasKey(p => p.Id);
        // The database, not the caller, assigns Id when a row is inserted.
        builder.Property(p => p.Id).IsRequired().ValueGeneratedOnAdd();
        builder.Property(p => p.NetworkId).HasColumnName("AzNetworkId").IsRequired();
        // Unlike AzNetworkId above, this column may be null, so a subnet can be stored without a
        // security group.
        builder.Property(p => p.NetworkSecurityGroupId).HasColumnName("AzNetworkSecurityGroupId").IsRequired(false);
        builder.Property(p => p.AzureId).HasColumnType("varchar(500)").IsRequired().HasMaxLength(500);
        builder.Property(p => p.Name).HasColumnType("varchar(255)").IsRequired().HasMaxLength(255);
        builder.Property(p => p.Region).HasColumnType("varchar(50)").IsRequired(false).HasMaxLength(50);
        builder.Property(p => p.ProvisioningState).HasColumnType("varchar(50)").IsRequired(false).HasMaxLength(50);
        builder.Property(p => p.AddressPrefix).HasColumnType("varchar(25)").IsRequired(false).HasMaxLength(25);

        builder.HasOne(p => p.NetworkSecurityGroup);
        builder.HasMany(p => p.SubnetIpConfigurations);

        // Tags and TagsInternal get no columns, so their values are neither saved nor loaded.
        builder.Ignore(p => p.Tags);
        builder.Ignore(p => p.TagsInternal);
    }
}
