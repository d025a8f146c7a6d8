/*
 * Maps the Instance entity onto the dbo.AWS_EC2_Instance table for Entity Framework Core, fixing
 * each stored property's column name, SQL type, length cap and nullability. It also declares the
 * relationships to child collections, security groups and the referenced Ami and Asset entities,
 * and keeps three properties out of the table. EF Core calls Configure while it builds the model,
 * so changes here change the schema the code expects and must match the real table.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.AWS.EC2;

namespace PrineMex.DL.Mappings.AWS.EC2
{
	public class InstanceMap : IEntityTypeConfiguration<Instance>
	{
		/// <summary>
		/// A public parameterless constructor lets EF Core's assembly-scanning registration create
		/// this configuration without arguments.
		/// </summary>
		public InstanceMap()
		{
		}

		public void Configure(EntityTypeBuilder<Instance> builder)
		{
			builder.ToTable("AWS_EC2_Instance", "dbo");
			builder.HasKey(x => x.Id);

			// IsDalteLorExclusive has no column, so its value is never stored or loaded and resets
			// on every read.
			builder.Ignore(x => x.IsDalteLorExclusive);
			// ValueGeneratedOnAdd lets the database produce the key on insert, so EF sends no
			// value for it and reads back the generated one.
			builder.Property(x => x.Id).HasColumnName("AWS_EC2_Instance_ID").IsRequired().ValueGeneratedOnAdd();
			// Required ids map to non-nullable columns, while optional ones such as AwsSubnetId,
			// AmiId and HostId may stay null.
			builder.Property(x => x.AwsContainerId).HasColumnName("AWS_Container_ID").IsRequired();
			builder.Property(x => x.AwsSubnetId).HasColumnName("AWS_Subnet_ID").IsRequired(false);
			builder.Property(x => x.AmiId).HasColumnName("AMI_ID").IsRequired(false);
			builder.Property(x => x.HostId).HasColumnName("HostId").IsRequired(false);
			builder.Property(x => x.AssetId).HasColumnName("Asset_ID").IsRequired();
			// String limits are 50 or 255 characters, with StateReason at 500, and they should
			// agree with the table's column widths.
			builder.Property(x => x.Architecture).HasColumnName("Architecture").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
			builder.Property(x => x.Environment).HasColumnName("Environment").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
			builder.Property(x => x.Hypervisor).HasColumnName("Hypervisor").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
			// InstanceId, ImageId, Platform, Region and RegionCode are the required strings, so a
			// null in any of them fails when the row is saved.
			builder.Property(x => x.InstanceId).HasColumnName("InstanceId").HasColumnType("nvarchar").HasMaxLength(50).IsRequired();
			builder.Property(x => x.InstanceProfileArn).HasColumnName("InstanceProfileArn").HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
			builder.Property(x => x.InstanceProfileId).HasColumnName("InstanceProfileId").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
			builder.Property(x => x.ImageId).HasColumnName("ImageId").HasColumnType("nvarchar").HasMaxLength(50).IsRequired();
			builder.Property(x => x.Kernel).HasColumnName("Kernel").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
			builder.Property(x => x.KeyPairName).HasColumnName("KeyPairName").HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
			builder.Property(x => x.PublicDnsName).HasColumnName("PublicDnsName").HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
			builder.Property(x => x.PublicIpAddress).HasColumnName("PublicIpAddress").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
			builder.Property(x => x.RootDeviceName).HasColumnName("RootDeviceName").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
			builder.Property(x => x.RootDeviceType).HasColumnName("RootDeviceType").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
			builder.Property(x => x.Platform).HasColumnName("Platform").HasColumnType("nvarchar").HasMaxLength(50).IsRequired();
			builder.Property(x => x.VirtualizationType).HasColumnName("VirtualizationType").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
			builder.Property(x => x.State).HasColumnName("State").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
			builder.Property(x => x.Name).HasColumnName("Name").HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
			builder.Property(x => x.CpuCredits).HasColumnName("CpuCredits").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
			builder.Property(x => x.Region).HasColumnName("Region").HasColumnType("nvarchar").HasMaxLength(50).IsRequired();
			builder.Property(x => x.RegionCode).HasColumnName("RegionCode").HasColumnType("nvarchar").HasMaxLength(50).IsRequired();
			builder.Property(x => x.AvailabilityZone).HasColumnName("AvailabilityZone").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
			builder.Property(x => x.GroupName).HasColumnName("GroupName").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
			builder.Property(x => x.LifeCycle).HasColumnName("LifeCycle").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
			// Without a column type EF picks the store type from the CLR type, and
			// IsRequired(false) on a value type only works if that type is nullable, as for
			// CoreCount, ThreadsPerCore, SourceDestCheck and EnaSupport.
			builder.Property(x => x.CoreCount).HasColumnName("CoreCount").IsRequired(false);
			builder.Property(x => x.ThreadsPerCore).HasColumnName("ThreadsPerCore").IsRequired(false);
			builder.Property(x => x.InstanceType).HasColumnName("InstanceType").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
			builder.Property(x => x.PrivateDnsName).HasColumnName("PrivateDnsName").HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
			builder.Property(x => x.PrivateIpAddress).HasColumnName("PrivateIpAddress").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
			builder.Property(x => x.RamdiskId).HasColumnName("RamdiskId").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
			builder.Property(x => x.SourceDestCheck).HasColumnName("SourceDestCheck").IsRequired(false);
			builder.Property(x => x.SriovNetSupport).HasColumnName("SriovNetSupport").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
			builder.Property(x => x.StateTransitionReason).HasColumnName("StateTransitionReason").HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
			builder.Property(x => x.StateReason).HasColumnName("StateReason").HasColumnType("nvarchar").HasMaxLength(500).IsRequired(false);
			builder.Property(x => x.EnaSupport).HasColumnName("EnaSupport").IsRequired(false);
			// SQL Server datetime holds less precision than DateTime, so LaunchTime and the
			// required LastChanged come back rounded to about three milliseconds.
			builder.Property(x => x.LaunchTime).HasColumnName("LaunchTime").HasColumnType("datetime").IsRequired(false);
			builder.Property(x => x.LastChanged).HasColumnName("LastChanged").HasColumnType("datetime").IsRequired();

			// WithOne() has no back-navigation, so each child row links to its instance only
			// through its AwsInstanceId column; Volumes, ElasticGpus, ProductCodes and Tags below
			// follow the same pattern.
			builder
				.HasMany(x => x.NetworkInterfaces)
				.WithOne()
				.HasForeignKey(fk => fk.AwsInstanceId);

			builder
				.HasMany(x => x.Volumes)
				.WithOne()
				.HasForeignKey(fk => fk.AwsInstanceId);

			// Security groups are many-to-many, stored in a join entity named
			// AWS_EC2_Instance_AWS_EC2_SecurityGroup whose key columns EF names by convention.
			builder
				.HasMany(x => x.SecurityGroups)
				.WithMany(x => x.Instances)
				.UsingEntity("AWS_EC2_Instance_AWS_EC2_SecurityGroup");

			builder
				.HasMany(x => x.ElasticGpus)
				.WithOne()
				.HasForeignKey(fk => fk.AwsInstanceId);

			builder
				.HasMany(x => x.ProductCodes)
				.WithOne()
				.HasForeignKey(fk => fk.AwsInstanceId);

			// With no inverse side given, EF works out the foreign key for Ami, and for Asset
			// below, by its naming conventions.
			builder
				.HasOne(x => x.Ami);

			builder
				.HasOne(x => x.Asset);

			builder
				.HasMany(x => x.Tags)
				.WithOne()
				.HasForeignKey(fk => fk.AwsInstanceId);

			// VpcId and SubnetId have no columns either, so any values set on them are lost once
			// the entity is loaded again.
			builder.Ignore(x => x.VpcId);
			builder.Ignore(x => x.SubnetId);
		}
	}
}
