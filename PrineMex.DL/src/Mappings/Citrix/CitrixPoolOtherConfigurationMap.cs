/*
 * Maps the CitrixPoolOtherConfiguration entity onto a dbo table with the EF Core fluent API. EF
 * Core calls Configure while building the model, so these rules shape both queries and the
 * generated schema. Each row holds a required Key, an optional Value and an IsCustomField flag for
 * one PoolId.
 */
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Citrix
{
    public class CitrixPoolOtherConfigurationMap : IEntityTypeConfiguration<CitrixPoolOtherConfiguration>
    {
        public CitrixPoolOtherConfigurationMap()
        {
        }

        public void Configure(EntityTypeBuilder<CitrixPoolOtherConfiguration> builder)
        {
            builder.ToTable("CitrixDataWarehouse_CitrixPoolOtherConfigurations_V2", "dbo");

            builder.HasKey(e => e.ConfigId);

            // The database generates ConfigId on insert, so new entities are added with the key
            // left at its default.
            builder.Property(e => e.ConfigId)
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(e => e.PoolId)
                .IsRequired();

            builder.Property(e => e.Key)
                .IsRequired()
                .HasColumnType("ntext")
                .HasMaxLength(150);

            builder.Property(e => e.Value)
                .IsRequired(false)
                .HasColumnType("ntext")
                .HasMaxLength(150);

            builder.Property(e => e.IsCustomField)
                .IsRequired();
        }
    }
}
