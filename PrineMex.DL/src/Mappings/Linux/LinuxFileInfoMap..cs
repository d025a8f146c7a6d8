/*
 * Maps LinuxFileInfo onto the linuxFileInfo_lsdata table for Entity Framework Core. Each row
 * records one file path for an Asset, with optional owner, type, size and access times and a
 * required LastChanged timestamp.
 */
using PrineMex.Domain;
using PrineMex.Domain.Linux;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Linux;

public class LinuxFileInfoMap : IEntityTypeConfiguration<LinuxFileInfo>
{
    public LinuxFileInfoMap()
    {
    }

    public void Configure(EntityTypeBuilder<LinuxFileInfo> builder)
    {
        builder.ToTable("linuxFileInfo_lsdata");
        builder.HasKey(e => e.Id);

        builder.Property(e => e.Id).IsRequired().ValueGeneratedOnAdd();
        builder.Property(e => e.AssetId).IsRequired();
        // FilePath is the only required text column in this table, and its declared varchar length
        // is 1000.
        builder.Property(e => e.FilePath).HasColumnType("varchar").IsRequired().HasMaxLength(1000);
        builder.Property(e => e.Owner).HasColumnType("varchar").IsRequired(false).HasMaxLength(500);
        builder.Property(e => e.Type).HasColumnType("varchar").IsRequired(false).HasMaxLength(100);
        builder.Property(e => e.Size).IsRequired(false);
        builder.Property(e => e.Found).IsRequired();
        builder.Property(e => e.LastAccessed).HasColumnType("datetime").IsRequired(false);
        builder.Property(e => e.LastModified).HasColumnType("datetime").IsRequired(false);
        builder.Property(e => e.LastChanged).HasColumnType("datetime").IsRequired();

        // As with the enclosure mapping, Asset exposes no collection of file records, so the
        // relationship is navigable only from LinuxFileInfo.
        builder.HasOne(a => a.Asset).WithMany().HasForeignKey(a => a.AssetId);
    }
}
