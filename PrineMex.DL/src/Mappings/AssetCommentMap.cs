using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Comments on an asset (tblAssetComments, keyed by CommentID).
    /// </summary>
    public class AssetCommentMap : IEntityTypeConfiguration<AssetComment>
    {
        public void Configure(EntityTypeBuilder<AssetComment> builder)
        {
            builder.ToTable("tblAssetComments", "dbo");
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).HasColumnName("CommentID").ValueGeneratedOnAdd();
        }
    }
}
