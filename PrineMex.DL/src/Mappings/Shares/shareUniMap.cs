/*
 * Configures how Entity Framework Core stores the ShareUni entity: table shareuni in schema
 * assetdata, keyed on Id, with column types, lengths and nullability for its fields, and a
 * one-to-many link to its Shares.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Shares;

namespace PrineMex.DL.Mappings.Shares
{
    public class ShareUniMap : IEntityTypeConfiguration<ShareUni>
    {
        public ShareUniMap()
        {
        }

        public void Configure(EntityTypeBuilder<ShareUni> builder)
        {
            builder.ToTable("shareuni", "assetdata");
            builder.HasKey(x => x.Id);

            // The database assigns Id on insert, so new entities are added without setting it.
            builder.Property(x => x.Id).HasColumnName("id")
                .IsRequired()
                .ValueGeneratedOnAdd();
            
            builder.Property(x => x.Caption).HasColumnType("nvarchar").HasMaxLength(450);
            
            builder.Property(x => x.Name).HasColumnType("nvarchar").HasMaxLength(450);

            builder.Property(x => x.Path).HasColumnType("nvarchar").HasMaxLength(1000);
            
            builder.Property(x => x.Type).HasColumnType("bigint").IsRequired(false);

            // Hash is a required fixed-width char column of 40 characters.
            builder.Property(x => x.Hash).HasColumnType("char").HasMaxLength(40).IsRequired();

            builder.Property(x => x.CreationDate).HasColumnType("datetime2").IsRequired();
            
            // Each Share points back to its ShareUni through ShareUniqueId, which is the foreign
            // key.
            builder.HasMany(x => x.Shares)
                .WithOne(x => x.ShareUni)
                .HasForeignKey(x => x.ShareUniqueId);
        }
    }
}
