/*
 * Maps the SystemWarrantyQueue entity onto dbo.vSYS_SystemWarrantyQueue for Entity Framework Core,
 * with AssetId as the key.
 */
using PrineMex.Domain.Warranty;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Warranty
{
    public class SystemWarrantyQueueMap : IEntityTypeConfiguration<SystemWarrantyQueue>
    {
        public SystemWarrantyQueueMap()
        {

        }

        public void Configure(EntityTypeBuilder<SystemWarrantyQueue> builder)
        {
            builder.ToTable("vSYS_SystemWarrantyQueue", "dbo");
            builder.HasKey(t => t.AssetId);

            // Entity Framework Core never generates AssetId, so each inserted row must already
            // carry its own value.
            builder.Property(t => t.AssetId).IsRequired().ValueGeneratedNever();
            builder.Property(t => t.TimeStamp).HasColumnType("datetime").IsRequired();
            // CloudId may be null and holds up to 128 characters.
            builder.Property(t => t.CloudId).HasColumnType("nvarchar").IsRequired(false).HasMaxLength(128);
        }
    }
}
