/*
 * Maps the SystemDriver entity to the SystemDrivers table for Entity Framework Core. EF Core calls
 * Configure while building the model, which sets the key, the column types, lengths and
 * nullability, and links each driver row to a SystemDriverUni through DriverUniId.
 */
using PrineMex.Domain.DriverScanning;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.DriverScanning
{
    public class SystemDriverMap : IEntityTypeConfiguration<SystemDriver>
    {
        public SystemDriverMap()
        {
        }

        public void Configure(EntityTypeBuilder<SystemDriver> builder)
        {
            // nameof yields the literal "Ralvorix", so the schema name follows the identifier if
            // it is renamed.
            builder.ToTable("SystemDrivers", nameof(Ralvorix));

            builder.HasKey(x => x.Id);
            // The key is a 64-bit integer that the database assigns on insert, so new entities are
            // saved without setting Id.
            builder.Property(x => x.Id).HasColumnName("Id").HasColumnType("BIGINT").IsRequired().ValueGeneratedOnAdd();
            builder.Property(x => x.AssetId).IsRequired();
            builder.Property(x => x.DriverUniId).HasColumnName("DriverUniId").IsRequired();
            builder.Property(x => x.AcceptPause).IsRequired();
            builder.Property(x => x.AcceptStop).IsRequired();
            builder.Property(x => x.DesktopInteract).IsRequired();
            builder.Property(x => x.Started).IsRequired();
            // StartMode must be present and at most 10 characters. The VARCHAR columns below
            // marked IsRequired(false) accept null.
            builder.Property(x => x.StartMode).HasColumnType("VARCHAR").IsRequired().HasMaxLength(10);
            builder.Property(x => x.StartName).HasColumnType("VARCHAR").IsRequired(false).HasMaxLength(50);
            builder.Property(x => x.State).HasColumnType("VARCHAR").IsRequired(false).HasMaxLength(20);
            builder.Property(x => x.Status).HasColumnType("VARCHAR").IsRequired(false).HasMaxLength(10);
            builder.Property(x => x.PathName).HasColumnType("VARCHAR").IsRequired(false).HasMaxLength(250);
            builder.Property(x => x.ErrorControl).HasColumnType("VARCHAR").IsRequired(false).HasMaxLength(20);
            builder.Property(x => x.ServiceType).HasColumnType("VARCHAR").IsRequired(false).HasMaxLength(20);
            builder.Property(x => x.ExitCode).HasColumnType("BIGINT").IsRequired(false);
            builder.Property(x => x.ServiceSpecificExitCode).HasColumnType("BIGINT").IsRequired(false);
            builder.Property(x => x.TagId).HasColumnType("BIGINT").IsRequired(false);
            // EF Core expects the store to produce this value on insert and update, and reads it
            // back after saving. A date column keeps no time of day.
            builder.Property(x => x.LastChanged).HasColumnType("date").IsRequired().ValueGeneratedOnAddOrUpdate();
            // DriverUniId is required, so every driver must point at an existing SystemDriverUni,
            // which lists its drivers in SystemDrivers.
            builder.HasOne(x => x.SystemDriverUni).WithMany(y => y.SystemDrivers).HasForeignKey(x => x.DriverUniId);
        }
    }
}
