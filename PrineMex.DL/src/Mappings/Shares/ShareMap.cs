/*
 * Configures EF Core storage for Share with its table and schema, a generated key, required
 * foreign keys and LastChanged, and links to an Asset and to a ShareUni.
 */
using PrineMex.Domain;
using PrineMex.Domain.Shares;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Shares;

public class ShareMap : IEntityTypeConfiguration<Share>
{
    public void Configure(EntityTypeBuilder<Share> builder)
    {
        builder.ToTable(ShareConstants.S014573, ShareConstants.S014574);

        builder.HasKey(x => x.Id);

        builder.Property(x => x.Id)
            .IsRequired()
            .ValueGeneratedOnAdd()
            .HasColumnName(ShareConstants.S014575);

        builder.Property(x => x.AssetId)
            .IsRequired();

        builder.Property(x => x.ShareUniqueId)
            .IsRequired();

        builder.Property(x => x.LastChanged)
            .IsRequired()
            .HasColumnType(ShareConstants.S014576);

        // The empty WithMany() means Asset has no collection of shares, so this link is navigable
        // only from Share.
        builder.HasOne(x => x.Asset)
            .WithMany()
            .HasForeignKey(x => x.AssetId);

        // Unlike the Asset link, ShareUni exposes its Shares collection, so this relationship can
        // be navigated from both ends.
        builder.HasOne(x => x.ShareUni)
            .WithMany(x => x.Shares)
            .HasForeignKey(x => x.ShareUniqueId);
    }
}
