/*
 * Maps the LinuxVolume entity for Entity Framework Core onto the LinuxVolumes table in the PUBLIC
 * schema, setting its key, column types, length limits and its link to an asset.
 */
using PrineMex.Domain.Linux;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;

namespace PrineMex.DL.Mappings.Linux
{
  public class LinuxVolumeMap : IEntityTypeConfiguration<LinuxVolume>
  {
    public LinuxVolumeMap()
    {
    }
    public void Configure(EntityTypeBuilder<LinuxVolume> builder)
    {
      builder.ToTable("LinuxVolumes", "PUBLIC");
      builder.HasKey(p => p.Id);
      // The key is stored in the Volume_ID column, and its value is generated by the database on
      // insert.
      builder.Property(p => p.Id)
          .HasColumnName("Volume_ID").IsRequired().ValueGeneratedOnAdd();
      
      builder.Property(p => p.AssetId)
        .IsRequired();
      // Each text property is an optional varchar column whose max length matches its declared
      // column size.
      builder.Property(p => p.Type)
        .HasColumnType("varchar(20)")
        .IsRequired(false)
        .HasMaxLength(20);
      builder.Property(p => p.Size)
        .HasColumnType("varchar(30)")
        .IsRequired(false)
        .HasMaxLength(30);
      builder.Property(p => p.Mounted)
        .HasColumnType("varchar(20)")
        .IsRequired(false)
        .HasMaxLength(20);
      builder.Property(p => p.Path)
        .HasColumnType("varchar(50)")
        .IsRequired(false)
        .HasMaxLength(50);
      builder.Property(p => p.MountPoint)
        .HasColumnType("varchar(50)")
        .IsRequired(false)
        .HasMaxLength(50);
      builder.Property(p => p.Label)
        .HasColumnType("varchar(50)")
        .IsRequired(false)
        .HasMaxLength(50);
      builder.Property(p => p.LastChanged)
        .HasColumnType("datetime")
        .IsRequired(true);
      
      // WithMany() has no argument, so Asset gets no collection of volumes; AssetId is required,
      // which makes this link mandatory.
      builder.HasOne(p => p.Asset).WithMany().HasForeignKey(p => p.AssetId);
    }
  }
}
