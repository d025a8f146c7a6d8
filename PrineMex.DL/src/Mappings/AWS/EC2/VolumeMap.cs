/*
 * Maps the Volume entity onto the ec2_volume table in the device schema with EF Core's fluent API.
 * Each property gets a column name, a nullability rule and, for strings and dates, a store type.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.SqlServer;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.AWS.EC2;
using Ralvorix.EF.Toolkit.EFCore;

namespace PrineMex.DL.Mappings.AWS.EC2 {
    /// <summary>
    /// EF Core calls Configure once while it builds the model, provided this configuration is
    /// registered with the context.
    /// </summary>
    public class VolumeMap : IEntityTypeConfiguration<Volume> {
        public VolumeMap() { }
        public void Configure(EntityTypeBuilder<Volume> builder) {
            builder.ToTable("ec2_volume", "device");
            builder.HasKey(q => q.Id);
            // The database supplies the key on insert, so new volumes should leave Id unset.
            builder.Property(q => q.Id).HasColumnName("volumeid").IsRequired().ValueGeneratedOnAdd();
            builder.Property(q => q.AwsInstanceId).HasColumnName("instanceid").IsRequired();
            // The store type "date" keeps no time of day, so a value of 14:30 on some day reads
            // back as midnight of that day.
            builder.Property(q => q.CreationDate).HasColumnName("created").HasColumnType("date").IsRequired(false);
            builder.Property(q => q.IsEncrypted).HasColumnName("encrypted").IsRequired(false);
            builder.Property(q => q.Size).HasColumnName("size").IsRequired(false);
            // Strings are stored as non-Unicode varchar, capped at 50 characters unless a column
            // says otherwise.
            builder.Property(q => q.State).HasColumnName("state").HasColumnType("varchar").HasMaxLength(50).IsRequired(false);
            // The VolumeId property lands in column tag1, while the volumeid column holds the
            // generated Id.
            builder.Property(q => q.VolumeId).HasColumnName("tag1").HasColumnType("varchar").HasMaxLength(50).IsRequired(true);
            builder.Property(q => q.VolumeType).HasColumnName("tag2").HasColumnType("varchar").HasMaxLength(50).IsRequired(false);
            builder.Property(q => q.SnapShotId).HasColumnName("tag3").HasColumnType("varchar").HasMaxLength(50).IsRequired(false);
            builder.Property(q => q.IsDeleteOnTermation).HasColumnName("deleteontermination").IsRequired(false);
            builder.Property(q => q.Iops).HasColumnName("provisionediops").IsRequired(false);
            builder.Property(q => q.AttachTime).HasColumnName("attachtime").HasColumnType("date").IsRequired(false);
            builder.Property(q => q.AttachmentState).HasColumnName("attachmentlabel").HasColumnType("varchar").HasMaxLength(50).IsRequired(false);
            builder.Property(q => q.AvailabilityZone).HasColumnName("zone").HasColumnType("varchar").HasMaxLength(50).IsRequired(false);
            // This column allows 150 characters rather than the usual 50.
            builder.Property(q => q.KmsKeyId).HasColumnName("kmskeyid").HasColumnType("varchar").HasMaxLength(150).IsRequired(false);
            builder.Property(q => q.Device).HasColumnName("devicename").HasColumnType("varchar").HasMaxLength(50).IsRequired(false);
            builder.Property(q => q.LastChanged).HasColumnName("lastchanged").HasColumnType("date").IsRequired(true);
            // InstanceId has no column and is never persisted, while AwsInstanceId is the value
            // stored in instanceid.
            builder.Ignore(q => q.InstanceId);
        }
    }
}
