/*
 * Maps the CitrixPoolRestriction entity onto a dbo table with the EF Core fluent API. Each row
 * holds a required Key and an optional Value for one PoolId, the same shape as the
 * other-configuration mapping but without IsCustomField.
 */
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Citrix
{
    public class CitrixPoolRestrictionMap : IEntityTypeConfiguration<CitrixPoolRestriction>
    {
        public CitrixPoolRestrictionMap()
        {
        }

        public void Configure(EntityTypeBuilder<CitrixPoolRestriction> builder)
        {
            builder.ToTable("CitrixDataWarehouse_CitrixPoolRestrictions", "dbo");

            builder.HasKey(e => e.RestrictionId);

            builder.Property(e => e.RestrictionId)
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(e => e.PoolId)
                .IsRequired();

            builder.Property(e => e.Key)
                .IsRequired()
                .HasColumnType("ntext")
                .HasMaxLength(150);

            // IsRequired(false) makes Value a nullable column, so a restriction can be stored with
            // only a key.
            builder.Property(e => e.Value)
                .IsRequired(false)
                .HasColumnType("ntext")
                .HasMaxLength(150);
        }
    }
}
