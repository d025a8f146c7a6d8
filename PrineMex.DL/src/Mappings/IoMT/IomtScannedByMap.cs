/*
 * Maps the IomtScannedBy entity onto the dbo.IomtScannedBy table for Entity Framework Core, fixing
 * its key, explicit column names, required fields and the sensor name length limit.
 */
namespace PrineMex.DL.Mappings.IoMT
{
    using PrineMex.Domain.IoMT;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    /// <summary>
    /// Configures IoMT sensor scan entities.
    /// </summary>
    public class IomtScannedByMap : IEntityTypeConfiguration<IomtScannedBy>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IomtScannedByMap"/> class.
        /// </summary>
        public IomtScannedByMap()
        {
        }

        /// <summary>
        /// Configures the IomtScannedBy entity.
        /// </summary>
        public void Configure(EntityTypeBuilder<IomtScannedBy> builder)
        {
            builder.ToTable("IomtScannedBy", "dbo");

            // The entity has a single-column primary key.
            builder.HasKey(x => x.IomtScannedById);

            // The database generates this key on insert, so new entities are added without setting
            // it.
            builder.Property(x => x.IomtScannedById)
                .HasColumnName("IomtScannedById")
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(x => x.IomtDeviceId)
                .HasColumnName("IomtDeviceId")
                .IsRequired();

            builder.Property(x => x.LastScan)
                .IsRequired();

            // The sensor name is optional, and its column holds at most 50 characters.
            builder.Property(x => x.SensorName)
                .HasMaxLength(50)
                .IsRequired(false);

            // The sensor id is required and must always be set before saving.
            builder.Property(x => x.SensorId)
                .IsRequired();
        }
    }
}
