/*
 * Maps the NetworkDiscoveryMigration entity onto the lec.tblNetworkDiscoveryMigration table, keyed
 * by a GUID, with SQL column types for its fields and a one-to-many link to its history records.
 */
using PrineMex.Domain.Lec;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Lec;

public class NetworkDiscoveryMigrationMap : IEntityTypeConfiguration<NetworkDiscoveryMigration>
{
    public NetworkDiscoveryMigrationMap()
    {
    }

    public void Configure(EntityTypeBuilder<NetworkDiscoveryMigration> builder)
    {
        builder.ToTable("tblNetworkDiscoveryMigration", "lec");
        builder.HasKey(item => item.NetworkDiscoveryMigrationId);
        builder.Property(item => item.NetworkDiscoveryMigrationId).HasColumnType("uniqueidentifier").IsRequired();
        // Of the text columns, only CloudLinkingToken is marked required here.
        builder.Property(item => item.CloudLinkingToken).HasColumnType("varchar").IsRequired();
        builder.Property(item => item.OnPremVersion).HasColumnType("varchar");
        builder.Property(item => item.NetworkDiscoveryVersion).HasColumnType("varchar");
        builder.Property(item => item.Status).HasColumnType("varchar");
        builder.Property(item => item.Started).HasColumnType("datetime");
        builder.Property(item => item.Ended).HasColumnType("datetime");
        // Progress gets no explicit column type, so the provider picks one from its CLR type.
        builder.Property(item => item.Progress);
        // Each history row points back to its migration through its own
        // NetworkDiscoveryMigrationId foreign key.
        builder
            .HasMany(item => item.NetworkDiscoveryMigrationHistories)
            .WithOne(item => item.NetworkDiscoveryMigration)
            .HasForeignKey(item => item.NetworkDiscoveryMigrationId);
    }    
}
