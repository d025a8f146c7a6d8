/*
 * Maps AutorunUni to table dbo.dtsl_AutorunUni; many Autorun rows can share one row through
 * AssetAutorunUniId, the key column that the database generates on insert.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Autorun;

namespace PrineMex.DL.Mappings.Autorun

{
    public class AutorunUniMap : IEntityTypeConfiguration<Domain.Autorun.AutorunUni>
    {
        public AutorunUniMap()
        {
        }

        public void Configure(EntityTypeBuilder<Domain.Autorun.AutorunUni> builder)
        {
            builder.ToTable("dtsl_AutorunUni", "dbo");
            builder.HasKey(t => t.Id);
            builder.Property(t => t.Id).HasColumnName("AssetAutorunUniId").IsRequired().ValueGeneratedOnAdd();
            // The explicit nvarchar(max) type sets the column, so the max length given here
            // doesn't narrow it.
            builder.Property(t => t.Caption).HasColumnType("nvarchar(max)").HasMaxLength(100);
            builder.Property(t => t.Command).HasColumnType("nvarchar(max)").HasMaxLength(1000);
            builder.Property(t => t.CreationDate).HasColumnType("datetime").IsRequired();
            // Mirrors the AutorunUni relationship already set in AutorunMap.
            builder.HasMany(t => t.Autoruns).WithOne(t => t.AutorunUni)
                .HasForeignKey(t => t.AutorunUniId);
        }
    }
}
