/*
 * Maps the signed Plug and Play driver entity onto the "PnpSignedDriver" table in the "Relations"
 * schema for Entity Framework Core. Configure is called while the model is built, and sets the
 * key, column types, lengths and nullability. It also links each row to a unique-driver record and
 * to an asset.
 */
using PrineMex.Domain;
using PrineMex.Domain.DriverScanning;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.DriverScanning
{
    /// <summary>
    /// Entity Framework configuration for the <see cref="PnpSignedDriver"/> entity.
    /// </summary>
    public class PnpSignedDriverMap : IEntityTypeConfiguration<PnpSignedDriver>
    {
        public PnpSignedDriverMap()
        {
        }

        /// <summary>
        /// Configures the <see cref="PnpSignedDriver"/> entity.
        /// </summary>
        /// <param name="builder">The builder used to configure the entity.</param>
        public void Configure(EntityTypeBuilder<PnpSignedDriver> builder)
        {
            builder.ToTable("PnpSignedDriver", "Relations");
            builder.HasKey(ki => ki.Id);
            // The key is stored in column PnpId as a bigint that the database generates on insert,
            // so new entities should leave Id at its default.
            builder.Property(p => p.Id).HasColumnName("PnpId").HasColumnType("bigint").IsRequired().ValueGeneratedOnAdd();
            builder.Property(p => p.AssetId).IsRequired();
            builder.Property(p => p.DriverUniId).HasColumnName("DriverUniId").IsRequired();
            // DeviceId is the only required text column; every other varchar column here accepts
            // null.
            builder.Property(p => p.DeviceId).HasColumnType("varchar").IsRequired().HasMaxLength(200);
            builder.Property(p => p.CompatId).HasColumnType("varchar").IsRequired(false).HasMaxLength(150);
            builder.Property(p => p.DevLoader).HasColumnType("varchar").IsRequired(false).HasMaxLength(20);
            builder.Property(p => p.DriverName).HasColumnType("varchar").IsRequired(false).HasMaxLength(40);
            builder.Property(p => p.FriendlyName).HasColumnType("varchar").IsRequired(false).HasMaxLength(150);
            builder.Property(p => p.DriverDate).HasColumnType("datetime").IsRequired(false);
            builder.Property(p => p.DriverVersion).HasColumnType("varchar").IsRequired(false).HasMaxLength(100);
            builder.Property(p => p.HardwareId).HasColumnType("varchar").IsRequired(false).HasMaxLength(150);
            builder.Property(p => p.InfName).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
            builder.Property(p => p.IsSigned).IsRequired();
            builder.Property(p => p.Location).HasColumnType("varchar").IsRequired(false).HasMaxLength(200);
            builder.Property(p => p.Pdo).HasColumnType("varchar").IsRequired(false).HasMaxLength(100);
            builder.Property(p => p.Manufacturer).HasColumnType("varchar").IsRequired(false).HasMaxLength(100);
            // Because LastChanged is marked as generated on insert and update, EF expects the
            // database to supply it and reads it back after saves.
            builder.Property(p => p.LastChanged).HasColumnType("datetime").IsRequired().ValueGeneratedOnAddOrUpdate();

            // Each row belongs to one PnpSignedDriverUni through DriverUniId and appears in that
            // record's PnpSignedDrivers collection.
            builder.HasOne(x => x.PnpSignedDriverUni).WithMany(x => x.PnpSignedDrivers).HasForeignKey(x => x.DriverUniId);
            // WithMany() without an argument means Asset has no navigation back to these rows.
            builder.HasOne(x => x.Asset).WithMany().HasForeignKey(x => x.AssetId);
        }
    }
}
