/*
 * Maps the ChromeOs domain entity to a relational table for Entity Framework Core. It names the
 * table, sets the generated key, and gives each scalar property a column name with an explicit SQL
 * Server type and length. It also links four child collections and one asset reference. EF Core
 * calls Configure while building the model once this configuration is registered, and the class
 * keeps no state between calls.
 */
using PrineMex.Domain.ChromeOs;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ChromeOs;

/// <summary>
/// The type is written as Domain.ChromeOs.ChromeOs because, inside the
/// PrineMex.DL.Mappings.ChromeOs namespace, a bare ChromeOs resolves to that namespace rather than
/// the entity.
/// </summary>
public class ChromeOsMap : IEntityTypeConfiguration<Domain.ChromeOs.ChromeOs>
{
    public ChromeOsMap()
    {
    }

    public void Configure(EntityTypeBuilder<Domain.ChromeOs.ChromeOs> builder)
    {
        builder.ToTable("TablePrefix_ChromeOses");

        builder.HasKey(x => x.Id);
        // The key column name comes from DatabaseConstants.PrimaryKey, and ValueGeneratedOnAdd has
        // the database supply Id on insert, so new entities leave it unset.
        builder.Property(x => x.Id).HasColumnName(DatabaseConstants.PrimaryKey).IsRequired()
            .ValueGeneratedOnAdd();

        // With no column type given, AssetID gets the provider's default type for the property's
        // CLR type.
        builder.Property(x => x.AssetId).HasColumnName("AssetID").IsRequired();

        // The column type and max length are kept equal so the model's length matches the declared
        // column, here 200 characters.
        builder.Property(x => x.AnnotatedAssetId).HasColumnName("AnnotatedAssetID").HasColumnType("nvarchar(200)").HasMaxLength(200);

        builder.Property(x => x.AnnotatedLocation).HasColumnName("AnnotatedLocation").HasColumnType("nvarchar(200)").HasMaxLength(200);

        builder.Property(x => x.AnnotatedUser).HasColumnName("AnnotatedUser").HasColumnType("nvarchar(100)").HasMaxLength(100);

        builder.Property(x => x.BootMode).HasColumnName("BootMode").HasColumnType("nvarchar(50)").HasMaxLength(50);

        builder.Property(x => x.DeviceId).HasColumnName("DeviceId").HasColumnType("nvarchar(100)").HasMaxLength(100).IsRequired();

        builder.Property(x => x.EthernetMacAddress).HasColumnName("EthernetMacAddress").HasColumnType("nvarchar(20)").HasMaxLength(20);

        builder.Property(x => x.FirmwareVersion).HasColumnName("FirmwareVersion").HasColumnType("nvarchar(50)").HasMaxLength(50);

        builder.Property(x => x.LastEnrollmentTime).HasColumnName("LastEnrollmentTime").HasColumnType("datetime");

        builder.Property(x => x.LastSync).HasColumnName("LastSync").HasColumnType("datetime");

        builder.Property(x => x.MacAddress).HasColumnName("MacAddress").HasColumnType("nvarchar(20)").HasMaxLength(20);

        builder.Property(x => x.Meid).HasColumnName("Meid").HasColumnType("nvarchar(15)").HasMaxLength(15);

        builder.Property(x => x.Model).HasColumnName("Model").HasColumnType("nvarchar(100)").HasMaxLength(100);

        builder.Property(x => x.Notes).HasColumnName("Notes").HasColumnType("nvarchar(500)").HasMaxLength(500);

        builder.Property(x => x.OrderNumber).HasColumnName("OrderNumber").HasColumnType("nvarchar(200)").HasMaxLength(200);

        builder.Property(x => x.OrgUnitPath).HasColumnName("OrgUnitPath").HasColumnType("nvarchar(500)").HasMaxLength(500);

        builder.Property(x => x.OsVersion).HasColumnName("OsVersion").HasColumnType("nvarchar(50)").HasMaxLength(50);

        builder.Property(x => x.PlatformVersion).HasColumnName("PlatformVersion").HasColumnType("nvarchar(100)").HasMaxLength(100);

        builder.Property(x => x.SerialNumber).HasColumnName("SerialNumber").HasColumnType("nvarchar(50)").HasMaxLength(50);

        builder.Property(x => x.Status).HasColumnName("Status").HasColumnType("nvarchar(50)").HasMaxLength(50);

        builder.Property(x => x.SupportEndDate).HasColumnName("SupportEndDate").HasColumnType("datetime");

        builder.Property(x => x.SystemRamTotal).HasColumnName("SystemRamTotal").HasColumnType("bigint");

        // No column type is given, so the provider picks one from the property's CLR type.
        builder.Property(x => x.WillAutoRenew).HasColumnName("WillAutoRenew");

        builder.Property(x => x.LastChanged).HasColumnName("LastChanged").HasColumnType("datetime").IsRequired();

        // WithOne() has no argument because the child type exposes no navigation back, and each
        // child's ChromeOsId holds the parent's key.
        builder.HasMany(x => x.Volumes).WithOne().HasForeignKey(x => x.ChromeOsId);

        builder.HasMany(x => x.ActiveTimeRanges).WithOne().HasForeignKey(x => x.ChromeOsId);

        builder.HasMany(x => x.RecentUsers).WithOne().HasForeignKey(x => x.ChromeOsId);

        builder.HasMany(x => x.ChromeOsTpms).WithOne().HasForeignKey(x => x.ChromeOsId);

        // No inverse or foreign key is given, so EF Core conventions decide both for this
        // reference.
        builder.HasOne(x => x.Asset);
    }
}
