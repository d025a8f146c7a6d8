/*
 * Maps the Autorun entity to table dbo.dtsl_Autorun for Entity Framework Core; each row links one
 * asset, one AutorunUni and one AutorunLoc through required foreign keys.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Autorun;

namespace PrineMex.DL.Mappings.Autorun

{
    public class AutorunMap : IEntityTypeConfiguration<Domain.Autorun.Autorun>
    {
        public AutorunMap()
        {
        }

        public void Configure(EntityTypeBuilder<Domain.Autorun.Autorun> builder)
        {
            builder.ToTable("dtsl_Autorun", "dbo");
            builder.HasKey(t => t.Id);
            // The key lives in column LsAutorunId, and the database generates its value on insert.
            builder.Property(t => t.Id).HasColumnName("LsAutorunId").IsRequired().ValueGeneratedOnAdd();
            builder.Property(t => t.AssetId).IsRequired();
            builder.Property(t => t.AutorunUniId).HasColumnName("AssetAutorunUniId").IsRequired();
            builder.Property(t => t.AutorunLocationId).HasColumnName("AssetAutorunLocationId").IsRequired();
            builder.Property(t => t.LastChanged).HasColumnType("datetime").IsRequired();
            // Asset has no collection pointing back to Autorun, unlike AutorunUni and AutorunLoc.
            builder.HasOne(t => t.Asset).WithMany()
                .HasForeignKey(t => t.AssetId);
            // AutorunUniMap configures this same relationship from the other side, so the two must
            // agree.
            builder.HasOne(t => t.AutorunUni).WithMany(t => t.Autoruns)
                .HasForeignKey(t => t.AutorunUniId);
            builder.HasOne(t => t.AutorunLoc).WithMany(t => t.Autoruns)
                .HasForeignKey(t => t.AutorunLocationId);
        }
    }
}
