/*
 * Maps the AssetServiceState entity for EF Core with its table and schema, a generated key, a
 * required State column of at most 50 characters, and the one-to-many link to its services.
 */
using PrineMex.Domain.Services;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Services;

public class AssetServiceStateMap : IEntityTypeConfiguration<AssetServiceState>
{
    public void Configure(EntityTypeBuilder<AssetServiceState> builder)
    {
        // The two constants give the table name and then the schema.
        builder.ToTable(AssetServiceStateConstants.S014560, AssetServiceStateConstants.S014561);

        builder.HasKey(x => x.Id);

        builder.Property(x => x.Id)
            .IsRequired()
            .ValueGeneratedOnAdd()
            .HasColumnName(AssetServiceStateConstants.S014562);

        builder.Property(x => x.State)
            .HasMaxLength(50)
            .IsRequired()
            .HasColumnType(AssetServiceStateConstants.S014563);

        // Each service row holds the StateId foreign key back to its state.
        builder.HasMany(x => x.Services)
            .WithOne(x => x.State)
            .HasForeignKey(x => x.StateId);
    }
}
