/*
 * Maps the LinuxHardDisk entity onto the dbo.tbl_Linux_HardDisk table for Entity Framework Core.
 * When the configuration is applied, Configure sets the key, column types and lengths, and a
 * required link from each disk row to its Asset.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Linux;

namespace PrineMex.DL.Mappings.Linux
{
    public class LinuxHardDiskMap : IEntityTypeConfiguration<LinuxHardDisk>
    {
		public LinuxHardDiskMap()
		{

		}

		public void Configure(EntityTypeBuilder<LinuxHardDisk> builder)
		{
			builder.ToTable("tbl_Linux_HardDisk", "dbo");

			builder.HasKey(c => c.Id);

			// The key is stored under a prefixed column name, and the database supplies its value
			// on insert.
			builder.Property(c => c.Id)
				.HasColumnName("Linux_HardDisk_Id")
				.IsRequired()
				.ValueGeneratedOnAdd();

			builder.Property(c => c.AssetId).IsRequired();

			builder.Property(c => c.Filesystem).HasColumnType("varchar").IsRequired(false).HasMaxLength(400);

			builder.Property(c => c.Type).HasColumnType("varchar").IsRequired(false).HasMaxLength(100);

			// Size, Used and Available are kept as text of up to 30 characters, so the database
			// does no arithmetic on them.
			builder.Property(c => c.Size).HasColumnType("varchar").IsRequired(false).HasMaxLength(30);

			builder.Property(c => c.Used).HasColumnType("varchar").IsRequired(false).HasMaxLength(30);

			builder.Property(c => c.Available).HasColumnType("varchar").IsRequired(false).HasMaxLength(30);

			builder.Property(c => c.Percentage).HasColumnType("varchar").IsRequired(false).HasMaxLength(10);

			builder.Property(c => c.MountedOn).HasColumnType("varchar").IsRequired(false).HasMaxLength(300);

			builder.Property(c => c.LastChanged).HasColumnType("datetime").IsRequired(true);

			// WithMany has no argument, so Asset gets no collection of disks, and AssetId is
			// required, so every disk must point to an asset.
			builder.HasOne(c => c.Asset).WithMany().HasForeignKey(c => c.AssetId);
		}
    }
}
