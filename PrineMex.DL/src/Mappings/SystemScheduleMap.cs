/*
 * Maps SystemSchedule onto its table in the system schema, keyed by a generated ScheduleId.
 * Configure requires a name, a start time and an execution mode. It leaves Interval, WeekDays and
 * MonthDays optional, so a schedule can be stored with none of them set.
 */
using PrineMex.Domain;
using PrineMex.DL.Mappings.SQL;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    public class SystemScheduleMap : IEntityTypeConfiguration<SystemSchedule>
    {
        public SystemScheduleMap()
        {
        }

        public void Configure(EntityTypeBuilder<SystemSchedule> builder)
        {
            builder.ToTable(ConstSQLSystem.cSystemScheduleTable, ConstSQLSystem.cSystemSchemaName);

            // Primary Key
            builder.HasKey(e => e.ScheduleId);

            // Properties
            builder.Property(e => e.ScheduleId).IsRequired().ValueGeneratedOnAdd();
            builder.Property(e => e.ScheduleName).HasColumnType(ConstFieldType.cNVarchar).IsRequired(true).HasMaxLength(50);
            builder.Property(e => e.StartTime).HasColumnType(ConstFieldType.cDateTime).IsRequired(true);
            builder.Property(e => e.Interval).HasColumnType(ConstFieldType.cBigInt).IsRequired(false);
            // WeekDays uses the cTinyInt column type, so its values must fit that type's range.
            builder.Property(e => e.WeekDays).HasColumnType(ConstFieldType.cTinyInt).IsRequired(false);
            // MonthDays alone among the optional fields has no column type, so its storage follows
            // the provider default for its CLR type.
            builder.Property(e => e.MonthDays).IsRequired(false);
            builder.Property(e => e.ExecutionMode).HasColumnType(ConstFieldType.cNVarchar).IsRequired(true).HasMaxLength(50);
        }
    }
}
