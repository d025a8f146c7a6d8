/*
 * Maps the IomtDevice entity onto the dbo.IomtDevices table for Entity Framework Core, fixing each
 * property's column name, SQL type, length and nullability. EF Core runs Configure while building
 * the model, not per query, so edits here change the schema that migrations produce.
 */
using PrineMex.Domain.IoMT;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace PrineMex.DL.Mappings.IoMT;
public class IomtDeviceMap : IEntityTypeConfiguration<IomtDevice> {
	public IomtDeviceMap () { }
	public void Configure (EntityTypeBuilder<IomtDevice> builder) {
		_ = builder.ToTable ("IomtDevices", "dbo");
		_ = builder.HasKey (t => t.Id);
		// The key property Id is stored in column IomtDeviceId, and ValueGeneratedOnAdd makes the
		// database supply it on insert, so new entities should leave Id at its default.
		_ = builder.Property (t => t.Id).HasColumnName ("IomtDeviceId").IsRequired ().ValueGeneratedOnAdd ();
		// Besides the key, only DeviceUnique, ScanServer, IPAddress and RecognitionDate are NOT
		// NULL, and every other column below accepts null. Explicit varchar types are non-Unicode,
		// and HasMaxLength keeps the model's length metadata equal to the declared size.
		_ = builder.Property (t => t.DeviceUnique).HasColumnType ("varchar(150)").HasMaxLength (150).IsRequired ();
		_ = builder.Property (t => t.ScanServer).HasColumnType ("varchar(100)").HasMaxLength (100).IsRequired ();
		// The property name Ipaddress is stored under the differently cased column IPAddress.
		_ = builder.Property (t => t.Ipaddress).HasColumnName ("IPAddress").HasColumnType ("varchar(100)").HasMaxLength (100).IsRequired ();
		_ = builder.Property (t => t.DeviceName).HasColumnType ("varchar(100)").HasMaxLength (100).IsRequired (false);
		_ = builder.Property (t => t.MacAddress).HasColumnType ("varchar(20)").HasMaxLength (20).IsRequired (false);
		// SQL Server datetime, not datetime2, stores values with coarser precision and a narrower
		// range.
		_ = builder.Property (t => t.RecognitionDate).HasColumnType ("datetime").IsRequired ();
		_ = builder.Property (t => t.Rank).HasColumnType ("int").IsRequired (false);
		_ = builder.Property (t => t.RecogType).HasColumnType ("varchar(64)").HasMaxLength (64).IsRequired (false);
		_ = builder.Property (t => t.MacVendor).HasColumnType ("varchar(64)").HasMaxLength (64).IsRequired (false);
		_ = builder.Property (t => t.Model).HasColumnType ("varchar(64)").HasMaxLength (64).IsRequired (false);
		_ = builder.Property (t => t.OsName).HasColumnType ("varchar(64)").HasMaxLength (64).IsRequired (false);
		_ = builder.Property (t => t.OsBuild).HasColumnType ("varchar(64)").HasMaxLength (64).IsRequired (false);
		_ = builder.Property (t => t.OsVersion).HasColumnType ("varchar(64)").HasMaxLength (64).IsRequired (false);
		_ = builder.Property (t => t.Brand).HasColumnType ("varchar(64)").HasMaxLength (64).IsRequired (false);
		_ = builder.Property (t => t.Type).HasColumnType ("varchar(64)").HasMaxLength (64).IsRequired (false);
		_ = builder.Property (t => t.TypeName).HasColumnType ("varchar(64)").HasMaxLength (64).IsRequired (false);
		_ = builder.Property (t => t.TypeGroupName).HasColumnType ("varchar(64)").HasMaxLength (64).IsRequired (false);
		_ = builder.Property (t => t.Serial).HasColumnType ("varchar(100)").HasMaxLength (100).IsRequired (false);
		// These four identifier columns are nullable bigint, and this mapping declares no
		// relationships for them.
		_ = builder.Property (t => t.TypeId).HasColumnType ("bigint").IsRequired (false);
		_ = builder.Property (t => t.BrandId).HasColumnType ("bigint").IsRequired (false);
		_ = builder.Property (t => t.ModelId).HasColumnType ("bigint").IsRequired (false);
		_ = builder.Property (t => t.OsId).HasColumnType ("bigint").IsRequired (false);
		_ = builder.Property (t => t.HwCpe).HasColumnType ("varchar(200)").HasMaxLength (200).IsRequired (false);
		_ = builder.Property (t => t.FwCpe).HasColumnType ("varchar(200)").HasMaxLength (200).IsRequired (false);
		_ = builder.Property (t => t.OsCpe).HasColumnType ("varchar(200)").HasMaxLength (200).IsRequired (false);
		_ = builder.Property (t => t.SpecificType).HasColumnType ("varchar(64)").HasMaxLength (64).IsRequired (false);
		_ = builder.Property (t => t.SpecificTypeName).HasColumnType ("varchar(64)").HasMaxLength (64).IsRequired (false);
		// AssetId is a nullable int, narrower than the bigint identifiers above. HasColumnName
		// repeats the property name, so the column keeps that name.
		_ = builder.Property (t => t.AssetId).HasColumnName ("AssetId").HasColumnType ("int").IsRequired (false);
	}
}
