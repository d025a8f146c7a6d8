/*
 * Configures how Entity Framework Core stores subnet IPv6 CIDR entries in the
 * AWS.AwsSubnetIpv6Cidr table. It uses a database-generated key, a required subnet id, and
 * optional block and state text of up to 50 characters.
 */
using PrineMex.Domain.AWS.EC2;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.AWS.EC2
{
	public class SubnetIpv6CidrMap : IEntityTypeConfiguration<SubnetIpv6Cidr>
	{
		public void Configure(EntityTypeBuilder<SubnetIpv6Cidr> builder)
		{
			builder.ToTable("AwsSubnetIpv6Cidr", "AWS");

			// Primary Key
			builder.HasKey(t => t.Id);

			builder.Property(t => t.Id).HasColumnName("AwsSubnetIpv6CidrId").IsRequired().ValueGeneratedOnAdd();
			// This column ties each CIDR row to its subnet, but no relationship or navigation is
			// configured here.
			builder.Property(t => t.AWSSubnetId)
				.HasColumnName("AwsSubnetId")
				.IsRequired();

			builder.Property(t => t.Ipv6CidrBlock)
				.HasColumnName("Ipv6CidrBlock")
				.HasColumnType("nvarchar(50)")
				.HasMaxLength(50)
				.IsRequired(false);

			builder.Property(t => t.State)
				.HasColumnName("State")
				.HasColumnType("nvarchar(50)")
				.HasMaxLength(50)
				.IsRequired(false);

			// datetime2 matches the full range and precision of a .NET DateTime.
			builder.Property(t => t.LastChanged)
				.HasColumnName("LastChanged")
				.HasColumnType("datetime2")
				.IsRequired();
		}
	}
}
