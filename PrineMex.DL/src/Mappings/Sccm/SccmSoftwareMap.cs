/*
 * Maps the software entity onto its database table for EF Core, setting the key, column names and
 * types, which fields are required, text length limits and the link to its parent asset.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Sccm;

namespace PrineMex.DL.Mappings.Sccm
{
    public class SccmSoftwareMap : IEntityTypeConfiguration<SccmSoftware>
    {
        public void Configure(EntityTypeBuilder<SccmSoftware> builder)
        {
            builder.ToTable(p.apl(-2003426917), p.apl(-2003549132));

            builder.HasKey(p=>p.Id);
            // The database generates Id when a row is inserted, so a new entity can be added
            // without setting its Id.
            builder.Property(p=>p.Id).HasColumnName(p.apl(-2003426745)).IsRequired().ValueGeneratedOnAdd();

            builder.Property(p=>p.SccmAssetId).HasColumnName(p.apl(-2003426753)).IsRequired();
            builder.Property(p=>p.DisplayName).HasColumnName(p.apl(-2003538415)).IsRequired().HasColumnType(p.apl(-2003549006)).HasMaxLength(500);
            // DisplayName is the only required text column; Version and Publisher accept null, and
            // the length caps are 500, 100 and 256.
            builder.Property(p=>p.Version).HasColumnName(p.apl(-2003545053)).IsRequired(false).HasColumnType(p.apl(-2003549006)).HasMaxLength(100);
            builder.Property(p=>p.Publisher).HasColumnName(p.apl(-2003426815)).IsRequired(false).HasColumnType(p.apl(-2003549006)).HasMaxLength(256);
            builder.Property(p=>p.InstallDate).HasColumnName(p.apl(-2003454413)).IsRequired(false).HasColumnType(p.apl(-2003549999));
            builder.Property(p=>p.Is64Bit).HasColumnName(p.apl(-2003426772)).IsRequired();

            // Each software row belongs to one asset through SccmAssetId, and deleting that asset
            // also deletes its software rows.
            builder.HasOne(p=>p.SccmAsset)
                .WithMany(p=>p.SccmSoftwares)
                .HasForeignKey(p=>p.SccmAssetId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
