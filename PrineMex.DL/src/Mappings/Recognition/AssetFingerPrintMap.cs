using PrineMex.Domain.Recognition;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Recognition
{
    /// <summary>
    /// The passive fingerprints linked to an asset, which SystemRecognitionQueueRepository queries:
    /// the table the compiled model names (dbo.AssetFingerPrint), its columns in the form of the devices' DeviceFingerPrint.
    /// </summary>
    public class AssetFingerPrintMap : IEntityTypeConfiguration<AssetFingerPrint>
    {
        public void Configure(EntityTypeBuilder<AssetFingerPrint> builder)
        {
            builder.ToTable("AssetFingerPrint");
            builder.HasKey(p => p.Id);
            builder.Property(p => p.Id).IsRequired().ValueGeneratedOnAdd();
            builder.Property(p => p.AssetId).IsRequired();
            builder.Property(p => p.MacAddress).HasColumnType("VARCHAR(20)").HasMaxLength(20);
            builder.Property(p => p.Protocol).IsRequired();
            builder.Property(p => p.MessageType).IsRequired();
            builder.Property(p => p.Data).IsRequired();
            builder.Property(p => p.IsDirty).IsRequired();
            builder.Property(p => p.LastChanged).HasColumnType("DATETIME2(0)").IsRequired();
        }
    }
}
