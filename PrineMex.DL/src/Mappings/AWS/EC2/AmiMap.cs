/*
 * Maps the Ami entity to the AMIs table in the AWS_EC2 schema for Entity Framework Core. Configure
 * runs once, when this configuration is applied to the model. It sets the key, the column names
 * and which columns are required, and gives each string column a length limit.
 */
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using PrineMex.Domain.AWS.EC2;
using PrineMex.DL.Mappings;
namespace PrineMex.DL.Mappings.AWS.EC2
{
    public class AmiMap : IEntityTypeConfiguration<Ami>
    {
        public AmiMap()
        {}
        public void Configure(EntityTypeBuilder<Ami> builder)
        {
            builder.ToTable("AMIs", "AWS_EC2");
            // Id is the only key and the database generates it on insert, so new entities should
            // leave it unset.
            builder.HasKey(t => t.Id);
            builder.Property(t => t.Id).HasColumnName("Id").IsRequired().ValueGeneratedOnAdd();
            // The column name differs from the property name, so raw SQL must use HA_ID. ImageId
            // is the only required string column.
            builder.Property(t => t.ImageId).HasColumnName("HA_ID").IsRequired().HasMaxLength(50);
            // Optional columns stay nullable in the schema, and HasMaxLength limits each string
            // column's declared length.
            builder.Property(t => t.Architecture).HasColumnName("Architecture").IsRequired(false).HasMaxLength(50);
            // IsRequired(false) on a value-type property only works if its CLR type is nullable,
            // or EF Core fails when it builds the model.
            builder.Property(t => t.CreationDate).HasColumnName("CreationDate").IsRequired(false);
            builder.Property(t => t.Description).HasColumnName("Description").IsRequired(false).HasMaxLength(255);
            builder.Property(t => t.EnaSupport).HasColumnName("EnaSupport").IsRequired(false);
            builder.Property(t => t.ImageLocation).HasColumnName("ImageLocation").IsRequired(false).HasMaxLength(255);
            builder.Property(t => t.ImageOwnerAlias).HasColumnName("ImageOwnerAlias").IsRequired(false).HasMaxLength(50);
            builder.Property(t => t.ImageType).HasColumnName("ImageType").IsRequired(false).HasMaxLength(50);
            builder.Property(t => t.Name).HasColumnName("Name").IsRequired(false).HasMaxLength(255);
            builder.Property(t => t.OwnerId).HasColumnName("OwnerId").IsRequired(false).HasMaxLength(50);
            builder.Property(t => t.Public).HasColumnName("Public").IsRequired(false);
            builder.Property(t => t.State).HasColumnName("State").IsRequired(false).HasMaxLength(50);
            builder.Property(t => t.StateReason).HasColumnName("StateReason").IsRequired(false).HasMaxLength(255);
            builder.Property(t => t.Platform).HasColumnName("Platform").IsRequired(false).HasMaxLength(50);
            builder.Property(t => t.Hypervisor).HasColumnName("Hypervisor").IsRequired(false).HasMaxLength(50);
            builder.Property(t => t.RootDeviceName).HasColumnName("RootDeviceName").IsRequired(false).HasMaxLength(50);
            builder.Property(t => t.RootDeviceType).HasColumnName("RootDeviceType").IsRequired(false).HasMaxLength(50);
            builder.Property(t => t.SriovNetSupport).HasColumnName("SriovNetSupport").IsRequired(false).HasMaxLength(50);
            builder.Property(t => t.VirtualizationType).HasColumnName("VirtualizationType").IsRequired(false).HasMaxLength(255);
            // LastChanged is required and has no value generation, so the caller must set it
            // before saving.
            builder.Property(t => t.LastChanged).HasColumnName("LastChanged").IsRequired();
        }
    }
}
