/*
 * Maps the LinuxLogicalVolume entity onto the dbo.tbl_Linux_LogicalVolume table for Entity
 * Framework Core. The text fields are varchar columns of up to 500 characters, and each volume row
 * stores the id of its volume group.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Linux;

namespace PrineMex.DL.Mappings.Linux
{
    public class LinuxLogicalVolumeMap : IEntityTypeConfiguration<LinuxLogicalVolume>
    {
		public LinuxLogicalVolumeMap()
		{

		}

		public void Configure(EntityTypeBuilder<LinuxLogicalVolume> builder)
		{
			builder.ToTable("tbl_Linux_LogicalVolume", "dbo");

			builder.HasKey(c => c.Id);

			builder.Property(c => c.Id)
				.HasColumnName("Linux_LogicalVolume_Id")
				.IsRequired()
				.ValueGeneratedOnAdd();

			// VolumeGroupId is required, but no relationship to a volume group is declared in this
			// configuration.
			builder.Property(c => c.VolumeGroupId).IsRequired();

			builder.Property(c => c.Name).HasColumnType("varchar").IsRequired(false).HasMaxLength(500);

			builder.Property(c => c.Uuid).HasColumnType("varchar").IsRequired(false).HasMaxLength(500);

			builder.Property(c => c.DeviceMapperPath).HasColumnType("varchar").IsRequired(false).HasMaxLength(500);

			// Size here is a nullable bigint, unlike the disk's Size, which is stored as text.
			builder.Property(c => c.Size).HasColumnType("bigint").IsRequired(false);

			builder.Property(c => c.BlockDevice).HasColumnType("varchar").IsRequired(false).HasMaxLength(500);

			builder.Property(c => c.CreationTime).HasColumnType("datetime").IsRequired(false);

			// LastChanged must always be set, while CreationTime may be null.
			builder.Property(c => c.LastChanged).HasColumnType("datetime").IsRequired(true);
		}
    }
}
