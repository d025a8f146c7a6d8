/*
 * Maps ScanMetric rows. Each row ties a value to a scan and can also point to a
 * ScanMetricIdentifier through a nullable foreign key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.PerformanceCounters;

namespace PrineMex.DL.Mappings.PerformanceCounters {
	public class PerformanceCountersScanMetricMap : IEntityTypeConfiguration<ScanMetric> {
		public PerformanceCountersScanMetricMap() {
		}

		public void Configure(EntityTypeBuilder<ScanMetric> builder) {
			builder.ToTable(StringTable.Get(-2003423909), StringTable.Get(-2003549132));
			builder.HasKey(x => x.Id);
			builder.Property(x => x.Id).IsRequired().ValueGeneratedOnAdd();
			builder.Property(x => x.PerformanceCountersScanId).IsRequired();
			builder.Property(x => x.Metric).HasColumnType(StringTable.Get(-2003555334)).IsRequired();
			// HasConversion<decimal> makes EF convert Value to decimal when writing it and back to
			// the property type when reading it.
			builder.Property(x => x.Value).HasColumnType(StringTable.Get(-2003423889)).HasConversion<decimal>().IsRequired();
			// The column name comes from a lookup instead of the property name. Because the
			// property is optional, a metric can exist without an identifier.
			builder.Property(x => x.IdentifierId).HasColumnName(StringTable.Get(-2003423717)).IsRequired(false);
			// InternalIdentifierName is not mapped, so EF never saves or loads it.
			builder.Ignore(x => x.InternalIdentifierName);
			// WithMany() has no argument, so ScanMetricIdentifier gets no collection of metrics
			// and the link can only be followed from the metric.
			builder.HasOne(x => x.Identifier).WithMany().HasForeignKey(x => x.IdentifierId);
		}
	}
}
