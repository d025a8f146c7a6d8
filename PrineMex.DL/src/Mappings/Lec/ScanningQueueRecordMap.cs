/*
 * Maps ScanningQueueRecord onto the lec.tblScanningQueue table, setting column names, SQL types,
 * lengths and which fields are required.
 */
using PrineMex.Domain.Lec;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Lec;

public class ScanningQueueRecordMap : IEntityTypeConfiguration<ScanningQueueRecord>
{
    public ScanningQueueRecordMap()
    {
    }

    public void Configure(EntityTypeBuilder<ScanningQueueRecord> builder)
    {
        builder.ToTable("tblScanningQueue", "lec");
        builder.HasKey(item => item.Id);

        // The Id property is stored in the ScanningRequestId column and is generated by the
        // database on insert, so new records are added without setting it.
        builder.Property(item => item.Id).HasColumnType("int").HasColumnName("ScanningRequestId").IsRequired()
            .ValueGeneratedOnAdd();
        builder.Property(item => item.Target).HasColumnType("varchar").IsRequired().HasMaxLength(150);
        builder.Property(item => item.ScanServer).HasColumnType("varchar").IsRequired().HasMaxLength(60);
        builder.Property(item => item.Priority).IsRequired();
        builder.Property(item => item.ScanType).IsRequired();
        // Unlike the other fields configured here, IpAddress is optional, holding up to 50
        // characters.
        builder.Property(item => item.IpAddress).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
    }
}
