using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Recognition
{
    /// <summary>
    /// The recognition queue, which SystemRecognitionQueueRepository queries. Its table stands under EF's convention
    /// name, as the database script and its procedures
    /// InsertIntoAssetRecognitionQueue/InsertIntoAssetRecognitionMacQueue have it.
    /// </summary>
    public class SystemRecognitionQueueMap : IEntityTypeConfiguration<SystemRecognitionQueue>
    {
        public void Configure(EntityTypeBuilder<SystemRecognitionQueue> builder)
        {
            builder.ToTable("SystemRecognitionQueue");
            builder.HasKey(q => q.Id);
            builder.Property(q => q.Id).ValueGeneratedOnAdd();
            builder.Property(q => q.MacAddress).HasMaxLength(50);
            builder.Ignore(q => q.IsFromInventoryList);
            builder.Property(q => q.DateAdded).HasColumnType("datetime");
        }
    }
}
