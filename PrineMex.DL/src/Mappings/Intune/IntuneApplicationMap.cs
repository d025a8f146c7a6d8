/*
 * Maps IntuneApplication to the Common.IntuneApplication table with a key generated by the
 * database, requiring the Intune identifier and display name while letting version, size and
 * device count be null; the managed device list is not stored here.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Intune;

namespace PrineMex.DL.Mappings.Intune
{
    public class IntuneApplicationMap : IEntityTypeConfiguration<IntuneApplication>
    {
        public IntuneApplicationMap()
        {
        }

        public void Configure(EntityTypeBuilder<IntuneApplication> builder)
        {
            builder.ToTable("IntuneApplication", "Common");
            builder.HasKey(p => p.Id);
            builder.Property(p => p.Id).IsRequired().ValueGeneratedOnAdd();
            // IntuneId and DisplayName are the only required text columns, capped at 100 and 255
            // characters.
            builder.Property(p => p.IntuneId).HasColumnType("nvarchar").IsRequired().HasMaxLength(100);
            builder.Property(p => p.DisplayName).HasColumnType("nvarchar").IsRequired().HasMaxLength(255);
            builder.Property(p => p.Version).HasColumnType("nvarchar").IsRequired(false).HasMaxLength(100);
            // Sizes are stored as 64-bit bigint, so values beyond the int range of about 2 GB
            // still fit.
            builder.Property(p => p.SizeInByte).HasColumnType("bigint").IsRequired(false);
            builder.Property(p => p.DeviceCount).IsRequired(false);
            // The device link is mapped from IntuneDevice without an inverse, so this list is not stored.
            builder.Ignore(p => p.ManagedDevices);
        }
    }
}
