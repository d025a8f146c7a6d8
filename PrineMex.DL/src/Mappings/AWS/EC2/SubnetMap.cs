/*
 * Configures how Entity Framework Core stores AwsSubnet entities in the AWS_EC2_Subnets table of
 * the dbo schema, keyed by a database-generated ID. Each property is mapped to a named column with
 * a length limit where it is a string, and a required or optional flag. Two one-to-many
 * relationships tie a subnet to its instances and its IPv6 CIDR rows through foreign keys on those
 * child entities.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.AWS.EC2;

namespace PrineMex.DL.Mappings.AWS.EC2
{
    public class SubnetMap : IEntityTypeConfiguration<AwsSubnet>
    {
        public SubnetMap()
        {
        }

        public void Configure(EntityTypeBuilder<AwsSubnet> builder)
        {
            builder.ToTable("AWS_EC2_Subnets", "dbo");
            // Id is the surrogate key, and the AWS identifier in SubnetId is only an ordinary
            // column, so this mapping does not make it unique.
            builder.HasKey(c => c.Id);

            builder.Property(c => c.Id)
                .HasColumnName("ID")
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(c => c.AwsContainerId)
                .HasColumnName("AwsContainerID")
                .IsRequired();

            builder.Property(c => c.SubnetId)
                .HasColumnName("SubnetID")
                .HasMaxLength(50)
                .IsRequired();

            // IsRequired(false) makes these columns nullable, so subnets that lack these values
            // can still be saved.
            builder.Property(c => c.AvailabilityZone)
                .HasColumnName("AvailabilityZone")
                .HasMaxLength(50)
                .IsRequired(false);

            builder.Property(c => c.AvailableIpAddressCount)
                .HasColumnName("AvailableIpAddressCount")
                .IsRequired(false);

            builder.Property(c => c.CidrBlock)
                .HasColumnName("CidrBlock")
                .HasMaxLength(50)
                .IsRequired(false);

            builder.Property(c => c.IsDefaultForAz)
                .HasColumnName("IsDefaultForAz")
                .IsRequired(false);

            builder.Property(c => c.IsMapPublicIpOnLaunch)
                .HasColumnName("IsMapPublicIpOnLaunch")
                .IsRequired(false);

            builder.Property(c => c.State)
                .HasColumnName("State")
                .HasMaxLength(50)
                .IsRequired(false);

            builder.Property(c => c.VpcId)
                .HasColumnName("VpcID")
                .HasMaxLength(50)
                .IsRequired();

            builder.Property(c => c.LastChanged)
                .HasColumnName("LastChanged")
                .IsRequired();

            // WithOne() without an argument gives the child no navigation back to the subnet; only
            // its foreign key property holds the link.
            builder.HasMany(t => t.Instances).WithOne().HasForeignKey(f => f.AwsSubnetId);
            builder.HasMany(t => t.SubnetIpv6Cidrs).WithOne().HasForeignKey(f => f.AWSSubnetId);
        }
    }
}
