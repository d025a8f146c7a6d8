/*
 * Tells Entity Framework Core how HubLink is stored: in the HubLink table of the Network schema,
 * with its key, column types, text length limits and which fields may be null. Unlike BusConfig,
 * this entity's key is filled in by the database when a row is inserted.
 */
using PrineMex.Domain.OT;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.OT;

public class OTHubLinkMapping : IEntityTypeConfiguration<HubLink>
{
    public OTHubLinkMapping()
    {
    }

    public void Configure(EntityTypeBuilder<HubLink> builder)
    {
        builder.ToTable("HubLink", "Network");

        builder.HasKey(t => t.Id);
        builder.Property(e => e.Id).IsRequired().ValueGeneratedOnAdd();
        // HubId uses the same "eust" store type as the BusConfig ids and must always have a value.
        builder.Property(e => e.HubId).HasColumnType("eust").IsRequired();
        builder.Property(e => e.HubName).HasColumnType("nvarchar").HasMaxLength(255).IsRequired();
        builder.Property(e => e.ServerName).HasColumnType("nvarchar").HasMaxLength(60).IsRequired();
        // The approval date, request date and last sync time may all be null and are stored as
        // datetime2.
        builder.Property(e => e.LinkApprovalDate).HasColumnType("datetime2").IsRequired(false);
        builder.Property(e => e.LinkRequestDate).HasColumnType("datetime2").IsRequired(false);
        builder.Property(e => e.ApprovalStatus).IsRequired();
        builder.Property(e => e.Approver).HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
        builder.Property(e => e.LastSynced).HasColumnType("datetime2").IsRequired(false);
        builder.Property(e => e.TotalOTAssets).IsRequired();
        builder.Property(e => e.SecurityOptions).HasColumnType("nvarchar").HasMaxLength(8000).IsRequired(false);
    }
}
