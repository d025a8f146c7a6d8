/*
 * Entity Framework 6 fluent configuration that sets how the ExtendedDisplay entity is stored: the
 * table and schema, the key, and for each mapped property its column name, SQL type, length or
 * precision and whether NULL is allowed. The parameterless constructor passes a default schema to
 * the schema constructor, so every mapping step lives in one place. Nothing is applied until an
 * instance is added to a DbModelBuilder's configurations before the model is built. EF then caches
 * the built model, so edits here take effect only when the model is built again.
 */
using PrineMex.Domain;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;


namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// All the fluent calls run in the constructor, so creating an instance is what records the
    /// mapping. ToTable, HasKey, Property and HasRequired are inherited from
    /// EntityTypeConfiguration.
    /// </summary>
    public class ExtendedDisplayMap : EntityTypeConfiguration<ExtendedDisplay>
    {
        /// <summary>
        /// This maps the Minimum information about 'ExtendedDisplay' with the database table.
        /// </summary>
        public ExtendedDisplayMap()
            : this("lsw")
        {
        }

        /// <summary>
        /// This maps the Minimum information about 'ExtendedDisplay' with the database table with respective schema.
        /// </summary>
        /// <param name="schema">Database schema name</param>
        public ExtendedDisplayMap(string schema)
        {
            // Table & Column Mappings
            this.ToTable("ExtendedDisplay", schema);
            // Id is the only key column, so EF identifies and updates rows by this value alone.
            // Two tracked ExtendedDisplay objects with the same Id in one context conflict.
            this.HasKey(e => e.Id);
            // Identity makes the database assign the value on insert. EF leaves Id out of the
            // INSERT and copies the generated value back into the entity after SaveChanges, so an
            // Id set before saving a new entity is not stored.
            this.Property(t => t.Id)
                .HasColumnName("ID")
                .IsRequired()
                .HasColumnType("int")
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            
            // AssetID is required and is the foreign key of the relationship to Asset configured
            // at the end of the constructor, which is required and has no collection on the Asset
            // side. A saved row must point at an existing asset key. Under EF6's default
            // conventions, a required relationship deletes dependents when the principal is
            // deleted.
            this.Property(t => t.AssetId)
                .HasColumnName("AssetID")
                .IsRequired()
                .HasColumnType("int");
            
            // Precision 9 with scale 1 leaves eight digits before the point and one after. The
            // largest value is 99999999.9, and a value such as 23.85 cannot be kept exactly,
            // because only one decimal digit fits.
            this.Property(t => t.SizeInInch)
                .HasColumnName("SizeInInch")
                .IsOptional()
                .HasColumnType("decimal") //decimal(9,1)
                .HasPrecision(9,1); 
            
            // The maximum length is enforced by EF validation during SaveChanges. A 21-character
            // string raises a validation exception before any SQL is sent.
            this.Property(t => t.MaxResolution)
                .HasColumnName("MaxResolution")
                .IsOptional()
                .HasColumnType("nvarchar") //nvarchar(20)
                .HasMaxLength(20);
            
            this.Property(t => t.AspectRatio)
                .HasColumnName("AspectRatio")
                .IsOptional()
                .HasColumnType("nvarchar") //nvarchar(20)
                .HasMaxLength(20);
            
            this.Property(t => t.ResponseTimeInMs)
                .HasColumnName("ResponseTimeInMs")
                .IsOptional()
                .HasColumnType("decimal") //decimal(9,1)
                .HasPrecision(9,1); 
            
            // Limited to 50 characters and checked on save, like the other nvarchar(50) columns.
            this.Property(t => t.HDType)
                .HasColumnName("HDType")
                .IsOptional()
                .HasColumnType("nvarchar") //nvarchar(50)
                .HasMaxLength(50);
            
            this.Property(t => t.DisplayTech)
                .HasColumnName("DisplayTech")
                .IsOptional()
                .HasColumnType("nvarchar") //nvarchar(50)
                .HasMaxLength(50);
            
            // RefreshRate is one of the few required measurements, so its column is NOT NULL when
            // EF creates the schema.
            this.Property(t => t.RefreshRate)
                .HasColumnName("RefreshRate")
                .IsRequired()
                .HasColumnType("decimal") //decimal(9,1)
                .HasPrecision(9,1); 
            
            this.Property(t => t.Panel)
                .HasColumnName("Panel")
                .IsOptional()
                .HasColumnType("nvarchar") //nvarchar(50)
                .HasMaxLength(50);
            
            this.Property(t => t.HeightinCm)
                .HasColumnName("HeightinCm")
                .IsOptional()
                .HasColumnType("decimal") //decimal(9,1)
                .HasPrecision(9,1); 
            
            this.Property(t => t.WidthInCm)
                .HasColumnName("WidthInCm")
                .IsOptional()
                .HasColumnType("decimal") //decimal(9,1)
                .HasPrecision(9,1); 
            
            this.Property(t => t.DiagonalInCm)
                .HasColumnName("DiagonalInCm")
                .IsOptional()
                .HasColumnType("decimal") //decimal(9,1)
                .HasPrecision(9,1); 
            
            // Bit columns hold 0 or 1, which are read as false or true. Being optional, they may
            // also be NULL.
            this.Property(t => t.HasSpeakers)
                .HasColumnName("HasSpeakers")
                .IsOptional()
                .HasColumnType("bit");
            
            this.Property(t => t.HasCamera)
                .HasColumnName("HasCamera")
                .IsOptional()
                .HasColumnType("bit");
            
            this.Property(t => t.HasUsbHub)
                .HasColumnName("HasUsbHub")
                .IsOptional()
                .HasColumnType("bit");
            
            this.Property(t => t.UsbUpstream)
                .HasColumnName("UsbUpstream")
                .IsOptional()
                .HasColumnType("nvarchar") //nvarchar(50)
                .HasMaxLength(50);
            
            // Count columns are plain int with no range limits here, so negative numbers are not
            // rejected by this mapping.
            this.Property(t => t.NrOfUsbUpstream)
                .HasColumnName("NrOfUsbUpstream")
                .IsOptional()
                .HasColumnType("int");
            
            // The property name and the column name differ here. LINQ queries use
            // UsbTypeADownstream, while raw SQL against the table must use NrOfUsbTypeADownstream.
            this.Property(t => t.UsbTypeADownstream)
                .HasColumnName("NrOfUsbTypeADownstream")
                .IsOptional()
                .HasColumnType("int");
            
            this.Property(t => t.NrOfVGA)
                .HasColumnName("NrOfVGA")
                .IsOptional()
                .HasColumnType("int");
            
            this.Property(t => t.NrOfDVI)
                .HasColumnName("NrOfDVI")
                .IsOptional()
                .HasColumnType("int");
            
            this.Property(t => t.NrOfHdmi)
                .HasColumnName("NrOfHdmi")
                .IsOptional()
                .HasColumnType("int");
            
            this.Property(t => t.HDMIVersion)
                .HasColumnName("HDMIVersion")
                .IsOptional()
                .HasColumnType("nvarchar") //nvarchar(50)
                .HasMaxLength(50);
            
            this.Property(t => t.NumberOfDisplayPorts)
                .HasColumnName("NumberOfDisplayPorts")
                .IsOptional()
                .HasColumnType("int");
            
            this.Property(t => t.DisplayPortVersion)
                .HasColumnName("DisplayPortVersion")
                .IsOptional()
                .HasColumnType("nvarchar") //nvarchar(50)
                .HasMaxLength(50);
            
            // Twenty-character text limit, validated on save like the other string columns.
            this.Property(t => t.EnergyClass)
                .HasColumnName("EnergyClass")
                .IsOptional()
                .HasColumnType("nvarchar") //nvarchar(20)
                .HasMaxLength(20);
            
            // Uses the same one-decimal precision as the other measurement columns, so extra
            // decimals cannot be stored.
            this.Property(t => t.SDRPer1000u)
                .HasColumnName("SDRPer1000u")
                .IsOptional()
                .HasColumnType("decimal") //decimal(9,1)
                .HasPrecision(9,1); 
            
            this.Property(t => t.AverageWattUsage)
                .HasColumnName("AverageWattUsage")
                .IsOptional()
                .HasColumnType("decimal") //decimal(9,1)
                .HasPrecision(9,1); 
            
            this.Property(t => t.StandByWattUsage)
                .HasColumnName("StandByWattUsage")
                .IsOptional()
                .HasColumnType("decimal") //decimal(9,1)
                .HasPrecision(9,1); 
            
            this.Property(t => t.MaxWattUsage)
                .HasColumnName("MaxWattUsage")
                .IsOptional()
                .HasColumnType("decimal") //decimal(9,1)
                .HasPrecision(9,1); 
            
            this.Property(t => t.WattUsageWhenOff)
                .HasColumnName("WattUsageWhenOff")
                .IsOptional()
                .HasColumnType("decimal") //decimal(9,1)
                .HasPrecision(9,1); 
            
            this.Property(t => t.WattPowerSave)
                .HasColumnName("WattPowerSave")
                .IsOptional()
                .HasColumnType("decimal") //decimal(9,1)
                .HasPrecision(9,1); 
            
            // Voltage is stored as text up to 50 characters, so the database compares and sorts it
            // as a string, not as a number.
            this.Property(t => t.ACVoltage)
                .HasColumnName("ACVoltage")
                .IsOptional()
                .HasColumnType("nvarchar") //nvarchar(50)
                .HasMaxLength(50);
            
            // Frequency is also text, so a range filter on it in a query compares strings
            // character by character.
            this.Property(t => t.ACFreqInHz)
                .HasColumnName("ACFreqInHz")
                .IsOptional()
                .HasColumnType("nvarchar") //nvarchar(50)
                .HasMaxLength(50);
            
            this.Property(t => t.CurrentInA)
                .HasColumnName("CurrentInA")
                .IsOptional()
                .HasColumnType("decimal") //decimal(9,1)
                .HasPrecision(9,1); 
            
            // LastChanged is a required SQL datetime, whose range starts in the year 1753. An
            // unset DateTime (year 1) cannot be stored, so the insert or update fails unless the
            // value is set first.
            this.Property(t => t.LastChanged)
                .HasColumnName("LastChanged")
                .IsRequired()
                .HasColumnType("datetime");

            // Relationships
            this.HasRequired(t => t.Asset)
                .WithMany()
                .HasForeignKey(t => t.AssetId);
        }
    } // End of class
} // End of namespace
