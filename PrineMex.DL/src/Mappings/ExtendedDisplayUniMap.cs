/*
 * Maps the ExtendedDisplayUni entity onto a SQL Server table for Entity Framework 6 Code First:
 * the table, its identity key, the column names and storage types, and which columns allow NULL.
 * The model builder applies this configuration when the model is built. It also links one display
 * record to many AssetCustom rows through their nullable ExtendedDisplayUniId foreign key, so an
 * asset can exist without a display.
 */
namespace PrineMex.DL.Mappings
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    using PrineMex.Domain;

    /// <summary>
    /// One configuration instance per schema; the table and column names are fixed in the
    /// constructor, so only the schema varies.
    /// </summary>
    public class ExtendedDisplayUniMap : EntityTypeConfiguration<ExtendedDisplayUni>
    {
        /// <summary>
        /// Chains to the schema constructor so that a plain instance targets the dbo schema.
        /// </summary>
        public ExtendedDisplayUniMap()
            : this("dbo")
        {
        }
 
        /// <summary>
        /// Every mapping call runs here, so the schema passed in decides where EF reads and writes
        /// this table.
        /// </summary>
        public ExtendedDisplayUniMap(string schema)
        {
            // The table name differs from the entity name, so this call is needed for queries to
            // find the existing table.
            ToTable("tblAssetCustomExtendedDisplayUni", schema);
            // Id is the single-column primary key used for lookups and for the AssetCustoms
            // relationship.
            HasKey(x => x.Id);

            // The database assigns the key on insert, so a new entity's Id is only set after
            // SaveChanges.
            Property(x => x.Id).HasColumnName("AssetCustomExtendedDisplayUniKey").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // decimal(9,1) keeps one fractional digit and eight integer digits. For example, 27.0
            // fits, and the largest value is 99999999.9. The other decimal measurements below use
            // the same shape.
            Property(x => x.SizeInInch).HasColumnName("SizeInInch").IsOptional().HasColumnType("decimal").HasPrecision(9, 1);
            Property(x => x.MaxResolution).HasColumnName("MaxResolution").IsOptional().HasColumnType("nvarchar").HasMaxLength(20);
            Property(x => x.AspectRatio).HasColumnName("AspectRatio").IsOptional().HasColumnType("nvarchar").HasMaxLength(20);
            Property(x => x.ResponseTimeInMs).HasColumnName("ResponseTimeInMs").IsOptional().HasColumnType("decimal").HasPrecision(9, 1);
            Property(x => x.HDType).HasColumnName("HDType").IsOptional().HasColumnType("nvarchar").HasMaxLength(50);
            Property(x => x.DisplayTech).HasColumnName("DisplayTech").IsOptional().HasColumnType("nvarchar").HasMaxLength(50);
            // Unlike the other measurements, RefreshRate is NOT NULL, so every insert must supply
            // it.
            Property(x => x.RefreshRate).HasColumnName("RefreshRate").IsRequired().HasColumnType("decimal").HasPrecision(9, 1);
            Property(x => x.Panel).HasColumnName("Panel").IsOptional().HasColumnType("nvarchar").HasMaxLength(50);
            Property(x => x.HeightInCm).HasColumnName("HeightInCm").IsOptional().HasColumnType("decimal").HasPrecision(9, 1);
            Property(x => x.WidthInCm).HasColumnName("WidthInCm").IsOptional().HasColumnType("decimal").HasPrecision(9, 1);
            Property(x => x.DiagonalInCm).HasColumnName("DiagonalInCm").IsOptional().HasColumnType("decimal").HasPrecision(9, 1);
            // The optional bit columns hold true, false or NULL, so unknown stays distinct from
            // false.
            Property(x => x.HasSpeakers).HasColumnName("HasSpeakers").IsOptional().HasColumnType("bit");
            Property(x => x.HasCamera).HasColumnName("HasCamera").IsOptional().HasColumnType("bit");
            Property(x => x.HasUsbHub).HasColumnName("HasUsbHub").IsOptional().HasColumnType("bit");
            Property(x => x.UsbUpstream).HasColumnName("UsbUpstream").IsOptional().HasColumnType("nvarchar").HasMaxLength(50);
            Property(x => x.NrOfUsbUpstream).HasColumnName("NrOfUsbUpstream").IsOptional().HasColumnType("int");
            Property(x => x.UsbTypeADownstream).HasColumnName("UsbTypeADownstream").IsOptional().HasColumnType("int");
            Property(x => x.NrOfVGA).HasColumnName("NrOfVGA").IsOptional().HasColumnType("int");
            Property(x => x.NrOfDVI).HasColumnName("NrOfDVI").IsOptional().HasColumnType("int");
            Property(x => x.NrOfHdmi).HasColumnName("NrOfHdmi").IsOptional().HasColumnType("int");
            Property(x => x.HDMIVersion).HasColumnName("HDMIVersion").IsOptional().HasColumnType("nvarchar").HasMaxLength(50);
            Property(x => x.NumberOfDisplayPorts).HasColumnName("NumberOfDisplayPorts").IsOptional().HasColumnType("int");
            Property(x => x.DisplayPortVersion).HasColumnName("DisplayPortVersion").IsOptional().HasColumnType("nvarchar").HasMaxLength(50);
            Property(x => x.EnergyClass).HasColumnName("EnergyClass").IsOptional().HasColumnType("nvarchar").HasMaxLength(20);
            Property(x => x.SDRPer1000u).HasColumnName("SDRPer1000u").IsOptional().HasColumnType("decimal").HasPrecision(9, 1);
            Property(x => x.AverageWattUsage).HasColumnName("AverageWattUsage").IsOptional().HasColumnType("decimal").HasPrecision(9, 1);
            Property(x => x.StandByWattUsage).HasColumnName("StandByWattUsage").IsOptional().HasColumnType("decimal").HasPrecision(9, 1);
            Property(x => x.MaxWattUsage).HasColumnName("MaxWattUsage").IsOptional().HasColumnType("decimal").HasPrecision(9, 1);
            Property(x => x.WattUsageWhenOff).HasColumnName("WattUsageWhenOff").IsOptional().HasColumnType("decimal").HasPrecision(9, 1);
            Property(x => x.WattPowerSave).HasColumnName("WattPowerSave").IsOptional().HasColumnType("decimal").HasPrecision(9, 1);
            Property(x => x.ACVoltage).HasColumnName("ACVoltage").IsOptional().HasColumnType("nvarchar").HasMaxLength(50);
            Property(x => x.ACFreqInHz).HasColumnName("ACFreqInHz").IsOptional().HasColumnType("nvarchar").HasMaxLength(50);
            Property(x => x.CurrentInA).HasColumnName("CurrentInA").IsOptional().HasColumnType("decimal").HasPrecision(9, 1);
            // datetime2 is required here. It also covers dates before 1753, which SQL datetime
            // rejects, so a default DateTime value can still be stored.
            Property(x => x.CreationDate).HasColumnName("CreationDate").IsRequired().HasColumnType("datetime2");
            
            // Model and Manufacturer are NOT NULL, limited to 250 characters, and are the only
            // required text columns in this table.
            Property(x => x.Model).HasColumnName("Model").IsRequired().HasColumnType("nvarchar").HasMaxLength(250);
            Property(x => x.Manufacturer).HasColumnName("Manufacturer").IsRequired().HasColumnType("nvarchar").HasMaxLength(250);

            // Navigation properties
            HasMany(t => t.AssetCustoms).WithOptional(t => t.ExtendedDisplayUni).HasForeignKey(t => t.ExtendedDisplayUniId);
        }
    }
}
