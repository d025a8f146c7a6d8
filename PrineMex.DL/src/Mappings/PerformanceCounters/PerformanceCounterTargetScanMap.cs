/*
 * Tells Entity Framework Core how PerformanceCounterTargetScan is stored. The table and schema
 * names come from StringTable lookups, Id is a key generated by the database, and each other
 * property gets its nullability, column type and length limit.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.PerformanceCounters;

namespace PrineMex.DL.Mappings.PerformanceCounters {
	public class PerformanceCounterTargetScanMap : IEntityTypeConfiguration<PerformanceCounterTargetScan> {
		public PerformanceCounterTargetScanMap() {
		}

		public void Configure(EntityTypeBuilder<PerformanceCounterTargetScan> builder) {
			// The second lookup key is the same one the other performance-counter maps use for
			// their schema.
			builder.ToTable(StringTable.Get(-2003432324), StringTable.Get(-2003549132));
			builder.HasKey(x => x.Id);
			builder.Property(x => x.Id).IsRequired().ValueGeneratedOnAdd();
			builder.Property(x => x.PerformanceCounterTargetId).IsRequired();
			// ScanServer and ErrorText use the same column-type key but have different limits: 150
			// and 500 characters.
			builder.Property(x => x.ScanServer).HasColumnType(StringTable.Get(-2003549006)).IsRequired().HasMaxLength(150);
			// Lastscanned allows null, so a scan row can be saved before any scan time is known.
			builder.Property(x => x.Lastscanned).HasColumnType(StringTable.Get(-2003549999)).IsRequired(false);
			builder.Property(x => x.ErrorText).HasColumnType(StringTable.Get(-2003549006)).IsRequired(false).HasMaxLength(500);
		}
	}
}
