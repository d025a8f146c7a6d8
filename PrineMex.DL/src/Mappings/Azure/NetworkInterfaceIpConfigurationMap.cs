/*
 * Maps the Azure network interface IP configuration entity to a table in the "AzureScanning"
 * schema for Entity Framework Core. Configure runs when EF Core builds the model, and it sets the
 * key, which columns are nullable, the varchar widths and one renamed column.
 */
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using PrineMex.Domain.AzureScanning;

namespace PrineMex.DL.Mappings.Azure
{
	public class NetworkInterfaceIpConfigurationMap : IEntityTypeConfiguration<PrineMex.Domain.AzureScanning.NetworkInterfaceIpConfiguration>
	{
		public NetworkInterfaceIpConfigurationMap()
		{
		}

		public void Configure(EntityTypeBuilder<PrineMex.Domain.AzureScanning.NetworkInterfaceIpConfiguration> builder)
		{
			// Table & Column Mappings
			builder.ToTable(nameof(PrineMex.Domain.AzureScanning.NetworkInterfaceIpConfiguration), "AzureScanning");
			// Id is the primary key, and ValueGeneratedOnAdd has a value generated when the entity
			// is added, so new rows leave Id at its default.
			builder.HasKey(x => x.Id);
			builder.Property(x => x.Id)
				.IsRequired()
				.ValueGeneratedOnAdd();
			builder.Property(x => x.AzureId)
				.IsRequired()
				.HasColumnType("varchar(500)")
				.HasMaxLength(500);
			// The property keeps its code name, but its column is NetworkInterfaceAzureId, and raw
			// SQL against this table must use that column name.
			builder.Property(x => x.NetworkInterfaceId)
				.HasColumnName("NetworkInterfaceAzureId")
				.IsRequired();
			builder.Property(x => x.Name)
				.IsRequired()
				.HasColumnType("varchar(255)")
				.HasMaxLength(255);
			// IsRequired(false) makes these columns nullable, and HasMaxLength matches each
			// varchar width so the model and the column type agree.
			builder.Property(x => x.ProvisioningState)
				.IsRequired(false)
				.HasColumnType("varchar(50)")
				.HasMaxLength(50);
			// varchar(45) fits dotted IPv4 text (at most 15 characters) and IPv6 text (39, or 45 with
			// an embedded IPv4 address).
			builder.Property(x => x.PrivateIpAddress)
				.IsRequired(false)
				.HasColumnType("varchar(45)")
				.HasMaxLength(45);
			// varchar(5) and varchar(10) are narrow, so longer version or allocation method text
			// does not fit the column.
			builder.Property(x => x.PrivateIpAddressVersion)
				.IsRequired(false)
				.HasColumnType("varchar(5)")
				.HasMaxLength(5);
			builder.Property(x => x.PrivateIpAllocationMethod)
				.IsRequired(false)
				.HasColumnType("varchar(10)")
				.HasMaxLength(10);
			builder.Property(x => x.IsPrimary)
				.IsRequired();
			builder.Property(x => x.PublicIpAddress)
				.IsRequired(false)
				.HasColumnType("varchar(45)")
				.HasMaxLength(45);
			builder.Property(x => x.PublicIpAddressVersion)
				.IsRequired(false)
				.HasColumnType("varchar(5)")
				.HasMaxLength(5);
			builder.Property(x => x.PublicIpAllocationMethod)
				.IsRequired(false)
				.HasColumnType("varchar(10)")
				.HasMaxLength(10);
			builder.Property(x => x.Fqdn)
				.IsRequired(false)
				.HasColumnType("varchar(100)")
				.HasMaxLength(100);
			builder.Property(x => x.ReverseFqdn)
				.IsRequired(false)
				.HasColumnType("varchar(100)")
				.HasMaxLength(100);
			builder.Property(x => x.LeafDomainLabel)
				.IsRequired(false)
				.HasColumnType("varchar(100)")
				.HasMaxLength(100);
			builder.Property(x => x.IdleTimeoutInMinutes)
				.IsRequired();
			builder.Property(x => x.HasAssignedLoadBalancer)
				.IsRequired();

			// Ignored Code Base Only Properties
			builder.Ignore(x => x.Tags);
			// Region and TagsInternal, like Tags, get no column, so their values are not saved and
			// come back unset when the entity is loaded.
			builder.Ignore(x => x.Region);
			builder.Ignore(x => x.TagsInternal);
		}
	}
}
