/*
 * Maps the LinuxOpticalDrive entity to a table in the asset schema for Entity Framework Core,
 * setting its key, column types, length limits and nullability, and its link to the owning asset.
 * The table, schema, column and type names come from the statically imported MappingNames
 * constants, so those constants decide the real database identifiers.
 */
using PrineMex.Domain;
using PrineMex.Domain.Linux;
using static PrineMex.DL.Mappings.MappingNames;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Linux
{
    public class LinuxOpticalDriveMap : IEntityTypeConfiguration<LinuxOpticalDrive>
    {
        #region Constructors
        public LinuxOpticalDriveMap()
        { }
        #endregion

        #region Methods
        public void Configure(EntityTypeBuilder<LinuxOpticalDrive> builder)
        {
            // The table name is the shared prefix joined directly to the optical drive table name,
            // with no separator added here.
            builder.ToTable(nameLSADvTablePrefix + nameTblAssetsLnxOpticalDrives, nameAssetSchema);
            builder.HasKey(x => x.Id);
            // Only the key column gets an explicit name, and ValueGeneratedOnAdd marks Id as
            // generated by the store on insert.
            builder.Property(x => x.Id).HasColumnName(nameTblAssetsLnxOpticalDrivesColId).IsRequired().ValueGeneratedOnAdd();

            builder.Property(x => x.AssetId).IsRequired();
            // The text columns are optional varchar with per-column sizes, for example Vendor 50,
            // Path and Mount 256, Bus 20.
            builder.Property(x => x.Vendor).IsRequired(false).HasColumnType(nameTypeVarchar).HasMaxLength(50);
            builder.Property(x => x.Path).IsRequired(false).HasColumnType(nameTypeVarchar).HasMaxLength(256);
            builder.Property(x => x.Product).IsRequired(false).HasColumnType(nameTypeVarchar).HasMaxLength(50);
            builder.Property(x => x.Bus).IsRequired(false).HasColumnType(nameTypeVarchar).HasMaxLength(20);
            builder.Property(x => x.BusType).IsRequired(false).HasColumnType(nameTypeVarchar).HasMaxLength(50);
            builder.Property(x => x.Mount).IsRequired(false).HasColumnType(nameTypeVarchar).HasMaxLength(256);
            builder.Property(x => x.LastChanged).IsRequired().HasColumnType(nameTypeDateTime2);

            // One asset has many optical drives; WithMany takes no argument, so the asset side has
            // no collection navigation.
            builder.HasOne(te => te.Asset).WithMany().HasForeignKey(x => x.AssetId);
        }
        #endregion
    }
}
