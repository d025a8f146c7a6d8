/*
 * Maps PrinterDriver entities to a table for Entity Framework Core, setting the schema, key,
 * column names and types, nullability, string lengths and generated values. It also links each
 * driver row to a parent PrinterDriverUni through DriverUniId. EF Core calls Configure while
 * building the model, and the class keeps no state between calls.
 */
using System;
using PrineMex.Domain.DriverScanning;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.DriverScanning
{
    public class PrinterDriverMap : IEntityTypeConfiguration<PrinterDriver>
    {
        #region Constructor

        public PrinterDriverMap()
        {
        }

        #endregion

        #region IEntityTypeConfiguration Implementation

        public void Configure(EntityTypeBuilder<PrinterDriver> builder)
        {
            // Table & Column Mappings
            builder.ToTable(MappingStrings.PrinterDriverTable, MappingStrings.DriverScanningSchema);
            builder.HasKey(t => t.Id);

            // Id is a bigint that the database generates on insert, so EF Core leaves it out of
            // INSERT statements and reads the assigned value back after saving.
            builder.Property(t => t.Id).HasColumnName(MappingStrings.IdColumnName).HasColumnType(MappingStrings.BigintType).IsRequired().ValueGeneratedOnAdd();
            // AssetId and Version get no explicit column name or type, so EF Core conventions pick
            // both from the property.
            builder.Property(t => t.AssetId).IsRequired();
            builder.Property(t => t.DriverUniId).HasColumnName(MappingStrings.DriverUniIdColumnName).IsRequired();
            builder.Property(t => t.Version).IsRequired(false);
            builder.Property(t => t.DriverVersion).HasColumnType(MappingStrings.NVarcharType).IsRequired(false).HasMaxLength(20);
            builder.Property(t => t.DriverDate).HasColumnType(MappingStrings.DateTimeType).IsRequired(false);
            builder.Property(t => t.ConfigFile).HasColumnType(MappingStrings.NVarcharType).IsRequired(false).HasMaxLength(250);
            builder.Property(t => t.DataFile).HasColumnType(MappingStrings.NVarcharType).IsRequired(false).HasMaxLength(250);
            builder.Property(t => t.DriverPath).HasColumnType(MappingStrings.NVarcharType).IsRequired(false).HasMaxLength(250);
            builder.Property(t => t.FilePath).HasColumnType(MappingStrings.NVarcharType).IsRequired(false).HasMaxLength(250);
            builder.Property(t => t.HelpFile).HasColumnType(MappingStrings.NVarcharType).IsRequired(false).HasMaxLength(250);
            builder.Property(t => t.InfPath).HasColumnType(MappingStrings.NVarcharType).IsRequired(false).HasMaxLength(250);
            builder.Property(t => t.HardwareId).HasColumnType(MappingStrings.NVarcharType).IsRequired(false).HasMaxLength(50);
            builder.Property(t => t.PrintProcessor).HasColumnType(MappingStrings.NVarcharType).IsRequired(false).HasMaxLength(50);
            builder.Property(t => t.PrinterEnvironment).HasColumnType(MappingStrings.NVarcharType).IsRequired(false).HasMaxLength(50);
            builder.Property(t => t.DefaultDataType).HasColumnType(MappingStrings.NVarcharType).IsRequired(false).HasMaxLength(50);
            builder.Property(t => t.MonitorName).HasColumnType(MappingStrings.NVarcharType).IsRequired(false).HasMaxLength(100);
            builder.Property(t => t.OemUrl).HasColumnType(MappingStrings.NVarcharType).IsRequired(false).HasMaxLength(200);
            // Because the value is generated on both add and update, EF Core treats the column as
            // store-computed and refreshes the entity's LastChanged from the database after each
            // save.
            builder.Property(t => t.LastChanged).HasColumnType(MappingStrings.DateTimeType).IsRequired().ValueGeneratedOnAddOrUpdate();

            // Relationships
            builder.HasOne(t => t.PrinterDriverUni).WithMany(t => t.PrinterDrivers).HasForeignKey(t => t.DriverUniId);
        }

        #endregion
    }
}
