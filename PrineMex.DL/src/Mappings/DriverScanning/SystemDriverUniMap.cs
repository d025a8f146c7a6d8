/*
 * Maps the SystemDriverUni entity onto the dbo.PCH_SystemDriversUni table for Entity Framework
 * Core, fixing each column's SQL type, length and nullability. It also sets up a one-to-many link:
 * each SystemDriver row refers back to its SystemDriverUni through DriverUniId.
 */
using PrineMex.Domain.DriverScanning;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.DriverScanning;

/// <summary>
/// SystemDriverUni entity configuration
/// </summary>
public class SystemDriverUniMap : IEntityTypeConfiguration<SystemDriverUni>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SystemDriverUniMap"/> class.
    /// </summary>
    public SystemDriverUniMap()
    {
    }

    /// <summary>
    /// Configures the SystemDriverUni entity
    /// </summary>
    /// <param name="builder">The builder to be used to configure the entity</param>
    public void Configure(EntityTypeBuilder<SystemDriverUni> builder)
    {
        builder.ToTable("PCH_SystemDriversUni", "dbo");
        builder.HasKey(x => x.Id);

        // The Id property is stored in the SystemDriversUniId column, and the database generates
        // its value on insert.
        builder.Property(x => x.Id)
            .HasColumnName("SystemDriversUniId")
            .HasColumnType("int")
            .IsRequired()
            .ValueGeneratedOnAdd();

        builder.Property(x => x.Name)
            .HasColumnType("nvarchar")
            .IsRequired()
            .HasMaxLength(200);

        // Description, Caption and DisplayName may be null, unlike Name and CreationDate.
        builder.Property(x => x.Description)
            .HasColumnType("nvarchar")
            .IsRequired(false)
            .HasMaxLength(1000);

        builder.Property(x => x.Caption)
            .HasColumnType("nvarchar")
            .IsRequired(false)
            .HasMaxLength(100);

        builder.Property(x => x.DisplayName)
            .HasColumnType("nvarchar")
            .IsRequired(false)
            .HasMaxLength(256);

        builder.Property(x => x.CreationDate)
            .HasColumnType("datetime")
            .IsRequired();

        // DriverUniId on each SystemDriver holds the key of its parent row.
        builder.HasMany(x => x.SystemDrivers)
            .WithOne(x => x.SystemDriverUni)
            .HasForeignKey(x => x.DriverUniId);
    }
}
