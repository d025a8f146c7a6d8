/*
 * Configures how Entity Framework Core stores LinuxGraphicsCard entities in dbo.LinuxGraphicsCard.
 * Each card belongs to one asset through a required AssetId foreign key, and the asset has no list
 * of cards to navigate back through. The descriptive text fields are optional and capped at 200
 * characters, while the change time is required and stored as datetime.
 */
using PrineMex.Domain;
using PrineMex.Domain.Linux;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Linux
{
    public class LinuxGraphicsCardMap : IEntityTypeConfiguration<LinuxGraphicsCard>
    {
        public LinuxGraphicsCardMap()
        {
        }

        public void Configure(EntityTypeBuilder<LinuxGraphicsCard> builder)
        {
            builder.ToTable("LinuxGraphicsCard", "dbo");
            builder.HasKey(p => p.Id);
            // The key stays Id in code but is read from and written to the GraphicCardId column,
            // so raw SQL must use that column name.
            builder.Property(p => p.Id)
                .HasColumnName("GraphicCardId")
                .IsRequired(true)
                .ValueGeneratedOnAdd()
                ;
            builder.Property(p => p.AssetId)
                .IsRequired(true)
                ;
            // WithMany() with no argument lets one asset have many cards without a collection
            // property on the asset; because AssetId is required, every card must point at an
            // existing asset.
            builder.HasOne(p => p.Asset).WithMany()
                .HasForeignKey(p => p.AssetId)
                ;
            builder.Property<string?>(p => p.Name)
                .IsRequired(false)
                .HasMaxLength(200)
                ;
            builder.Property<string?>(p => p.Manufacturer)
                .IsRequired(false)
                .HasMaxLength(200)
                ;
            builder.Property<string?>(p => p.Type)
                .IsRequired(false)
                .HasMaxLength(200)
                ;
            builder.Property<string?>(p => p.DeviceId)
                .IsRequired(false)
                .HasMaxLength(200)
                ;

            // On SQL Server, datetime holds values only from 1753 on, so DateTime.MinValue can't
            // be saved here.
            builder.Property(p => p.LastChanged)
                .IsRequired(true)
                .HasColumnType("datetime")
                ;
            builder.Property<string?>(p => p.SubsystemName)
                .IsRequired(false)
                .HasMaxLength(200)
                ;
            builder.Property<string?>(p => p.SubsystemManufacturer)
                .IsRequired(false)
                .HasMaxLength(200)
                ;
            // The card's PCI slot (lspci's Slot): the Linux scan's save matches stored cards by it.
            builder.Property<string?>(p => p.PciSlot)
                .IsRequired(false)
                .HasMaxLength(200)
                ;
        }
    }
}
