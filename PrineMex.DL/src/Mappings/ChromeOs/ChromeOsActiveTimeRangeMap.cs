/*
 * Maps the ChromeOsActiveTimeRange entity to the dbo.ChromeOsActiveTimeRanges table for Entity
 * Framework Core, setting column names, the key, column types and required flags.
 */
using PrineMex.Domain.ChromeOs;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ChromeOs;

public class ChromeOsActiveTimeRangeMap : IEntityTypeConfiguration<ChromeOsActiveTimeRange>
{
    public ChromeOsActiveTimeRangeMap()
    {
    }

    public void Configure(EntityTypeBuilder<ChromeOsActiveTimeRange> builder)
    {
        builder.ToTable("ChromeOsActiveTimeRanges", "dbo");
        builder.HasKey(x => x.Id);

        // The database generates Id on insert, so new rows need no Id set beforehand.
        builder.Property(x => x.Id)
            .HasColumnName("Id")
            .IsRequired()
            .ValueGeneratedOnAdd();

        builder.Property(x => x.ChromeOsId)
            .HasColumnName("ChromeOsId")
            .IsRequired();

        builder.Property(x => x.ActiveTime)
            .HasColumnName("ActiveTime");

        // The SQL "date" type stores only the calendar day and drops any time of day.
        builder.Property(x => x.Date)
            .HasColumnName("Date")
            .HasColumnType("date");

        builder.Property(x => x.LastChanged)
            .HasColumnName("LastChanged")
            .HasColumnType("datetime2")
            .IsRequired();
    }
}
