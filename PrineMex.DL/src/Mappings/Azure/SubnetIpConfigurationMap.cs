/*
 * Maps SubnetIpConfiguration entities to the az_cloud_subnet_ip_configuration table in the
 * SSE_ASSETS schema for Entity Framework Core. Configure sets the key, column types, length limits
 * and nullability for each mapped property, and leaves three properties out of the table.
 */
using PrineMex.Domain;
using PrineMex.Domain.AzureScanning;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Azure;

public class SubnetIpConfigurationMap : IEntityTypeConfiguration<SubnetIpConfiguration>
{
	public SubnetIpConfigurationMap()
    {
    }

	public void Configure(EntityTypeBuilder<SubnetIpConfiguration> builder)
    {
		builder.ToTable("az_cloud_subnet_ip_configuration", "SSE_ASSETS");

		builder.HasKey(x => x.Id);

		// Id is the primary key and the database generates it on insert, so new entities are added
		// without setting it.
		builder.Property(x => x.Id).IsRequired().ValueGeneratedOnAdd();

		builder.Property(x => x.AzureId).HasColumnType("varchar").IsRequired().HasMaxLength(500);

		// Only SubnetId gets an explicit column name, while the other properties keep the default
		// naming convention.
		builder.Property(x => x.SubnetId).HasColumnName("snet_id").IsRequired();

		builder.Property(x => x.Name).HasColumnType("varchar").IsRequired().HasMaxLength(255);

		builder.Property(x => x.ProvisioningState).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);

		// A limit of 45 characters fits the longest text form of an IPv6 address, including one
		// with an embedded IPv4 tail.
		builder.Property(x => x.PrivateIpAddress).HasColumnType("varchar").IsRequired(false).HasMaxLength(45);

		builder.Property(x => x.PrivateIpAddressVersion).HasColumnType("varchar").IsRequired(false).HasMaxLength(5);

		builder.Property(x => x.PrivateIpAllocationMethod).HasColumnType("varchar").IsRequired(false).HasMaxLength(10);

		builder.Property(x => x.IsPrimary).IsRequired();

		builder.Property(x => x.PublicIpAddress).HasColumnType("varchar").IsRequired(false).HasMaxLength(45);

		builder.Property(x => x.PublicIpAddressVersion).HasColumnType("varchar").IsRequired(false).HasMaxLength(5);

		builder.Property(x => x.PublicIpAllocationMethod).HasColumnType("varchar").IsRequired(false).HasMaxLength(10);

		builder.Property(x => x.Fqdn).HasColumnType("varchar").IsRequired(false).HasMaxLength(100);

		builder.Property(x => x.ReverseFqdn).HasColumnType("varchar").IsRequired(false).HasMaxLength(100);

		builder.Property(x => x.LeafDomainLabel).HasColumnType("varchar").IsRequired(false).HasMaxLength(100);

		builder.Property(x => x.IdleTimeoutInMinutes).IsRequired();

		builder.Property(x => x.HasAssignedLoadBalancer).IsRequired();

		// Tags, TagsInternal and Region get no columns, so EF Core neither saves nor loads them.
		builder.Ignore(x => x.Tags);
		builder.Ignore(x => x.TagsInternal);
		builder.Ignore(x => x.Region);
	}
}
