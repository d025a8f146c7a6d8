/*
 * Configures how Entity Framework Core maps PrinterDriverDevice entities to a table, setting the
 * key, column types, required flags and length limits when the model is built.
 */
using PrineMex.Domain.DriverScanning;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.DriverScanning
{
	public class PrinterDriverDeviceMap : IEntityTypeConfiguration<PrinterDriverDevice>
	{
		public PrinterDriverDeviceMap()
		{
		}

		public void Configure(EntityTypeBuilder<PrinterDriverDevice> builder)
		{
			// The two-argument ToTable overload takes the table name first, then the schema name.
			builder.ToTable(p.apl(-2003434930), p.apl(-2003549132));
			builder.HasKey((PrinterDriverDevice p) => p.PrinterDriverDeviceId);
			// The database generates the long key on insert, so the value is filled in when a new
			// row is added.
			builder.Property<long>((PrinterDriverDevice p) => p.PrinterDriverDeviceId).HasColumnType(p.apl(-2003555334)).IsRequired(true).ValueGeneratedOnAdd();
			builder.Property<string>((PrinterDriverDevice p) => p.Name).HasColumnType(p.apl(-2003549006)).IsRequired(true).HasMaxLength(100);
			// DeviceId uses the same column type as Name but allows 200 characters instead of 100.
			builder.Property<string>((PrinterDriverDevice p) => p.DeviceId).HasColumnType(p.apl(-2003549006)).IsRequired(true).HasMaxLength(200);
			// Only the required flag is set here, so the column type for this int follows EF Core
			// conventions.
			builder.Property<int>((PrinterDriverDevice p) => p.AssetId).IsRequired(true);
		}
	}
}
