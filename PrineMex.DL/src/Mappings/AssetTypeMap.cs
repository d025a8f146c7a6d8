/*
 * Maps the AssetType entity onto the dbo.dtAssettypes table for Entity Framework Core, which runs
 * Configure while building the model of any context that applies this class.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class AssetTypeMap : IEntityTypeConfiguration<AssetType>
    {
        public AssetTypeMap()
        {
        }
        public void Configure(EntityTypeBuilder<AssetType> builder)
        {
            builder.ToTable("dtAssettypes", "dbo");
            builder.HasKey(p => p.Id);
            // The key is stored as AssetTypeID. ValueGeneratedNever stops EF Core from generating
            // it, so every inserted AssetType must carry its own Id.
            builder.Property(p => p.Id).HasColumnName("AssetTypeID").IsRequired().ValueGeneratedNever();
            builder.Property(p => p.AssetTypename).HasColumnType("NVARCHAR(100)").IsRequired().HasMaxLength(100);
            builder.Property(p => p.AssetTypeIcon10).HasColumnType("NVARCHAR(250)").HasMaxLength(250);
            builder.Property(p => p.AssetTypeIcon16).HasColumnType("NVARCHAR(250)").HasMaxLength(250);
            builder.Property(p => p.AssetTypeIcon48).HasColumnType("NVARCHAR(250)").HasMaxLength(250);
            builder.Property(p => p.LastChanged).HasColumnType("datetime").IsRequired();
            // CloudId is the only column explicitly marked optional.
            builder.Property(p => p.CloudId).HasColumnType("nvarchar(128)").IsRequired(false).HasMaxLength(128);
        }
    }
}    
