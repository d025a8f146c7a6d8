/*
 * Maps WindowsComputerBaseScanningTarget to its own table in the Entity.SchemaName schema through
 * EF Core, with each column named after its property. The ScanSchedule is stored as a complex
 * property in the same table, and the target links to its AsServer through ServerName.
 */
using PrineMex.Domain;
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ScanningTargets
{
    public class WindowsComputerBaseScanningTargetMap : IEntityTypeConfiguration<WindowsComputerBaseScanningTarget>
    {
        public WindowsComputerBaseScanningTargetMap()
        {
        }

        public void Configure(EntityTypeBuilder<WindowsComputerBaseScanningTarget> builder)
        {
            // The table name comes from the class name, so renaming the class renames the table.
            builder.ToTable(nameof(WindowsComputerBaseScanningTarget), Entity.SchemaName);
            builder.HasKey(t => t.Id);
            // The database generates Id when a row is inserted.
            builder.Property(t => t.Id).HasColumnName(nameof(ScanningTarget.Id)).IsRequired().ValueGeneratedOnAdd();
            builder.Property(t => t.ServerName).HasColumnName(nameof(ScanningTarget.ServerName)).IsRequired().HasMaxLength(60);
            builder.Property(t => t.Scantype).HasColumnName(nameof(WindowsComputerBaseScanningTarget.Scantype)).IsRequired();
            builder.Property(t => t.Scantarget).HasColumnName(nameof(WindowsComputerBaseScanningTarget.Scantarget)).IsRequired().HasMaxLength(1024);
            builder.Property(t => t.Netbiosdomain).HasColumnName(nameof(WindowsComputerBaseScanningTarget.Netbiosdomain)).IsRequired().HasMaxLength(150);
            builder.Property(t => t.Enabled).HasColumnName(nameof(ScanningTarget.Enabled)).IsRequired();
            builder.Property(t => t.ScanNow).HasColumnName(nameof(ScanningTarget.ScanNow)).IsRequired();
            // The schedule's columns live in this table, with the schedule typed as
            // ScanScheduleBase. The shared helper sets how those columns are laid out.
            builder.ComplexProperty(t => t.ScanSchedule, new System.Action<ComplexPropertyBuilder<PrineMex.Domain.ScanSchedules.ScanScheduleBase>>(ScanScheduleComplexPropertyHelper.ConfigureBaseScanSchedule));
            builder.Property(t => t.LastScanned).HasColumnName(nameof(ScanningTarget.LastScanned)).IsRequired(false).HasColumnType("datetime2");
            builder.Property(t => t.Description).HasColumnName(nameof(ScanningTarget.Description)).IsRequired(false).HasMaxLength(1000);
            builder.Property(t => t.ErrorText).HasColumnName(nameof(ScanningTarget.ErrorText)).IsRequired(false).HasMaxLength(250);
            builder.Property(t => t.CloudId).HasColumnName(nameof(ScanningTarget.CloudId)).IsRequired(false).HasMaxLength(128);
            // ServerName is both a required column of up to 60 characters and the foreign key, so
            // each value must match the primary key of an AsServer. WithMany() leaves AsServer
            // with no collection of targets.
            builder.HasOne<AsServer>(t => t.ScanningServer).WithMany().HasForeignKey(t => t.ServerName);
        }
    }
}
