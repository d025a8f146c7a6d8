/*
 * Configures how Entity Framework Core stores DeviceFingerPrint entities in the
 * Recognition.DeviceFingerPrint table, with the key generated on insert and most columns required.
 */
using PrineMex.Domain.Recognition;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Recognition
{
    public class DeviceFingerPrintMap : IEntityTypeConfiguration<DeviceFingerPrint>
    {
        public DeviceFingerPrintMap()
        {
        }

        public void Configure(EntityTypeBuilder<DeviceFingerPrint> builder)
        {
            builder.ToTable("DeviceFingerPrint", "Recognition");
            builder.HasKey(p => p.Id);
            builder.Property(p => p.Id).IsRequired().ValueGeneratedOnAdd();
            builder.Property(p => p.MacAddress).IsRequired().HasColumnType("VARCHAR(20)").HasMaxLength(20);
            builder.Property(p => p.Protocol).IsRequired();
            builder.Property(p => p.MessageType).IsRequired();
            builder.Property(p => p.DataInternal).HasColumnName("Data").HasColumnType("VARCHAR(20)").IsRequired().HasMaxLength(int.MaxValue);
            // Data is left out of the model, so the table's Data column is read and written only
            // through DataInternal.
            builder.Ignore(p => p.Data);
            builder.Property(p => p.IsDirty).IsRequired();
            builder.Property(p => p.DeviceId);
            // DATETIME2(0) keeps whole seconds, so fractional seconds of LastChanged are not
            // stored.
            builder.Property(p => p.LastChanged).HasColumnType("DATETIME2(0)").IsRequired();
        }
    }
}
