/*
 * Maps the AzureScanningTarget entity onto a database table for Entity Framework Core, which calls
 * Configure while building its model. Configure sets the key and each stored column's type, length
 * limit and nullability. It then wires two relationships: many targets to one schedule through
 * ScheduleId, and one target to many filters through the filters' ScanningTargetId. Properties
 * that exist only for code are excluded, so EF Core creates no columns for them.
 */
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.ScanSchedules;
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ScanningTargets
{
	public class AzureScanningTargetMap : IEntityTypeConfiguration<AzureScanningTarget>
	{
		public AzureScanningTargetMap()
		{
		}

		public void Configure(EntityTypeBuilder<AzureScanningTarget> builder)
		{
			builder.ToTable(p.apl(-2003507411), p.apl(-2003549132));
			builder.HasKey((AzureScanningTarget w) => w.Id);
			// The database generates Id on insert, so a new target is added with Id left unset.
			builder.Property((AzureScanningTarget p) => p.Id).HasColumnName(p.apl(-2003516783)).IsRequired(true)
				.ValueGeneratedOnAdd();
			builder.Property((AzureScanningTarget w) => w.Enabled).IsRequired(true);
			builder.Property((AzureScanningTarget w) => w.LastScanned).HasColumnType(p.apl(-2003549999)).IsRequired(false);
			builder.Property((AzureScanningTarget w) => w.ScanNow).IsRequired(true);
			builder.Property((AzureScanningTarget w) => w.ErrorText).HasColumnType(p.apl(-2003549006)).HasMaxLength(500)
				.IsRequired(false);
			builder.Property((AzureScanningTarget w) => w.ServerName).HasColumnType(p.apl(-2003549006)).HasMaxLength(60)
				.IsRequired(true);
			builder.Property((AzureScanningTarget w) => w.Name).HasColumnType(p.apl(-2003549006)).HasMaxLength(100)
				.IsRequired(true);
			builder.Property((AzureScanningTarget w) => w.ScheduleId).IsRequired(true);
			builder.Property((AzureScanningTarget w) => w.Description).HasColumnType(p.apl(-2003549006)).HasMaxLength(1000)
				.IsRequired(false);
			builder.Property((AzureScanningTarget w) => w.CloudId).HasColumnType(p.apl(-2003549006)).HasMaxLength(128)
				.IsRequired(false);
			// The null argument gives the schedule no collection of its targets; a required
			// ScheduleId makes the link mandatory, so each target must point at a schedule.
			builder.HasOne((AzureScanningTarget w) => w.ScanSchedule).WithMany((string)null).HasForeignKey((AzureScanningTarget w) => w.ScheduleId);
			// Filters are stored and loaded only through FiltersAsObject; the Filters property
			// ignored below has no column.
			builder.HasMany((AzureScanningTarget w) => w.FiltersAsObject).WithOne((string)null).HasForeignKey((AzureScanningFilter w) => w.ScanningTargetId);
			// LastUpdate is not persisted, so a value set on it is gone once the entity is
			// reloaded.
			builder.Ignore((AzureScanningTarget w) => w.LastUpdate);
			builder.Ignore((AzureScanningTarget w) => w.Filters);
			// The schedule is reached through ScanSchedule; Schedule is the older copy used by Clone and IsScanNow.
			builder.Ignore((AzureScanningTarget w) => w.Schedule);
			// Lastscanned and Servername are the older generation's names of LastScanned and ServerName (the same
			// columns): mapped twice, every update would set each column twice.
			builder.Ignore((AzureScanningTarget w) => w.Lastscanned);
			builder.Ignore((AzureScanningTarget w) => w.Servername);
		}
	}
}
