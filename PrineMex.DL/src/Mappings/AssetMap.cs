/*
 * Maps the Asset entity onto the ASSETS table for Entity Framework Core, fixing its key, column
 * names, SQL types, lengths, precisions and which columns are nullable, and links four child
 * collections to it by foreign key. EF Core calls Configure once while it builds the model, and
 * the result is cached. Only this mapping decides how Asset values are read and written here, so a
 * property with no Ignore call and no matching column breaks queries at runtime.
 */
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings;

/// <summary>
/// The class holds no state, so one instance can configure any number of model builds.
/// </summary>
public class AssetMap : IEntityTypeConfiguration<Asset>
{
    /// <summary>
    /// EF Core's ApplyConfigurationsFromAssembly only creates configuration classes that have a
    /// parameterless constructor. This one sets nothing.
    /// </summary>
    public AssetMap()
    {
    }
    /// <summary>
    /// Each call on the builder adds to the same model metadata, so the order of the calls does not
    /// change the result. Properties left out here are still mapped by convention to a column with
    /// the same name.
    /// </summary>
    public void Configure(EntityTypeBuilder<Asset> builder)
    {
        // PerformanceLastScanDate has no column; AssetRepository.SetLastPerformanceScanDate (uncalled) can't store it.
        builder.Ignore(t => t.PerformanceLastScanDate);
        // The table name is set explicitly, so renaming the entity class does not change the table
        // it reads from.
        builder.ToTable("ASSETS");
        // Id is the only key column. Every other property here is plain data or a foreign-key
        // target.
        builder.HasKey(t => t.Id);

        // Id is stored in the AssetID column. Because its value is generated on add, EF Core
        // leaves a default Id out of the INSERT and reads the database's value back into the
        // entity after SaveChanges.
        builder.Property(t => t.Id)
            .HasColumnName("AssetID")
            .IsRequired()
            .ValueGeneratedOnAdd();

        // For clarity, put non-primary key mappings after primary key mappings
        builder.Property(t => t.AssetUnique)
            .HasColumnType("nvarchar")
            .IsRequired(false)
            .HasMaxLength(150);

        builder.Property(t => t.Domain)
            .HasColumnType("nvarchar")
            .IsRequired(false)
            .HasMaxLength(150);

        builder.Property(t => t.Username)
            .HasColumnType("nvarchar")
            .IsRequired(false)
            .HasMaxLength(150);

        builder.Property(t => t.Userdomain)
            .HasColumnType("nvarchar")
            .IsRequired(false)
            .HasMaxLength(150);

        builder.Property(t => t.FQDN)
            .HasColumnType("nvarchar")
            .IsRequired(false)
            .HasMaxLength(512);

        // IPAddress is stored as non-Unicode text. The separate IPNumeric column below holds a
        // whole number, since precision (18, 0) leaves no decimal places.
        builder.Property(t => t.IPAddress)
            .HasColumnType("varchar")
            .IsRequired(false)
            .IsUnicode(false)
            .HasMaxLength(100);

        builder.Property(t => t.IPNumeric)
            .HasColumnType("numeric")
            .IsRequired(false)
            .HasPrecision(18, 0);

        builder.Property(t => t.SiteID)
            .HasColumnType("numeric")
            .IsRequired(false)
            .HasPrecision(18, 0);

        builder.Property(t => t.Scanserver)
            .HasColumnType("nvarchar")
            .IsRequired(false)
            .HasMaxLength(150);

        builder.Property(t => t.OScode)
            .HasColumnType("varchar")
            .IsRequired(false)
            .IsUnicode(false)
            .HasMaxLength(50);

        builder.Property(t => t.SP)
            .HasColumnType("numeric")
            .IsRequired(false)
            .HasPrecision(18, 0);

        builder.Property(t => t.Description)
            .HasColumnType("nvarchar")
            .IsRequired(false)
            .HasMaxLength(450);

        // The lock flags and a few other fields set no column type, so EF Core derives the SQL
        // type from each property's CLR type.
        builder.Property(t => t.Descriptionlock)
            .IsRequired(false);

        // Calling IsRequired() makes the column NOT NULL, so saving an Asset that has no AssetName
        // fails in the database.
        builder.Property(t => t.Assettype)
            .IsRequired();

        builder.Property(t => t.AssetTypeLock)
            .IsRequired(false);

        builder.Property(t => t.AssetName)
            .HasColumnType("nvarchar")
            .IsRequired()
            .HasMaxLength(200);

        builder.Property(t => t.AssetNameLock)
            .IsRequired(false);

        builder.Property(t => t.Mac)
            .HasColumnType("varchar")
            .IsRequired(false)
            .IsUnicode(false)
            .HasMaxLength(20);

        // The timestamp columns use SQL datetime, not datetime2, so stored values follow
        // datetime's range and precision.
        builder.Property(t => t.Firstseen)
            .HasColumnType("datetime")
            .IsRequired(false);

        builder.Property(t => t.Lastseen)
            .HasColumnType("datetime")
            .IsRequired(false);

        builder.Property(t => t.Lasttried)
            .HasColumnType("datetime")
            .IsRequired(false);

        builder.Property(t => t.Lasttriggered)
            .HasColumnType("datetime")
            .IsRequired(false);

        builder.Property(t => t.LastScheduled)
            .HasColumnType("datetime")
            .IsRequired(false);

        builder.Property(t => t.LastActiveScan)
            .HasColumnType("datetime")
            .IsRequired(false);

        builder.Property(t => t.LastIPScan)
            .HasColumnType("datetime")
            .IsRequired(false);

        builder.Property(t => t.LastBriviVel)
            .HasColumnType("datetime")
            .IsRequired(false);

        builder.Property(t => t.LastSaved)
            .HasColumnType("datetime")
            .IsRequired(false);

        builder.Property(t => t.LastPerformanceScan)
            .HasColumnType("datetime")
            .IsRequired(false);

        builder.Property(t => t.Uptime)
            .HasColumnType("numeric")
            .IsRequired(false)
            .HasPrecision(18, 0);

        builder.Property(t => t.Memory)
            .HasColumnType("numeric")
            .IsRequired(false)
            .HasPrecision(18, 0);

        builder.Property(t => t.NrProcessors)
            .HasColumnType("numeric")
            .IsRequired(false)
            .HasPrecision(18, 0);

        builder.Property(t => t.Processor)
            .HasColumnType("nvarchar")
            .IsRequired(false)
            .HasMaxLength(255);

        builder.Property(t => t.ServiceVersion)
            .HasColumnType("nvarchar")
            .IsRequired(false)
            .HasMaxLength(50);

        builder.Property(t => t.BriviVelVersion)
            .HasColumnType("nvarchar")
            .IsRequired(false)
            .HasMaxLength(50);

        builder.Property(t => t.lastWorkgroupScan)
            .HasColumnType("datetime")
            .IsRequired(false);

        // LocationID, ManualMAC, ScannedBy and CreatedBy are marked required, so their columns
        // reject nulls on insert.
        builder.Property(t => t.LocationID)
            .IsRequired();

        builder.Property(t => t.ManualMAC)
            .IsRequired();

        // Because LastChanged is generated on add or update, EF Core treats it as produced by the
        // database on every save and reloads it afterwards. Values assigned to it in code are not
        // what ends up stored.
        builder.Property(t => t.LastChanged)
            .HasColumnType("datetime")
            .IsRequired()
            .ValueGeneratedOnAddOrUpdate();

        builder.Property(t => t.LastLsFallBack)
            .HasColumnType("datetime")
            .IsRequired(false);

        builder.Property(t => t.BuildNumber)
            .HasColumnType("nvarchar")
            .IsRequired(false)
            .HasMaxLength(20);

        builder.Property(t => t.Version)
            .HasColumnType("nvarchar")
            .IsRequired(false)
            .HasMaxLength(20);

        builder.Property(t => t.DalteLorVersion)
            .HasColumnType("nvarchar")
            .IsRequired(false)
            .HasMaxLength(50);

        builder.Property(t => t.LastDalteLor)
            .HasColumnType("datetime")
            .IsRequired(false);

        builder.Property(t => t.LastSccmScan)
            .HasColumnType("datetime")
            .IsRequired(false);

        builder.Property(t => t.LastAssetRadarScan)
            .HasColumnType("datetime")
            .IsRequired(false);

        // HostType is the only column besides the key whose name differs from its property name.
        // Queries against the HostTypeEnum column rely on this mapping.
        builder.Property(t => t.HostType)
            .HasColumnName("HostTypeEnum")
            .IsRequired(false);

        builder.Property(t => t.ScannedBy)
            .IsRequired();

        builder.Property(t => t.CreatedBy)
            .IsRequired();

        builder.Property(t => t.CloudId)
            .HasColumnType("nvarchar")
            .HasMaxLength(128)
            .IsRequired(false);

        builder.Property(t => t.DalteLorVersionThroughRelay)
            .HasColumnType("nvarchar")
            .IsRequired(false)
            .HasMaxLength(50);

        builder.Property(t => t.LastDalteLorThroughRelay)
            .HasColumnType("datetime")
            .IsRequired(false);

        builder.Property(t => t.DalteLorVersionDirect)
            .HasColumnType("nvarchar")
            .IsRequired(false)
            .HasMaxLength(50);

        builder.Property(t => t.LastDalteLorDirect)
            .HasColumnType("datetime")
            .IsRequired(false);

        // The three credential columns give no max length, unlike the other text columns.
        builder.Property(t => t.LastseenCredentials)
            .HasColumnType("nvarchar")
            .IsRequired(false);

        builder.Property(t => t.LasttriedCredentials)
            .HasColumnType("nvarchar")
            .IsRequired(false);

        builder.Property(t => t.LasttriggeredCredentials)
            .HasColumnType("nvarchar")
            .IsRequired(false);

        // RecognitionDeviceId is stored as a SQL uniqueidentifier, so it holds a GUID.
        builder.Property(t => t.RecognitionDeviceId)
            .HasColumnType("uniqueidentifier")
            .IsRequired(false);

        // WithOne() is called without arguments, so SnmpInfo has no navigation back to Asset. The
        // link exists only through its AssetID column.
        builder.HasMany(t => t.SnmpInfos)
               .WithOne()
               .HasForeignKey(i => i.AssetID);

        builder.HasMany(t => t.AssetMacAddresses)
               .WithOne()
               .HasForeignKey(i => i.AssetID);

        // This relationship uses the AssetId property, not AssetID, so a change to the foreign-key
        // name must match this exact spelling.
        builder.HasMany(t => t.Operatingsystems)
               .WithOne()
               .HasForeignKey(i => i.AssetId);

        // AssetCustom is configured like the collections above: one Asset owns many rows, each
        // tied to it by AssetID.
        builder.HasMany(t => t.AssetCustom)
               .WithOne()
               .HasForeignKey(i => i.AssetID);
    }
}
