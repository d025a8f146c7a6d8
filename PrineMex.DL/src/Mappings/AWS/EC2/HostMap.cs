/*
 * Entity Framework Core configuration that maps the EC2 host entity to the tblAwsEC2Hosts table in
 * the system schema, setting column names, string lengths and nullability, and linking each host
 * to its instances one-to-many.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.AWS.EC2;

namespace PrineMex.DL.Mappings.AWS.EC2
{
    public class HostMap : IEntityTypeConfiguration<Domain.AWS.EC2.Host>
    {
        public HostMap()
        {
        }

        public void Configure(EntityTypeBuilder<Domain.AWS.EC2.Host> builder)
        {
            builder.ToTable("tblAwsEC2Hosts", "system");
            builder.HasKey(h => h.Id);
            // The database generates Id when a host is inserted, so new hosts need not set it.
            builder.Property(h => h.Id).HasColumnName("Id").IsRequired().ValueGeneratedOnAdd();
            // HostId is required and holds at most 50 characters.
            builder.Property(h => h.HostId).HasColumnName("HostId").HasColumnType("nvarchar").HasMaxLength(50)
                .IsRequired();
            builder.Property(h => h.AutoPlacement).HasColumnName("AutoPlacement").IsRequired(false);
            builder.Property(h => h.AvailabilityZone).HasColumnName("AvailabilityZone").HasColumnType("nvarchar")
                .HasMaxLength(15).IsRequired(false);
            builder.Property(h => h.AvailableVCpus).HasColumnName("AvailableVCpus").IsRequired(false);
            builder.Property(h => h.Cores).HasColumnName("Cores").IsRequired(false);
            builder.Property(h => h.InstanceType).HasColumnName("InstanceType").HasColumnType("nvarchar")
                .HasMaxLength(25).IsRequired(false);
            builder.Property(h => h.Sockets).HasColumnName("Sockets").IsRequired(false);
            builder.Property(h => h.TotalVCpus).HasColumnName("TotalVCpus").IsRequired(false);
            builder.Property(h => h.ReleaseTime).HasColumnName("ReleaseTime").HasColumnType("datetime2").IsRequired(false);
            builder.Property(h => h.AvailableCapacity).HasColumnName("AvailableCapacity").IsRequired(false);
            builder.Property(h => h.TotalCapacity).HasColumnName("TotalCapacity").IsRequired(false);
            builder.Property(h => h.State).HasColumnName("State").HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
            // Of the two timestamps, only LastChanged is required; ReleaseTime may be null.
            builder.Property(h => h.LastChanged).HasColumnName("LastChanged").HasColumnType("datetime2").IsRequired();
            // No principal key is named, so each instance's HostId references the host's primary
            // key Id, not the HostId string column.
            builder.HasMany(h => h.Instances).WithOne(i => i.Host).HasForeignKey(i => i.HostId);
            // InstanceIds gets no column and is never saved or loaded.
            builder.Ignore(h => h.InstanceIds);
        }
    }
}
