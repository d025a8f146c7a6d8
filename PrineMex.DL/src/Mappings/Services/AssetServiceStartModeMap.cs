/*
 * Maps AssetServiceStartMode to a table, passing the same schema argument as the service map. It
 * gives the table a generated key and a required start-mode text of at most 50 characters.
 */
using System.Linq.Expressions;
using PrineMex.Domain.Services;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Services;

public class AssetServiceStartModeMap : IEntityTypeConfiguration<AssetServiceStartMode>
{
    public void Configure(EntityTypeBuilder<AssetServiceStartMode> builder)
    {
        builder.ToTable(p.apl(-2003552984), p.apl(-2003549132));
        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).HasColumnName(p.apl(-2003552966)).IsRequired().ValueGeneratedOnAdd();
        builder.Property(x => x.StartMode).HasColumnType(p.apl(-2003563223)).HasMaxLength(50).IsRequired();
        // This is the same StartId relationship configured from the service side, declared again
        // from the start-mode end.
        builder.HasMany(x => x.Services)
            .WithOne(x => x.StartMode).HasForeignKey(x => x.StartId);
    }
}
