/*
 * Maps WindowsClusterLog entities to the WindowsClusterLog table for Entity Framework Core, which
 * calls Configure with the entity's builder while building its model. It sets the key, which
 * columns are required, datetime column types and six foreign-key relationships to clusters,
 * messages, nodes and guests.
 */
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.WindowsCluster;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.WindowsCluster
{
    public class WindowsClusterLogMap : IEntityTypeConfiguration<WindowsClusterLog>
    {
        public WindowsClusterLogMap()
        {
        }
        public void Configure(EntityTypeBuilder<WindowsClusterLog> builder)
        {
            builder.ToTable("WindowsClusterLog");

            builder.HasKey(i => i.Id);
            // The database generates Id on insert, so new logs should leave it unset.
            builder.Property(i => i.Id).HasColumnName("Id").IsRequired().ValueGeneratedOnAdd();
            // Action is the only nullable scalar here, so a log may carry no action.
            builder.Property<LogAction?>(i => i.Action).IsRequired(false);
            builder.Property(i => i.EventTimeCreated).HasColumnType("datetime").IsRequired();
            builder.Property(i => i.EventId).IsRequired();
            builder.Property(i => i.EventLevelId).IsRequired();
            builder.Property(i => i.LastChanged).HasColumnType("datetime").IsRequired();

            // WithMany() without an argument gives the cluster no navigable collection of its
            // logs.
            builder.HasOne(i => i.WindowsCluster)
                .WithMany()
                .HasForeignKey(i => i.WindowsClusterId);

            builder.HasOne(i => i.NtlogMessage)
                .WithMany()
                .HasForeignKey(i => i.EventMessageId);

            // The three node relationships share a target type, so each needs its own foreign key
            // and inverse collection; otherwise EF could not tell scanned, source and destination
            // apart.
            builder.HasOne(i => i.WindowsClusterNode)
                .WithMany(i => i.WindowsClusterNodeScannedClusterLogs)
                .HasForeignKey(i => i.WindowsClusterNodeScannedId);

            builder.HasOne(i => i.WindowsClusterNodeSource)
                .WithMany(i => i.WindowsClusterNodeSourceClusterLogs)
                .HasForeignKey(i => i.WindowsClusterNodeSourceId);

            builder.HasOne(i => i.WindowsClusterNodeDestination)
                .WithMany(i => i.WindowsClusterNodeDestinationClusterLogs)
                .HasForeignKey(i => i.WindowsClusterNodeDestinationId);

            builder.HasOne(i => i.HyperVGuest)
                .WithMany()
                .HasForeignKey(i => i.HyperVGuestId);
        }
    }
}
