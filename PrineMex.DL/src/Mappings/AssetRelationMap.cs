/*
 * Maps the AssetRelation entity to its table in the shared schema for Entity Framework Core.
 * Configure sets each property's column name and whether it may be null. For the text and date
 * properties it also sets the column type and length. The class holds no state, so the mapping is
 * the same on every call.
 */
using System;
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    public class AssetRelationMap : IEntityTypeConfiguration<AssetRelation>
    {
        public AssetRelationMap()
        {

        }

        /// <summary>
        /// Validation on Database level
        /// </summary>
        public void Configure(EntityTypeBuilder<AssetRelation> builder)
        {
            builder.ToTable(TableConstants.ASSETRELATION, TableConstants.SCHEMA);
            builder.HasKey(x => x.Id);
            // The database assigns Id on insert, so new relations can be added without setting a
            // key.
            builder.Property(x => x.Id).HasColumnName(DatabaseConstants.ID).IsRequired().ValueGeneratedOnAdd();
            // Both asset ends of a relation are optional, so a row may name only one asset or
            // none.
            builder.Property(x => x.ParentAssetID).HasColumnName(DatabaseConstants.PARENTASSETID).IsRequired(false);
            builder.Property(x => x.ChildAssetID).HasColumnName(DatabaseConstants.CHILDASSETID).IsRequired(false);
            builder.Property(x => x.Type).HasColumnName(DatabaseConstants.Type).IsRequired(false);
            // Comments maps to nvarchar(150), so longer text does not fit the column.
            builder.Property(x => x.Comments).HasColumnName(DatabaseConstants.COMMENTS).IsRequired(false).HasColumnType(DatabaseConstants.NVARCHAR).HasMaxLength(150);
            // Apart from Id, Lastchanged is the only required column, so every saved relation
            // needs a change time.
            builder.Property(x => x.Lastchanged).HasColumnName(DatabaseConstants.LASTCHANGED).HasColumnType(DatabaseConstants.DATETIME2).IsRequired(true);
            builder.Property(x => x.posX).HasColumnName(DatabaseConstants.POSX).IsRequired(false);
            builder.Property(x => x.posY).HasColumnName(DatabaseConstants.POSY).IsRequired(false);
            builder.Property(x => x.StartDate).HasColumnName(DatabaseConstants.STARTDATE).HasColumnType(DatabaseConstants.DATETIME2).IsRequired(false);
            builder.Property(x => x.EndDate).HasColumnName(DatabaseConstants.ENDDATE).HasColumnType(DatabaseConstants.DATETIME2).IsRequired(false);
            // CloudId is optional text of at most 128 characters.
            builder.Property(x => x.CloudId).HasColumnName(DatabaseConstants.CLOUDID).IsRequired(false).HasColumnType(DatabaseConstants.NVARCHAR).HasMaxLength(128);
		}
    }
}
