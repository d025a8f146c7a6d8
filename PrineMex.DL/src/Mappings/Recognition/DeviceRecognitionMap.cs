/*
 * Maps the DeviceRecognition entity onto a relational table for Entity Framework Core: when the
 * model is built, Configure sets the table and schema, the generated key, which columns accept
 * null, and the store type and length of each text, date and identifier column.
 */
using PrineMex.Domain.Recognition;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Recognition;

public class DeviceRecognitionMap : IEntityTypeConfiguration<DeviceRecognition> {
	public DeviceRecognitionMap() { }

	public void Configure(EntityTypeBuilder<DeviceRecognition> builder) {
		builder.ToTable("DEVICE_RECOGNITION", "recognition");
		builder.HasKey(q => q.Id);
		// The database assigns Id on insert, so new entities are saved without a key value and EF
		// reads the generated one back.
		builder.Property(q => q.Id).IsRequired().ValueGeneratedOnAdd();

		// Besides Id, only MacAddress, RecognitionDate and Type are required; every other property
		// maps to a nullable column.
		builder.Property(q => q.MacAddress).IsRequired().HasColumnType("nvarchar").HasMaxLength(20);
		builder.Property(q => q.RecognitionDate).IsRequired().HasColumnType("datetime");
		// Rank and Type set no column type, so the provider's default mapping for their CLR types
		// applies.
		builder.Property(q => q.Rank).IsRequired(false);
		builder.Property(q => q.RecogType).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(64);
		builder.Property(q => q.MacVendor).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(64);
		builder.Property(q => q.Model).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(64);
		builder.Property(q => q.OsName).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(64);
		builder.Property(q => q.OsBuild).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(64);
		builder.Property(q => q.OsVersion).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(64);
		builder.Property(q => q.Brand).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(64);

		builder.Property(q => q.Type).IsRequired();
		builder.Property(q => q.TypeName).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(64);
		builder.Property(q => q.TypeGroupName).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(64);
		builder.Property(q => q.Serial).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(100);

		// These identifier columns are plain nullable bigint values; this map configures no
		// relationship or index for them.
		builder.Property(q => q.TypeId).IsRequired(false).HasColumnType("bigint");
		builder.Property(q => q.BrandId).IsRequired(false).HasColumnType("bigint");
		builder.Property(q => q.ModelId).IsRequired(false).HasColumnType("bigint");
		builder.Property(q => q.OsId).IsRequired(false).HasColumnType("bigint");
		builder.Property(q => q.HwCpe).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(255);
		builder.Property(q => q.FwCpe).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(255);
		builder.Property(q => q.OsCpe).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(255);

		builder.Property(q => q.SpecificType).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(64);
		builder.Property(q => q.SpecificTypeName).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(64);
	}
}
