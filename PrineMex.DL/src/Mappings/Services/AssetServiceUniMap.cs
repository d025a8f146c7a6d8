/*
 * Configures how EF Core stores AssetServiceUni rows: table and schema, a generated Id,
 * length-capped text columns, a required Hash and CreationDate, and the one-to-many link to
 * services.
 */
using PrineMex.Domain.Services;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Services;

public class AssetServiceUniMap : IEntityTypeConfiguration<AssetServiceUni>
{
    public void Configure(EntityTypeBuilder<AssetServiceUni> builder)
    {
        builder.ToTable(AssetServiceUniConstants.S014564, AssetServiceUniConstants.S014565);

        builder.HasKey(x => x.Id);

        builder.Property(x => x.Id)
            .IsRequired()
            .ValueGeneratedOnAdd()
            .HasColumnName(AssetServiceUniConstants.S014566);

        // Caption, Name, PathName and StartName have no IsRequired, so EF Core decides whether
        // they are nullable from their property types.
        builder.Property(x => x.Caption)
            .HasMaxLength(450)
            .HasColumnType(AssetServiceUniConstants.S014567);

        builder.Property(x => x.Name)
            .HasMaxLength(450)
            .HasColumnType(AssetServiceUniConstants.S014568);

        // PathName allows up to 1000 characters, more than the 450 used for the other text
        // columns.
        builder.Property(x => x.PathName)
            .HasMaxLength(1000)
            .HasColumnType(AssetServiceUniConstants.S014569);

        builder.Property(x => x.StartName)
            .HasMaxLength(450)
            .HasColumnType(AssetServiceUniConstants.S014570);

        // Hash is the only required text column in this entity and is limited to 40 characters.
        builder.Property(x => x.Hash)
            .IsRequired()
            .HasMaxLength(40)
            .HasColumnType(AssetServiceUniConstants.S014571);

        builder.Property(x => x.CreationDate)
            .IsRequired()
            .HasColumnType(AssetServiceUniConstants.S014572);

        // Each service refers back to this entity through ServiceUniqueId, not through a property
        // named after this Id.
        builder.HasMany(x => x.Services)
            .WithOne(x => x.ServiceUni)
            .HasForeignKey(x => x.ServiceUniqueId);
    }
}
