/*
 * Configures how Entity Framework Core maps the AzureAdDevice entity to a table, given as a table
 * name and schema, with Id as the key. It also sets which properties are required or optional and
 * sets column types and length limits. EF Core calls Configure while building its model once this
 * configuration is applied.
 */
using PrineMex.Domain.AzureAd;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.AzureAd
{
    public class AzureAdDeviceMap : IEntityTypeConfiguration<AzureAdDevice>
    {
        #region Constructor

        public AzureAdDeviceMap()
        {
        }

        #endregion

        #region Public methods

        public void Configure(EntityTypeBuilder<AzureAdDevice> builder)
        {
            builder.ToTable(p.apl(-2003510672), p.apl(-2003549132));
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).HasColumnName(p.apl(-2003509824)).IsRequired(true);
            // AzureId, DeviceId and RegisteredOwnerId all receive the same column-type argument.
            builder.Property(x => x.AzureId).IsRequired(true).HasColumnType(p.apl(-2003548952));
            builder.Property(x => x.AccountEnabled).IsRequired(true);
            builder.Property(x => x.DeviceId).IsRequired(true).HasColumnType(p.apl(-2003548952));
            // Each text property pairs its column type with a model-level maximum length of 500.
            builder.Property(x => x.DisplayName).IsRequired(true).HasColumnType(p.apl(-2003549006)).HasMaxLength(500);
            // IsCompliant, IsManaged and OnPremisesSyncEnabled are optional, so stored rows may
            // leave them empty, unlike the required AccountEnabled.
            builder.Property(x => x.IsCompliant).IsRequired(false);
            builder.Property(x => x.IsManaged).IsRequired(false);
            builder.Property(x => x.MdmAppId).IsRequired(false).HasColumnType(p.apl(-2003549006)).HasMaxLength(500);
            builder.Property(x => x.OnPremisesLastSyncDateTime).IsRequired(false).HasColumnType(p.apl(-2003549999));
            builder.Property(x => x.OnPremisesSyncEnabled).IsRequired(false);
            builder.Property(x => x.OperatingSystem).IsRequired(true).HasColumnType(p.apl(-2003549006)).HasMaxLength(500);
            builder.Property(x => x.OperatingSystemVersion).IsRequired(true).HasColumnType(p.apl(-2003549006)).HasMaxLength(500);
            builder.Property(x => x.ProfileType).IsRequired(false).HasColumnType(p.apl(-2003549006)).HasMaxLength(500);
            builder.Property(x => x.RegisteredOwnerId).IsRequired(false).HasColumnType(p.apl(-2003548952));
            builder.Property(x => x.TrustType).IsRequired(false).HasColumnType(p.apl(-2003549006)).HasMaxLength(500);
            // LastChanged shares its column-type argument with OnPremisesLastSyncDateTime.
            builder.Property(x => x.LastChanged).IsRequired(false).HasColumnType(p.apl(-2003549999));
        }

        #endregion
    }
}
