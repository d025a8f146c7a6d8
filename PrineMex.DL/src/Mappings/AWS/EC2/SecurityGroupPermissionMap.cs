/*
 * Configures how Entity Framework Core stores security group permissions in the
 * AWS.AwsSecurityGroupPermission table. It renames the key columns, leaves ports, protocol and
 * direction nullable, and links child IP range rows to each permission by foreign key.
 */
using PrineMex.Domain.AWS.EC2;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.AWS.EC2
{
	public class SecurityGroupPermissionMap : IEntityTypeConfiguration<SecurityGroupPermission>
	{
		public void Configure(EntityTypeBuilder<SecurityGroupPermission> builder)
		{
			builder.ToTable("AwsSecurityGroupPermission", "AWS");

			// Primary Key
			builder.HasKey(t => t.Id);

			// The database assigns Id on insert, so a new permission is saved with its default key
			// value.
			builder.Property(t => t.Id).HasColumnName("AwsSecurityGroupPermissionId").IsRequired().ValueGeneratedOnAdd();
			builder.Property(t => t.AWSSecurityGroupId)
				.HasColumnName("AwsSecurityGroupId")
				.IsRequired();

			// IsRequired(false) keeps the column nullable, so a rule without a port is stored as
			// NULL rather than zero.
			builder.Property(t => t.FromPort)
				.HasColumnName("FromPort")
				.IsRequired(false);

			builder.Property(t => t.ToPort)
				.HasColumnName("ToPort")
				.IsRequired(false);

			builder.Property(t => t.IpProtocol)
				.HasColumnName("IpProtocol")
				.HasColumnType("nvarchar(50)")
				.HasMaxLength(50)
				.IsRequired(false);

			builder.Property(t => t.IsInbound)
				.HasColumnName("IsInbound")
				.IsRequired(false);

			builder.Property(t => t.LastChanged)
				.HasColumnName("LastChanged")
				.HasColumnType("datetime2")
				.IsRequired();
			// WithOne() sets no back-navigation, so the link lives only in each range's
			// AwsSecurityGroupPermissionId column.
			builder.HasMany(x => x.SecurityGroupPermissionIpRanges)
				.WithOne()
				.HasForeignKey(x => x.AwsSecurityGroupPermissionId);
		}
	}
}
