/*
 * Maps the AssetRelationType entity to its table in the shared schema, in the same way as the
 * relation mapping. Unlike that mapping, the key is never generated by the database, so each type
 * row carries an Id chosen by the code that inserts it.
 */
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    public class AssetRelationTypeMap : IEntityTypeConfiguration<AssetRelationType>
    {
        public AssetRelationTypeMap()
        {

        }

        /// <summary>
        /// Validation on Database level
        /// </summary>
        public void Configure(EntityTypeBuilder<AssetRelationType> builder)
        {
            builder.ToTable(TableConstants.ASSETRELATIONTYPE, TableConstants.SCHEMA);
            builder.HasKey(x => x.Id);
            // The caller must set Id before saving, and two types with the same Id collide on the
            // key.
            builder.Property(x => x.Id).HasColumnName(DatabaseConstants.ID).IsRequired().ValueGeneratedNever();
            // Name and ReverseName are each limited to 50 characters.
            builder.Property(x => x.Name).HasColumnName(DatabaseConstants.NAME).HasColumnType(DatabaseConstants.NVARCHAR).IsRequired(false).HasMaxLength(50);
            builder.Property(x => x.ReverseName).HasColumnName(DatabaseConstants.REVERSENAME).HasColumnType(DatabaseConstants.NVARCHAR).IsRequired(false).HasMaxLength(50);
            // Standard is given no explicit column type, so the provider derives one from the
            // property's type.
            builder.Property(x => x.Standard).HasColumnName(DatabaseConstants.Standard).IsRequired(false);
            // All three icon columns share the same 250-character limit.
            builder.Property(x => x.RelationTypeIcon10).HasColumnName(DatabaseConstants.RELATIONTYPEICON10).HasColumnType(DatabaseConstants.NVARCHAR).IsRequired(false).HasMaxLength(250);
            builder.Property(x => x.RelationTypeIcon16).HasColumnName(DatabaseConstants.RELATIONTYPEICON16).HasColumnType(DatabaseConstants.NVARCHAR).IsRequired(false).HasMaxLength(250);
            builder.Property(x => x.RelationTypeIcon48).HasColumnName(DatabaseConstants.RELATIONTYPEICON48).HasColumnType(DatabaseConstants.NVARCHAR).IsRequired(false).HasMaxLength(250);
            builder.Property(x => x.CloudId).HasColumnName(DatabaseConstants.CLOUDID).HasColumnType(DatabaseConstants.NVARCHAR).IsRequired(false).HasMaxLength(128);
        }
    }
}
