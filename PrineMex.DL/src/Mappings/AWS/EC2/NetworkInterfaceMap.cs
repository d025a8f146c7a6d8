/*
 * Tells Entity Framework Core how to store AwsNetworkInterface entities: the
 * dbo.AwsNetworkInterface table, its column names, types, lengths and nullability, and a
 * one-to-many link to IP address rows. EF Core calls Configure while it builds its model, so these
 * settings shape the SQL it generates rather than running per request.
 */
using System.Diagnostics.CodeAnalysis;
using PrineMex.Domain.AWS.EC2;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
namespace PrineMex.DL.Mappings.AWS.EC2;

[ExcludeFromCodeCoverage]
public class NetworkInterfaceMap : IEntityTypeConfiguration<AwsNetworkInterface>{

	public NetworkInterfaceMap()
	{
		
	}

	public void Configure(EntityTypeBuilder<AwsNetworkInterface> builder){
		// Table & Column Mappings
		builder.ToTable("AwsNetworkInterface", "dbo");
		builder.HasKey(t => t.Id);
		// The database supplies Id on insert, so new entities should leave it at its default value
		// for EF Core to treat them as new.
		builder.Property(t => t.Id).HasColumnName("ID").IsRequired().ValueGeneratedOnAdd();
		// A required link to the owning instance row, though no navigation or constraint for it is
		// configured here.
		builder.Property(t => t.AwsInstanceId).HasColumnName("awsInstanceId").IsRequired();
		builder.Property(t => t.NetworkInterfaceId).HasColumnName("networkInterfaceID").HasColumnType("nvarchar").HasMaxLength(50).IsRequired();
		// From here on, optional strings map to nullable columns, each capped at the given length.
		builder.Property(t => t.MacAddress).HasColumnName("macAddress").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
		builder.Property(t => t.PrivateDnsName).HasColumnName("privateDNSName").HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
		builder.Property(t => t.PrivateIpAddress).HasColumnName("privateIPAddress").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
		builder.Property(t => t.OwnerId).HasColumnName("ownerID").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
		builder.Property(t => t.SubnetId).HasColumnName("subnetID").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
		// A nullable flag, so null is kept as a third state apart from true and false.
		builder.Property(t => t.IsSourceDestChecked).HasColumnName("isSourceDestChecked").IsRequired(false);
		builder.Property(t => t.Status).HasColumnName("status").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
		// Stored as SQL datetime rather than datetime2, so its precision and range are narrower
		// than a .NET DateTime.
		builder.Property(t => t.AttachTime).HasColumnName("attachTime").HasColumnType("datetime").IsRequired(false);
		builder.Property(t => t.IsDeleteOnTermination).HasColumnName("isDeleteOnTermination").IsRequired(false);
		builder.Property(t => t.Description).HasColumnName("description").HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
		builder.Property(t => t.InterfaceType).HasColumnName("interfaceType").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
		builder.Property(t => t.RequesterId).HasColumnName("requesterID").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
		builder.Property(t => t.IsRequesterManaged).HasColumnName("isRequesterManaged").IsRequired(false);
		builder.Property(t => t.AvailabilityZone).HasColumnName("availabilityZone").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
		// Unlike AttachTime this timestamp is required. After it, each IpAddresses row points back
		// through its AwsNetworkInterfaceId, with no navigation on the address side.
		builder.Property(t => t.LastChanged).HasColumnName(@"lastChanged").HasColumnType("datetime").IsRequired();
		// Relationships
		builder.HasMany(t => t.IpAddresses)
			.WithOne()
			.HasForeignKey(t => t.AwsNetworkInterfaceId);
	}
}
