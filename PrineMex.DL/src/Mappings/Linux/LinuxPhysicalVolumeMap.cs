using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Linux;

namespace PrineMex.DL.Mappings.Linux
{
    /// <summary>
    /// EF Core calls Configure while building the model, mapping LinuxPhysicalVolume to a table in
    /// the dbo schema.
    /// </summary>
    public class LinuxPhysicalVolumeMap : IEntityTypeConfiguration<LinuxPhysicalVolume>
    {
        public LinuxPhysicalVolumeMap()
        {
        }

        public void Configure(EntityTypeBuilder<LinuxPhysicalVolume> builder)
        {
            builder.ToTable("tblAssetLinPhysicalVolume", "dbo");
            builder.HasKey(t => t.Id);
            // Id is stored in the AutoID column, and the database generates its value on insert,
            // so new entities leave it unset.
            builder.Property(t => t.Id).HasColumnName("AutoID").IsRequired().ValueGeneratedOnAdd();
            builder.Property(t => t.VolumeGroupId).IsRequired();
            builder.Property(t => t.Name).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(500);
            builder.Property(t => t.Uuid).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(500);
            // Size, Free and Used are each nullable bigint columns, and no relation between them
            // is enforced here.
            builder.Property(t => t.Size).IsRequired(false).HasColumnType("bigint");
            builder.Property(t => t.Free).IsRequired(false).HasColumnType("bigint");
            builder.Property(t => t.Used).IsRequired(false).HasColumnType("bigint");
            builder.Property(t => t.InUse).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(500);
            // A SQL Server datetime column cannot store dates before 1753, so values like
            // DateTime.MinValue fail on save.
            builder.Property(t => t.LastChanged).IsRequired().HasColumnType("datetime");
        }
    }
}
