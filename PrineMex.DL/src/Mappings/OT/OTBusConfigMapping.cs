/*
 * Tells Entity Framework Core how BusConfig is stored: in the BusConfig table of the Network
 * schema, with its key, column types and which fields may be null. It also links each BusConfig to
 * many Modules through each module's BusConfigId, so deleting a bus config row also deletes its
 * modules.
 */
using System;
using PrineMex.Domain.OT;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.OT;

public class OTBusConfigMapping : IEntityTypeConfiguration<BusConfig>
{
    public OTBusConfigMapping()
    { }

    public void Configure(EntityTypeBuilder<BusConfig> builder)
    {
        builder.ToTable("BusConfig", "Network");

        builder.HasKey(e => e.Id);
        // The database never generates this key, so each BusConfig needs its Id set before it is
        // saved.
        builder.Property(e => e.Id).HasColumnType("eust").IsRequired().ValueGeneratedNever();

        builder.Property(e => e.ModuleId).HasColumnType("eust").IsRequired(false);
        builder.Property(e => e.MainModuleId).HasColumnType("eust").IsRequired(false);
        builder.Property(e => e.Index).IsRequired();
        builder.Property(e => e.Name).HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
        builder.Property(e => e.Type).IsRequired(false);
        builder.Property(e => e.MaxSize).IsRequired();
        builder.Property(e => e.ModuleStartIndex).IsRequired();

        // Configure relationships
        builder.HasMany(e => e.Modules)
            .WithOne()
            .HasForeignKey(e => e.BusConfigId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
