using PrineMex.Domain;
using PrineMex.Domain.OT;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.OT
{
    /// <summary>
    /// Initializes a new module mapping
    /// </summary>
    public class OTModuleMapping : IEntityTypeConfiguration<Module>
    {
        /// <summary>
        /// Configures properties, table name, schema, and indexes for the module object.
        /// </summary>
        /// <param name="builder">The entity type builder to use to configure the entity.</param>
        public void Configure(EntityTypeBuilder<Module> builder)
        {
            // Configure the Module table
            builder.ToTable(Lo.NamesDl.tvMODULE, Lo.NamesDl.spOT);

            // Set the primary key
            builder.HasKey(m => m.Id);
            // Assign column for the Id properties
            builder.Property(m => m.Id).HasColumnType(Lo.NamesDl.colGUID_UCID).IsRequired().ValueGeneratedNever();

            #region Configure the properties of the Module class

            // AssetId takes its column type and nullability from the property's own type, since no
            // type or required flag is set here.
            builder.Property(m => m.AssetId);
            // BusConfigId is optional, so a module may exist without any bus configuration; a
            // value is stored in the same column type as the key.
            builder.Property(m => m.BusConfigId).HasColumnType(Lo.NamesDl.colGUID_UCID).IsRequired(false);
            builder.Property(m => m.ComponentType).IsRequired(false);
            builder.Property(m => m.Firmware).HasColumnType(Lo.NamesDl.colNVARCHAR).HasMaxLength(100).IsRequired(false);
            // 17 characters fits a MAC address written as six hex pairs with separators, for
            // example 00:1A:2B:3C:4D:5E; longer forms such as dotted or EUI-64 text would not fit
            // this column.
            builder.Property(m => m.Mac).HasColumnType(Lo.NamesDl.colNVARCHAR).HasMaxLength(17).IsRequired(false);
            builder.Property(m => m.Manufacturer).HasColumnType(Lo.NamesDl.colNVARCHAR).HasMaxLength(100).IsRequired(false);
            builder.Property(m => m.Model).HasColumnType(Lo.NamesDl.colNVARCHAR).HasMaxLength(100).IsRequired(false);
            builder.Property(m => m.Name).HasColumnType(Lo.NamesDl.colNVARCHAR).HasMaxLength(100).IsRequired(false);
            builder.Property(m => m.Route).HasColumnType(Lo.NamesDl.colNVARCHAR).HasMaxLength(100).IsRequired(false);
            builder.Property(m => m.SerialNumber).HasColumnType(Lo.NamesDl.colNVARCHAR).HasMaxLength(100).IsRequired(false);
            // Position and width are optional numbers, so a module outside a bus configuration can
            // leave both empty.
            builder.Property(m => m.PositionInBusConfig).IsRequired(false);
            builder.Property(m => m.Width).IsRequired(false);
            builder.Property(m => m.Type).HasColumnType(Lo.NamesDl.colNVARCHAR).HasMaxLength(100).IsRequired(false);
            // Part numbers are limited to 50 characters, half the length allowed for the other
            // text fields.
            builder.Property(m => m.PartNumber).HasColumnType(Lo.NamesDl.colNVARCHAR).HasMaxLength(50).IsRequired(false);
            // Define the relationship between Module and Asset
            builder.HasOne(m => m.Asset);

            //Define the relationship between ModuleExtendedInformation and module
            builder.HasMany(m => m.ExtendedInformation)
                .WithOne()
                .HasForeignKey(me => me.ModuleId)
                .OnDelete(DeleteBehavior.Cascade);

            //Define the relationship between history and module
            builder.HasMany(m => m.FirmwareHistory)
                .WithOne()
                .HasForeignKey(fh => fh.ModuleId)
                .OnDelete(DeleteBehavior.Cascade);

            //Define the relationship between childBusConfig and module
            builder.HasMany(m => m.BusConfigs)
                .WithOne()
                .HasForeignKey(bc => bc.ModuleId)
                .OnDelete(DeleteBehavior.Cascade);

            // Only for memory
            builder.Ignore(m => m.ScannedBy);
            // FirstSeen and LastChanged are excluded from the model, so they get no column and are
            // never saved or loaded; any value set on them is lost when the module is read back
            // from the database.
            builder.Ignore(m => m.FirstSeen);
            builder.Ignore(m => m.LastChanged);
            #endregion
        }
    }
}
