/*
 * Entity Framework Core mapping that stores PrinterDriverUni entities in dbo.PRINTER_DRIVER_UNI
 * with a database-generated key, length limits on text columns and a one-to-many link to printer
 * drivers.
 */
using PrineMex.Domain.DriverScanning;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.DriverScanning;

public class PrinterDriverUniMap : IEntityTypeConfiguration<PrinterDriverUni>
{
    public PrinterDriverUniMap()
    {
    }

    public void Configure(EntityTypeBuilder<PrinterDriverUni> builder)
    {
        builder.ToTable("PRINTER_DRIVER_UNI", "dbo");
        builder.HasKey(pdu => pdu.Id);
        // Only the key gets an explicit column name, so the other properties map to columns named
        // after the properties.
        builder.Property(pdu => pdu.Id).HasColumnName("pdu_id").IsRequired().ValueGeneratedOnAdd();
        builder.Property(pdu => pdu.Name).IsRequired().HasMaxLength(200);
        builder.Property(pdu => pdu.Manufacturer).IsRequired(false)
            .HasMaxLength(200);
        builder.Property(pdu => pdu.Provider).IsRequired(false)
            .HasMaxLength(200);
        builder.Property(pdu => pdu.SupportedPlatform)
            .IsRequired(false)
            .HasMaxLength(40);
        builder.Property(pdu => pdu.CreationDate).IsRequired();
        // Each related PrinterDriver stores this row's Id in its DriverUniId.
        builder.HasMany(pdu => pdu.PrinterDrivers).WithOne(pd => pd.PrinterDriverUni)
            .HasForeignKey(pd => pd.DriverUniId);
    }
}
