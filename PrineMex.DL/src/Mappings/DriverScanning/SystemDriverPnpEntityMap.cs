using PrineMex.Domain.DriverScanning;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.DriverScanning;

/// <summary>
/// SystemDriverPnpEntity entity configuration
/// </summary>
public class SystemDriverPnpEntityMap : IEntityTypeConfiguration<SystemDriverPnpEntity>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SystemDriverPnpEntityMap"/> class.
    /// </summary>
    public SystemDriverPnpEntityMap()
    {
    }

    /// <summary>
    /// Configures the SystemDriverPnpEntity entity
    /// </summary>
    /// <param name="builder">The builder to be used to configure the entity</param>
    public void Configure(EntityTypeBuilder<SystemDriverPnpEntity> builder)
    {
        // Table and schema names must match the existing database. Renaming them here points the
        // entity at a different table; it does not move any data.
        builder.ToTable("PCH_SystemDriversPnpEntity", "dbo");
        builder.HasKey(x => x.SystemDriverPnpEntityId);

        // The database generates the bigint key on insert, so new entities are added with the key
        // left at its default.
        builder.Property(x => x.SystemDriverPnpEntityId)
            .HasColumnType("bigint")
            .IsRequired()
            .ValueGeneratedOnAdd();

        // Name and DeviceId use non-Unicode varchar, unlike the nvarchar columns in
        // SystemDriverUniMap.
        builder.Property(x => x.Name)
            .HasColumnType("varchar")
            .IsRequired()
            .HasMaxLength(100);

        builder.Property(x => x.DeviceId)
            .HasColumnType("varchar")
            .IsRequired()
            .HasMaxLength(200);

        // AssetId is a required plain int column, and no navigation to the asset is configured in
        // this map.
        builder.Property(x => x.AssetId)
            .HasColumnType("int")
            .IsRequired();
    }
}
