namespace PrineMex.DL.Mappings.ExtendedDisplay
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;
    /// <summary>
    /// Maps the ExtendedDisplayUni entity onto the ExtendedDisplayUni table in the po schema,
    /// column by column. Each column name is given explicitly, so renaming a C# property does not
    /// rename its column, while renaming a column string here does.
    /// </summary>
    public class ExtendedDisplayUniMap : Microsoft.EntityFrameworkCore.IEntityTypeConfiguration<global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni> {
        /// <summary>
        /// EF Core calls this while it builds the model, which happens once per context type and is
        /// then cached. Changes here take effect only through a new model, and usually need a
        /// migration as well.
        /// </summary>
        public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni> builder) {
            builder.ToTable("ExtendedDisplayUni", "po");
            // The anonymous type has a single member, so this is a one-column key on Id, the same
            // as HasKey(p => p.Id). Adding a second member would turn it into a composite key, and
            // every foreign key that points here would need the same number of columns.
            builder.HasKey(ExtendedDisplayUni => new {
                ExtendedDisplayUni.Id
            });
            // With ValueGeneratedOnAdd, EF leaves Id out of the insert when the property still
            // holds its CLR default and reads back the value the database generated.
            builder.Property(p => p.Id).HasColumnName("id").IsRequired(true).ValueGeneratedOnAdd();
            // Precision (9, 1) allows nine digits in total, one of them after the point, so the
            // largest value is 99999999.9. A size such as 27.45 keeps only one fractional digit
            // once stored. The other decimal columns below use the same limits.
            builder.Property(p => p.SizeInInch).HasColumnName("sizeInInch").HasColumnType("decimal").IsRequired(false).HasPrecision(9, 1);
            // A varchar length of 20 is non-Unicode and also becomes the parameter size EF sends.
            // Text longer than 20 characters does not fit the column.
            builder.Property(p => p.MaxResolution).HasColumnName("maxResolution").HasColumnType("varchar").IsRequired(false).HasMaxLength(20);
            builder.Property(p => p.AspectRatio).HasColumnName("aspectRatio").HasColumnType("varchar").IsRequired(false).HasMaxLength(20);
            builder.Property(p => p.ResponseTimeInMs).HasColumnName("responseTimeInMs").HasColumnType("decimal").IsRequired(false).HasPrecision(9, 1);
            builder.Property(p => p.HDType).HasColumnName("HDType").HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
            builder.Property(p => p.DisplayTech).HasColumnName("displayTech").HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
            // RefreshRate is the only required measurement. Its column is NOT NULL, unlike the
            // other decimal columns.
            builder.Property(p => p.RefreshRate).HasColumnName("refreshRate").HasColumnType("decimal").IsRequired(true).HasPrecision(9, 1);
            builder.Property(p => p.Panel).HasColumnName("panel").HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
            builder.Property(p => p.HeightInCm).HasColumnName("heightInCm").HasColumnType("decimal").IsRequired(false).HasPrecision(9, 1);
            builder.Property(p => p.WidthInCm).HasColumnName("widthInCm").HasColumnType("decimal").IsRequired(false).HasPrecision(9, 1);
            builder.Property(p => p.DiagonalInCm).HasColumnName("diagonalInCm").HasColumnType("decimal").IsRequired(false).HasPrecision(9, 1);
            // No column type is given for the flags, so the provider picks one from the CLR type
            // of each property.
            builder.Property(p => p.HasSpeakers).HasColumnName("hasSpeakers").IsRequired(false);
            builder.Property(p => p.HasCamera).HasColumnName("hasCamera").IsRequired(false);
            builder.Property(p => p.HasUsbHub).HasColumnName("hasUsbHub").IsRequired(false);
            builder.Property(p => p.UsbUpstream).HasColumnName("usbUpstream").HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
            // The port counts likewise take their column type from the provider.
            builder.Property(p => p.NrOfUsbUpstream).HasColumnName("nrOfUsbUpstream").IsRequired(false);
            builder.Property(p => p.UsbTypeADownstream).HasColumnName("usbTypeADownstream").IsRequired(false);
            builder.Property(p => p.NrOfVGA).HasColumnName("nrOfVGA").IsRequired(false);
            builder.Property(p => p.NrOfDVI).HasColumnName("nrOfDVI").IsRequired(false);
            builder.Property(p => p.NrOfHdmi).HasColumnName("nrOfHdmi").IsRequired(false);
            builder.Property(p => p.HDMIVersion).HasColumnName("HDMIVersion").HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
            builder.Property(p => p.NumberOfDisplayPorts).HasColumnName("numberOfDisplayPorts").IsRequired(false);
            builder.Property(p => p.DisplayPortVersion).HasColumnName("displayPortVersion").HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
            builder.Property(p => p.EnergyClass).HasColumnName("energyClass").HasColumnType("varchar").IsRequired(false).HasMaxLength(20);
            builder.Property(p => p.SDRPer1000u).HasColumnName("SDRPer1000u").HasColumnType("decimal").IsRequired(false).HasPrecision(9, 1);
            builder.Property(p => p.AverageWattUsage).HasColumnName("averageWattUsage").HasColumnType("decimal").IsRequired(false).HasPrecision(9, 1);
            builder.Property(p => p.StandByWattUsage).HasColumnName("standByWattUsage").HasColumnType("decimal").IsRequired(false).HasPrecision(9, 1);
            builder.Property(p => p.MaxWattUsage).HasColumnName("maxWattUsage").HasColumnType("decimal").IsRequired(false).HasPrecision(9, 1);
            builder.Property(p => p.WattUsageWhenOff).HasColumnName("wattUsageWhenOff").HasColumnType("decimal").IsRequired(false).HasPrecision(9, 1);
            builder.Property(p => p.WattPowerSave).HasColumnName("wattPowerSave").HasColumnType("decimal").IsRequired(false).HasPrecision(9, 1);
            builder.Property(p => p.ACVoltage).HasColumnName("ACVoltage").HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
            builder.Property(p => p.ACFreqInHz).HasColumnName("ACFreqInHz").HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
            builder.Property(p => p.CurrentInA).HasColumnName("currentInA").HasColumnType("decimal").IsRequired(false).HasPrecision(9, 1);
            // CreationDate is required, and the datetime column type is fixed here rather than
            // left to the provider.
            builder.Property(p => p.CreationDate).HasColumnName("creationDate").HasColumnType("datetime").IsRequired(true);
            // Model and Manufacturer are the only required text columns, and each allows up to 250
            // characters.
            builder.Property(p => p.Model).HasColumnName("model").HasColumnType("varchar").IsRequired(true).HasMaxLength(250);
            builder.Property(p => p.Manufacturer).HasColumnName("manufacturer").HasColumnType("varchar").IsRequired(true).HasMaxLength(250);
            // Each AssetCustom points to at most one ExtendedDisplayUni through the single column
            // ExtendedDisplayUniId, which matches the one-column key. No delete behavior is set,
            // so EF Core applies its default: cascade when the foreign key is non-nullable, and
            // clearing it otherwise.
            builder.HasMany(p => p.AssetCustoms).WithOne(p => p.ExtendedDisplayUni).HasForeignKey(AssetCustom => new {
                AssetCustom.ExtendedDisplayUniId
            });
        }
    }
}
