/*
 * Tells Entity Framework Core to store SystemLastCloudSyncDates in dbo.System_LastCloudSyncDates,
 * keyed by Id.
 */
namespace PrineMex.DL.Mappings
{
    using PrineMex.Domain;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    public class SystemLastCloudSyncDatesMap : IEntityTypeConfiguration<SystemLastCloudSyncDates>
    {
        public void Configure(EntityTypeBuilder<SystemLastCloudSyncDates> builder)
        {
            builder.ToTable("System_LastCloudSyncDates", "dbo");
            // A one-member anonymous type gives a single-column key; adding members would make the
            // key composite.
            builder.HasKey(p => new { p.Id });
            builder.Property(p => p.Id).IsRequired();
            builder.Property(p => p.LastScanSyncDate).IsRequired(false);
        }
    }
}
