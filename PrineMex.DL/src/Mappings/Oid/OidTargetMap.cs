/*
 * Tells Entity Framework Core how OidTarget is stored: its table and schema, primary key, column
 * names and types, which columns accept null, and text length caps. It also sets links to an
 * asset, an asset group and a scanning range, plus child OidKey and OidData rows. Configure runs
 * while the model is built, and the class keeps no state.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Oid;
using PrineMex.DL.Mappings.Oid;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.DL.Mappings.Oid
{
    public class OidTargetMap : IEntityTypeConfiguration<OidTarget>
    {
        /// <summary>
        /// The empty constructor only lets model-building code create this configuration.
        /// </summary>
        public OidTargetMap()
        {
        }

        public void Configure(EntityTypeBuilder<OidTarget> builder)
        {
            // The first argument is the table name and the second the schema.
            builder.ToTable(p.apl(-2003403860), p.apl(-2003549132));
            // A one-member anonymous key gives a single-column primary key on OidTargetId.
            builder.HasKey((OidTarget x) => new { x.OidTargetId });
            builder.Property((OidTarget x) => x.OidTargetId).HasColumnName(p.apl(-2003403579)).IsRequired();
            builder.Property((OidTarget x) => x.TargetType).HasColumnName(p.apl(-2003403786)).IsRequired();
            // Optional text column capped at 150 characters; null is allowed.
            builder.Property((OidTarget x) => x.Manufacturer).HasColumnType(p.apl(-2003549006)).IsRequired(false)
          .HasMaxLength(150);
            builder.Property((OidTarget x) => x.Model).HasColumnType(p.apl(-2003549006)).IsRequired(false)
          .HasMaxLength(150);
            builder.Property((OidTarget x) => x.Enabled).IsRequired();
            builder.Property((OidTarget x) => x.Description).HasColumnType(p.apl(-2003549006)).IsRequired(false)
          .HasMaxLength(250);
            builder.Property((OidTarget x) => x.DeleteOnRescan).IsRequired();
            // All four link columns are nullable, so a target can exist with no asset, group or
            // range attached.
            builder.Property((OidTarget x) => x.AssetId).IsRequired(false);
            builder.Property((OidTarget x) => x.AssetType).IsRequired(false);
            builder.Property((OidTarget x) => x.AssetGroupId).IsRequired(false);
            builder.Property((OidTarget x) => x.IprangeId).IsRequired(false);
            builder.Property((OidTarget x) => x.Reportquery).HasColumnType(p.apl(-2003549006)).IsRequired(false)
          .HasMaxLength(200);

            // Relationships
            builder.HasOne((OidTarget x) => x.AssetGroup);
            // HasOne without WithMany adds no collection on the other entity; EF chooses the
            // foreign key by convention.
            builder.HasOne((OidTarget x) => x.IpRangeScanningTarget);
            builder.HasOne((OidTarget x) => x.Asset);
            // The range is reached through IpRangeScanningTarget; the older IpScanRange reference is not stored.
            builder.Ignore((OidTarget x) => x.IpScanRange);

            // One-to-many: OID keys and datas
            builder.HasMany((OidTarget x) => x.OidKeys)
                   .WithOne()
                   .HasForeignKey((OidKey x) => x.TargetId);

            // WithOne() adds no navigation back from OidData, so TargetId alone ties each row to
            // its target.
            builder.HasMany((OidTarget x) => x.OidDatas)
                   .WithOne()
                   .HasForeignKey((OidData x) => x.TargetId);

        }
    }
}
