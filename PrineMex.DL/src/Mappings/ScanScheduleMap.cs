/*
 * Maps ScanSchedule onto the lsweservice.ScanSchedules table for Entity Framework Core. Every
 * mapped property is required, so no column takes null, and each of the seven Day flags sits
 * beside a matching Day time column.
 */
namespace PrineMex.DL.Mappings
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;
    using PrineMex.Domain.ScanSchedules;

    public class ScanScheduleMap : IEntityTypeConfiguration<ScanSchedule>
    {
        public ScanScheduleMap()
        { }
        
        public void Configure(EntityTypeBuilder<ScanSchedule> builder)
        {
            // Clearing the base type makes ScanSchedule a root entity with its own table, even if
            // its class derives from another mapped type.
            builder.HasBaseType((System.Type)null);
            builder.ToTable(@"ScanSchedules", @"lsweservice");
            builder.HasKey(x => x.Id);
            // The database generates this value on insert: EF Core treats an Id of 0 as unset and
            // reads the new ScanScheduleID back after saving.
            builder.Property<System.Int32>(x => x.Id).HasColumnName(@"ScanScheduleID").IsRequired().ValueGeneratedOnAdd();
            builder.Property<System.Boolean>(x => x.Day1).IsRequired();
            builder.Property<System.Boolean>(x => x.Day2).IsRequired();
            builder.Property<System.Boolean>(x => x.Day3).IsRequired();
            builder.Property<System.Boolean>(x => x.Day4).IsRequired();
            builder.Property<System.Boolean>(x => x.Day5).IsRequired();
            builder.Property<System.Boolean>(x => x.Day6).IsRequired();
            builder.Property<System.Boolean>(x => x.Day7).IsRequired();
            // The time columns use the datetime store type rather than the provider's default for
            // DateTime.
            builder.Property<System.DateTime>(x => x.Day1Time).HasColumnType("datetime").IsRequired();
            builder.Property<System.DateTime>(x => x.Day2Time).HasColumnType("datetime").IsRequired();
            builder.Property<System.DateTime>(x => x.Day3Time).HasColumnType("datetime").IsRequired();
            builder.Property<System.DateTime>(x => x.Day4Time).HasColumnType("datetime").IsRequired();
            builder.Property<System.DateTime>(x => x.Day5Time).HasColumnType("datetime").IsRequired();
            builder.Property<System.DateTime>(x => x.Day6Time).HasColumnType("datetime").IsRequired();
            builder.Property<System.DateTime>(x => x.Day7Time).HasColumnType("datetime").IsRequired();
            builder.Property<System.Boolean>(x => x.Recurring).IsRequired();
            builder.Property<System.Boolean>(x => x.Minutes).IsRequired();
            builder.Property<System.Int32>(x => x.Waittime).IsRequired();
        }
    }
}
