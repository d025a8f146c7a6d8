/*
 * Configures how EF Core stores performance counter targets in Service.PerformanceCounterTarget:
 * column sizes and names, which values may be null, and links to assets, an asset group, a report
 * and scans.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain;
using PrineMex.Domain.PerformanceCounters;

namespace PrineMex.DL.Mappings.PerformanceCounters
{
    public class PerformanceCounterTargetMap : IEntityTypeConfiguration<PerformanceCounterTarget>
    {
        public PerformanceCounterTargetMap()
        {
        }

        public void Configure(EntityTypeBuilder<PerformanceCounterTarget> builder)
        {
            // Table & Column Mappings
            builder.ToTable("PerformanceCounterTarget", "Service");

            // Primary Key
            builder.HasKey(t => t.Id);

            // Properties
            builder.Property(t => t.Id)
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(t => t.Name)
                .IsRequired()
                .HasMaxLength(200)
                .HasColumnType("nvarchar");

            // The property and column names differ, so this mapping must stay in step with the
            // IntervalMinutes column.
            builder.Property(t => t.IntervalInMinutes)
                .IsRequired()
                .HasColumnName("IntervalMinutes");

            builder.Property(t => t.TargetGroupType)
                .IsRequired();

            builder.Property(t => t.ReportQuery)
                .IsRequired(false)
                .HasMaxLength(200)
                .HasColumnType("nvarchar");

            builder.Property(t => t.AssetGroupId)
                .IsRequired(false);

            builder.Property(t => t.Enabled)
                .IsRequired();

            builder.Property(t => t.Metrics)
                .IsRequired(false)
                .HasColumnType("bigint");

            // Relationships
            builder.HasMany(t => t.PerformanceCounterTargetAssets);
            builder.HasOne(t => t.AssetGroup);
            // ReportQuery, a nullable string, serves as the foreign key to the report's primary
            // key, so a null value means no report; WithMany() gives reports no collection of
            // targets.
            builder.HasOne(t => t.Report)
                .WithMany()
                .HasForeignKey(t => t.ReportQuery);
            // LastUpdate below is left out of the model, so it is neither saved to nor loaded from
            // this table.
            builder.HasMany(t => t.PerformanceCounterTargetScans);

            // Ignored properties
            builder.Ignore(t => t.LastUpdate);
        }
    }
}
