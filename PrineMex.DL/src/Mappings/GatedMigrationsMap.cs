/*
 * Maps GatedMigration onto lspro.GatedMigrations for EF Core: a store-generated key and a required
 * FeatureToggle of at most 50 varchar characters.
 */
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings;

public class GatedMigrationsMap : IEntityTypeConfiguration<GatedMigration>
{
    public GatedMigrationsMap()
    {
    }

    public void Configure(EntityTypeBuilder<GatedMigration> builder)
    {
        builder.ToTable("GatedMigrations", "lspro");

        builder
            .HasKey(x => x.Id);

        // Unlike the other maps, the key keeps its property name as its column name.
        builder
            .Property(x => x.Id)
            .IsRequired()
            .ValueGeneratedOnAdd();

        builder
            .Property(x => x.FeatureToggle)
            .HasColumnType("varchar")
            .IsRequired()
            .HasMaxLength(50);
    }
}
