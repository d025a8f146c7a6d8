/*
 * Maps the HyperVLog entity to its table for Entity Framework Core: it sets the table and schema,
 * the database-generated key, which columns are required, one shared column type for both
 * timestamps, and five many-to-one links, each bound to its own foreign-key property.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain;
using PrineMex.Domain.HyperV;
using PrineMex.Domain.Enums;

namespace PrineMex.DL.Mappings.HyperV
{
    public class HyperVLogMap : IEntityTypeConfiguration<HyperVLog>
    {
        public HyperVLogMap()
        {
        }

        public void Configure(EntityTypeBuilder<HyperVLog> builder)
        {
            builder.ToTable(p.apl(-2003441609), p.apl(-2003549132));
            builder.HasKey((HyperVLog x) => x.Id);
            // ValueGeneratedOnAdd lets the database assign Id on insert.
            builder.Property((HyperVLog x) => x.Id).HasColumnName(p.apl(-2003440796)).IsRequired(true)
                .ValueGeneratedOnAdd();
            builder.Property((HyperVLog x) => x.Action).IsRequired(false);
            // EventTimeCreated and LastChanged use the same column type value.
            builder.Property((HyperVLog x) => x.EventTimeCreated).HasColumnType(p.apl(-2003549999))
                .IsRequired(true);
            builder.Property((HyperVLog x) => x.EventId).IsRequired(true);
            builder.Property((HyperVLog x) => x.EventLevelId).IsRequired(true);
            builder.Property((HyperVLog x) => x.LastChanged).HasColumnType(p.apl(-2003549999))
                .IsRequired(true);
            // WithMany() with no argument leaves the related entity without a collection back to
            // these logs.
            builder.HasOne((HyperVLog x) => x.NtlogMessage).WithMany()
                .HasForeignKey((HyperVLog x) => x.EventMessageId);
            // Each host navigation names its own foreign key, keeping scanned, source and
            // destination as separate relationships.
            builder.HasOne((HyperVLog x) => x.HyperVHostScanned).WithMany()
                .HasForeignKey((HyperVLog x) => x.HyperVHostScannedId);
            builder.HasOne((HyperVLog x) => x.HyperVHostSource).WithMany()
                .HasForeignKey((HyperVLog x) => x.HyperVHostSourceId);
            builder.HasOne((HyperVLog x) => x.HyperVHostDestination).WithMany()
                .HasForeignKey((HyperVLog x) => x.HyperVHostDestinationId);
            builder.HasOne((HyperVLog x) => x.HyperVGuest).WithMany()
                .HasForeignKey((HyperVLog x) => x.HyperVGuestId);
        }
    }
}
