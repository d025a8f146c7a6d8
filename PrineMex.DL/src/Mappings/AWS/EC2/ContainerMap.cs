/*
 * Maps the Container entity onto the dbo.AwsAsset table for Entity Framework Core, storing most
 * properties in Aws-prefixed columns. Id, AssetId, Type and LastChanged are required, while the
 * other mapped scalars may be NULL. Subnets, instances and security groups each link to a
 * container through their own AwsContainerId foreign key. Name and IsDalteLorExclusive are kept
 * out of the table.
 */
using PrineMex.Domain;
using PrineMex.Domain.AWS.EC2;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.AWS.EC2
{
    public class ContainerMap : IEntityTypeConfiguration<Container>
    {
        public ContainerMap()
        {
        }

        public void Configure(EntityTypeBuilder<Container> builder)
        {
            builder.ToTable("AwsAsset", "dbo");
            builder.HasKey((Container p) => p.Id);
            // IsDalteLorExclusive is ignored, so it is never written to or read from the table.
            builder.Ignore((Container p) => p.IsDalteLorExclusive);
            // The key lives in the AwsAssetId column, and the database generates its value on
            // insert.
            builder.Property((Container p) => p.Id).HasColumnName("AwsAssetId").IsRequired(true)
                .ValueGeneratedOnAdd();
            builder.Property((Container p) => p.AssetId).HasColumnName("TopAssetId").IsRequired(true);
            builder.Property((Container p) => p.Type).HasColumnName("AwsType").HasColumnType("nvarchar(max)")
                .HasMaxLength(50)
                .IsRequired(true);
            builder.Property((Container p) => p.IsDefault).HasColumnName("AwsIsDefault").IsRequired(false);
            builder.Property((Container p) => p.State).HasColumnName("AwsState")
                .HasColumnType("nvarchar(max)")
                .HasMaxLength(50)
                .IsRequired(false);
            builder.Property((Container p) => p.VpcId).HasColumnName("AwsVpcId")
                .HasColumnType("nvarchar(max)")
                .HasMaxLength(50)
                .IsRequired(false);
            builder.Property((Container p) => p.Region).HasColumnName("AwsRegion")
                .HasColumnType("nvarchar(max)")
                .HasMaxLength(50)
                .IsRequired(false);
            builder.Property((Container p) => p.RegionCode).HasColumnName("AwsRegionCode")
                .HasColumnType("nvarchar(max)")
                .HasMaxLength(50)
                .IsRequired(false);
            builder.Property((Container p) => p.InstanceTenancy).HasColumnName("AwsInstanceTenancy")
                .HasColumnType("nvarchar(max)")
                .HasMaxLength(50)
                .IsRequired(false);
            builder.Property((Container p) => p.LastChanged).HasColumnName("AwsLastChanged")
                .HasColumnType("datetime")
                .IsRequired(true);
            // WithOne() takes no lambda, so subnets have no navigation back to their container,
            // and the link exists only through AwsSubnet.AwsContainerId. Instances and security
            // groups below follow the same pattern.
            builder.HasMany((Container p) => p.Subnets).WithOne()
                .HasForeignKey((AwsSubnet p) => p.AwsContainerId);
            builder.HasMany((Container p) => p.Instances).WithOne()
                .HasForeignKey((Instance p) => p.AwsContainerId);
            builder.HasMany((Container p) => p.SecurityGroups).WithOne()
                .HasForeignKey((SecurityGroup p) => p.AwsContainerId);
            // Asset is set up as a single reference with no key given here, so EF Core conventions
            // pick the foreign key, matching a property named after the navigation such as
            // AssetId.
            builder.HasOne((Container c) => c.Asset);
            // Name is ignored, so it is never saved, and loaded containers do not get it from the
            // table.
            builder.Ignore((Container p) => p.Name);
        }
    }
}
