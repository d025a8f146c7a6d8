/*
 * Configures how Entity Framework Core stores the LinuxPciCard entity: its asset-schema table,
 * generated key, varchar column sizes, required timestamp and required link to an owning asset.
 * The identifiers are built from the statically imported MappingNames constants.
 */
using PrineMex.Domain;
using PrineMex.Domain.Linux;
using static PrineMex.DL.Mappings.MappingNames;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Linux
{
    public class LinuxPciCardMap : IEntityTypeConfiguration<LinuxPciCard>
    {
        #region Constructors
        public LinuxPciCardMap()
        { }
        #endregion

        #region Methods
        public void Configure(EntityTypeBuilder<LinuxPciCard> builder)
        {
            // The table name is the shared prefix concatenated with the PCI card table name.
            builder.ToTable(nameLSADvTablePrefix + nameTblAssetsLnxPciCards, nameAssetSchema);
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).HasColumnName(nameTblAssetsLnxPciCardsColId).IsRequired().ValueGeneratedOnAdd();

            builder.Property(x => x.AssetId).IsRequired();
            // Each descriptive text column is optional varchar capped at 200 characters, so null
            // is allowed for every one of them.
            builder.Property(x => x.Name).IsRequired(false).HasColumnType(nameTypeVarchar).HasMaxLength(200);
            builder.Property(x => x.Manufacturer).IsRequired(false).HasColumnType(nameTypeVarchar).HasMaxLength(200);
            builder.Property(x => x.Type).IsRequired(false).HasColumnType(nameTypeVarchar).HasMaxLength(200);
            builder.Property(x => x.DeviceId).IsRequired(false).HasColumnType(nameTypeVarchar).HasMaxLength(200);
            // LastChanged is the only required column besides the key and AssetId, stored as
            // datetime2.
            builder.Property(x => x.LastChanged).IsRequired().HasColumnType(nameTypeDateTime2);
            builder.Property(x => x.SubsystemName).IsRequired(false).HasColumnType(nameTypeVarchar).HasMaxLength(200);
            builder.Property(x => x.SubsystemManufacturer).IsRequired(false).HasColumnType(nameTypeVarchar).HasMaxLength(200);

            // AssetId is the foreign key for a many-to-one link; no collection of PCI cards is
            // declared on the asset side.
            builder.HasOne(te => te.Asset).WithMany().HasForeignKey(x => x.AssetId);
        }
        #endregion
    }
}
