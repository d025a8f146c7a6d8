/*
 * Configures how two schedule value types are stored as EF Core complex properties, so their
 * members become columns on the owning entity's table instead of a separate table. One method maps
 * seven day and time pairs. The other maps the same seven pairs and then three more values. Both
 * set explicit column names and mark every mapped member, and the complex value itself, as
 * required. Each method takes a builder for a complex property that has already been declared and
 * configures nothing else, so it fits the configuration-action argument of a ComplexProperty call.
 */
using PrineMex.Domain.ScanSchedules;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace PrineMex.DL.Mappings.ScanningTargets
{
    /// <summary>
    /// Holds only stateless configuration methods; nothing is kept between calls, so each call
    /// affects just the builder passed to it.
    /// </summary>
    internal static class ScanScheduleComplexPropertyHelper
    {
        internal static void ConfigureBaseScanSchedule(ComplexPropertyBuilder<ScanScheduleBase> b)
        {
            // Requiring the complex value means the owning entity cannot be saved with a null
            // schedule.
            b.IsRequired();

            // The explicit name overrides EF Core's default naming for complex members, which
            // prefixes the column with the complex property's name; for example, a property named
            // Schedule would otherwise give Schedule_Day1.
            b.Property(x => x.Day1)
                .HasColumnName("Day1")
                .IsRequired();
            // The store type is fixed to datetime instead of the provider's default for this
            // member's CLR type, and the same is done for each of the seven time columns.
            b.Property(x => x.Day1Time)
                .HasColumnName("Day1Time")
                .HasColumnType("datetime")
                .IsRequired();

            b.Property(x => x.Day2)
                .HasColumnName("Day2")
                .IsRequired();
            b.Property(x => x.Day2Time)
                .HasColumnName("Day2Time")
                .HasColumnType("datetime")
                .IsRequired();

            b.Property(x => x.Day3)
                .HasColumnName("Day3")
                .IsRequired();
            b.Property(x => x.Day3Time)
                .HasColumnName("Day3Time")
                .HasColumnType("datetime")
                .IsRequired();

            b.Property(x => x.Day4)
                .HasColumnName("Day4")
                .IsRequired();
            b.Property(x => x.Day4Time)
                .HasColumnName("Day4Time")
                .HasColumnType("datetime")
                .IsRequired();

            b.Property(x => x.Day5)
                .HasColumnName("Day5")
                .IsRequired();
            b.Property(x => x.Day5Time)
                .HasColumnName("Day5Time")
                .HasColumnType("datetime")
                .IsRequired();

            b.Property(x => x.Day6)
                .HasColumnName("Day6")
                .IsRequired();
            b.Property(x => x.Day6Time)
                .HasColumnName("Day6Time")
                .HasColumnType("datetime")
                .IsRequired();

            b.Property(x => x.Day7)
                .HasColumnName("Day7")
                .IsRequired();
            b.Property(x => x.Day7Time)
                .HasColumnName("Day7Time")
                .HasColumnType("datetime")
                .IsRequired();
        }

        /// <summary>
        /// Repeats the base mapping member by member rather than calling ConfigureBaseScanSchedule,
        /// because that method takes a builder typed for ScanScheduleBase and a builder for
        /// RecurringScanSchedule cannot be passed as one. Any change to the day or time columns
        /// must therefore be made in both methods.
        /// </summary>
        internal static void ConfigureRecurringScanSchedule(ComplexPropertyBuilder<RecurringScanSchedule> b)
        {
            b.IsRequired();

            b.Property(x => x.Day1)
                .HasColumnName("Day1")
                .IsRequired();
            b.Property(x => x.Day1Time)
                .HasColumnName("Day1Time")
                .HasColumnType("datetime")
                .IsRequired();

            b.Property(x => x.Day2)
                .HasColumnName("Day2")
                .IsRequired();
            b.Property(x => x.Day2Time)
                .HasColumnName("Day2Time")
                .HasColumnType("datetime")
                .IsRequired();

            b.Property(x => x.Day3)
                .HasColumnName("Day3")
                .IsRequired();
            b.Property(x => x.Day3Time)
                .HasColumnName("Day3Time")
                .HasColumnType("datetime")
                .IsRequired();

            b.Property(x => x.Day4)
                .HasColumnName("Day4")
                .IsRequired();
            b.Property(x => x.Day4Time)
                .HasColumnName("Day4Time")
                .HasColumnType("datetime")
                .IsRequired();

            b.Property(x => x.Day5)
                .HasColumnName("Day5")
                .IsRequired();
            b.Property(x => x.Day5Time)
                .HasColumnName("Day5Time")
                .HasColumnType("datetime")
                .IsRequired();

            b.Property(x => x.Day6)
                .HasColumnName("Day6")
                .IsRequired();
            b.Property(x => x.Day6Time)
                .HasColumnName("Day6Time")
                .HasColumnType("datetime")
                .IsRequired();

            b.Property(x => x.Day7)
                .HasColumnName("Day7")
                .IsRequired();
            b.Property(x => x.Day7Time)
                .HasColumnName("Day7Time")
                .HasColumnType("datetime")
                .IsRequired();

            // These three members appear only in the recurring mapping. Unlike the time columns,
            // they get no explicit store type, so the provider's default for their CLR types
            // applies.
            b.Property(x => x.Recurring)
                .HasColumnName("Recurring")
                .IsRequired();

            b.Property(x => x.Waittime)
                .HasColumnName("Waittime")
                .IsRequired();

            b.Property(x => x.Minutes)
                .HasColumnName("Minutes")
                .IsRequired();
        }
    }
}
