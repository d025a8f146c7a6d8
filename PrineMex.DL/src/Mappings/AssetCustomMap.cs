/*
 * Maps the AssetCustom entity onto the dbo.tblAssetCustom table for Entity Framework Core, giving
 * each property its SQL Server column type, length limit and nullability. Configure also sets the
 * primary key and links each row to an optional ExtendedDisplayUni. Whether IsNetworkNode is
 * mapped depends on a feature toggle. That toggle is read only when the model is built, not on
 * each query.
 */
using Ralvorix.FeatureToggles;
using PrineMex.Domain;
using PrineMex.Domain.ExtendedDisplay;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Holds no state of its own: every setting is applied to the builder passed into Configure.
    /// </summary>
    public class AssetCustomMap : IEntityTypeConfiguration<AssetCustom>
    {
        /// <summary>
        /// EF Core's ApplyConfigurationsFromAssembly can only create configuration classes that
        /// have a public parameterless constructor like this one.
        /// </summary>
        public AssetCustomMap()
        {
        }

        /// <summary>
        /// Each call applies to the builder of one model, so the settings below shape every query
        /// and save for AssetCustom.
        /// </summary>
        public void Configure(EntityTypeBuilder<AssetCustom> builder)
        {
            builder.ToTable("tblAssetCustom", "dbo");

            // The row's key is its asset's AssetID (the console inserts it so); Id is the same value under
            // the entity's other name, so it is not mapped a second time.
            builder.HasKey(p => p.AssetID);
            builder.Ignore(p => p.Id);
            // ValueGeneratedNever stops EF Core from treating an integer key as a database
            // identity. AssetID must therefore be set before the entity is added, or the insert
            // sends whatever value the property holds.
            builder.Property(p => p.AssetID)
                .HasColumnName("AssetID")
                .IsRequired()
                .ValueGeneratedNever();
            // State has no column type given, so its SQL type comes from the property's CLR type
            // by convention.
            builder.Property(p => p.State)
                .IsRequired();
            // SQL Server datetime only holds dates from 1753 onward, rounded to about 3 ms. A
            // DateTime.MinValue written here fails on save, and fractional milliseconds come back
            // changed.
            builder.Property(p => p.PurchaseDate)
                .HasColumnType("datetime")
                .IsRequired(false);
            builder.Property(p => p.Warrantydate)
                .HasColumnType("datetime")
                .IsRequired(false);
            builder.Property(p => p.LastPatched)
                .HasColumnType("datetime")
                .IsRequired(false);
            builder.Property(p => p.LastFullbackup)
                .HasColumnType("datetime")
                .IsRequired(false);
            builder.Property(p => p.LastFullimage)
                .HasColumnType("datetime")
                .IsRequired(false);
            // The column type sets the database schema, and HasMaxLength gives EF Core the same
            // limit. Keeping the two numbers equal keeps parameter sizes in step with the column.
            builder.Property(p => p.OrderNumber)
                .HasColumnType("nvarchar(50)")
                .IsRequired(false)
				.HasMaxLength(50);
            // nvarchar(max) has no fixed length, so int.MaxValue stands for "unbounded" rather
            // than an actual size.
            builder.Property(p => p.Comments)
                .HasColumnType("nvarchar(max)")
                .IsRequired(false)
				.HasMaxLength(int.MaxValue);
            builder.Property(p => p.Location)
                .HasColumnType("nvarchar(300)")
                .IsRequired(false)
				.HasMaxLength(300);
            // Each Lock flag is nullable, so a null in the database is kept apart from an explicit
            // false.
            builder.Property(p => p.LocationLock)
                .IsRequired(false);
            builder.Property(p => p.Building)
                .HasColumnType("nvarchar(300)")
                .IsRequired(false)
				.HasMaxLength(300);
            builder.Property(p => p.Department)
                .HasColumnType("nvarchar(300)")
                .IsRequired(false)
				.HasMaxLength(300);
            builder.Property(p => p.Branchoffice)
                .HasColumnType("nvarchar(50)")
                .IsRequired(false)
				.HasMaxLength(50);
            builder.Property(p => p.BarCode)
                .HasColumnType("nvarchar(100)")
                .IsRequired(false)
				.HasMaxLength(100);
            builder.Property(p => p.Manufacturer)
                .HasColumnType("nvarchar(200)")
                .IsRequired(false)
				.HasMaxLength(200);
            builder.Property(p => p.ManufacturerLock)
                .IsRequired(false);
            builder.Property(p => p.Contact)
                .HasColumnType("nvarchar(300)")
                .IsRequired(false)
				.HasMaxLength(300);
            builder.Property(p => p.ContactLock)
                .IsRequired(false);
            builder.Property(p => p.Model)
                .HasColumnType("nvarchar(200)")
                .IsRequired(false)
				.HasMaxLength(200);
			builder.Property(p => p.ModelLock)
				.IsRequired(false);
			builder.Property(p => p.HttpTitle)
				.HasColumnType("nvarchar(1000)")
				.IsRequired(false)
				.HasMaxLength(1000);
			builder.Property(p => p.HttpServer)
				.HasColumnType("nvarchar(500)")
				.IsRequired(false)
				.HasMaxLength(500);
			builder.Property(p => p.HttpsServer)
				.HasColumnType("nvarchar(500)")
				.IsRequired(false)
				.HasMaxLength(500);
			builder.Property(p => p.SnmpOid)
				.HasColumnType("nvarchar(150)")
				.IsRequired(false)
				.HasMaxLength(150);
			builder.Property(p => p.SmtPheader)
				.HasColumnType("nvarchar(500)")
				.IsRequired(false)
				.HasMaxLength(500);
			builder.Property(p => p.FtPheader)
				.HasColumnType("nvarchar(500)")
				.IsRequired(false)
				.HasMaxLength(500);
			// Unlike the other dates, Lastchanged is required, so every save needs a value within
			// datetime's range.
			builder.Property(p => p.Lastchanged)
				.HasColumnType("datetime")
				.IsRequired();
			builder.Property(p => p.Serialnumber)
				.HasColumnType("nvarchar(100)")
				.IsRequired(false)
				.HasMaxLength(100);
			builder.Property(p => p.SerialNumberScanned)
				.HasColumnType("nvarchar(100)")
				.IsRequired(false)
				.HasMaxLength(100);
			builder.Property(p => p.SerialnumberLock)
				.IsRequired(false);
			// numeric(18, 0) stores whole numbers of up to 18 digits. Any fractional part sent to
			// this column does not survive the round trip.
			builder.Property(p => p.Printedpages)
				.HasColumnType("numeric(18, 0)")
				.IsRequired(false)
				.HasPrecision(18, 0);
			builder.Property(p => p.Printerstatus)
				.HasColumnType("nvarchar(100)")
				.IsRequired(false)
				.HasMaxLength(100);
			// Custom1 to Custom20 share one shape: nullable nvarchar(255). A change to one is
			// usually expected on all twenty.
			builder.Property(p => p.Custom1)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom2)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom3)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom4)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom5)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom6)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom7)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom8)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom9)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom10)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom11)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom12)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom13)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom14)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom15)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom16)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom17)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom18)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom19)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.Custom20)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
			builder.Property(p => p.DnsName)
				.HasColumnType("nvarchar(500)")
				.IsRequired(false)
				.HasMaxLength(500);
			builder.Property(p => p.SshServer)
				.HasColumnType("nvarchar(255)")
				.IsRequired(false)
				.HasMaxLength(255);
            builder.Property(p => p.PurchaseDateLock)
                .IsRequired(false);
            builder.Property(p => p.WarrantyDateLock)
                .IsRequired(false);
            builder.Property(p => p.SystemSku)
                .HasColumnType("nvarchar(200)")
                .IsRequired(false)
				.HasMaxLength(200);
            builder.Property(p => p.LockSystemSku)
                .IsRequired(false);
            builder.Property(p => p.PreventCleanup)
                .IsRequired(false);
           
            // DmidecodeError is required, unlike the nullable flags around it, so the column must
            // never receive null.
            builder.Property(p => p.DmidecodeError)
                .IsRequired(true);

			builder.Property(p => p.CouldScanNtLogEvent)
				.IsRequired(false);

			// A nullable foreign key makes the link set up at the end of Configure optional. Rows
			// with no extended display store null here.
			builder.Property(p => p.ExtendedDisplayUniId)
				.IsRequired(false);

			builder.Property(p => p.FirmwareVersion)
				.HasColumnType("nvarchar(50)")
				.IsRequired(false)
				.HasMaxLength(50);

			// Values longer than three characters do not fit nvarchar(3), and SQL Server rejects
			// them when the row is saved.
			builder.Property(p => p.VesaManufacturerCode)
				.HasColumnType("nvarchar(3)")
				.IsRequired(false)
				.HasMaxLength(3);
			
			// With the toggle on, IsNetworkNode is read and written as a nullable column. With it
			// off, the property is ignored, so no generated SQL names the column and its value is
			// never saved.
			if (FeatureTogglesProvider.IsSyncOtDataToClassicEnabled)
			{
				builder.Property(p => p.IsNetworkNode)
					.IsRequired(false);
			}
			else
			{
				builder.Ignore(p => p.IsNetworkNode);
			}
			
			
			// One ExtendedDisplayUni can list many AssetCustoms through its AssetCustoms
			// collection, joined on ExtendedDisplayUniId. No delete behaviour is set, so EF Core's
			// default for an optional relationship applies.
			builder.HasOne<ExtendedDisplayUni>(b => b.ExtendedDisplayUni)
				.WithMany(b => b.AssetCustoms)
				.HasForeignKey(b => b.ExtendedDisplayUniId);
		}
    }
}
