/*
 * Maps ScanMetricIdentifier to its own table in the shared schema, with a key generated by the
 * database and a required, length-limited Name.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.PerformanceCounters;

namespace PrineMex.DL.Mappings.PerformanceCounters {
	public class PerformanceCountersScanMetricIdentifierMap : IEntityTypeConfiguration<ScanMetricIdentifier> {
		public PerformanceCountersScanMetricIdentifierMap() {
		}

		public void Configure(EntityTypeBuilder<ScanMetricIdentifier> builder) {
			builder.ToTable(StringTable.Get(-2003424021), StringTable.Get(-2003549132));
			builder.HasKey(x => x.Id);
			builder.Property(x => x.Id).IsRequired().ValueGeneratedOnAdd();
			// Name uses the same column-type key as the text columns of the scan-target map and is
			// capped at 250 characters.
			builder.Property(x => x.Name).HasColumnType(StringTable.Get(-2003549006)).IsRequired().HasMaxLength(250);
		}
	}
}
