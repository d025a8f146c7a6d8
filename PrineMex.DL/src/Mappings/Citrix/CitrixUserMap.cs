/*
 * Maps CitrixUser entities to the asset.CitrixUsers table for Entity Framework Core, keyed by
 * UserId, with a required PoolId and two required bounded text columns.
 */
using System.Data.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Citrix;

namespace PrineMex.DL.Mappings.Citrix
{
    public class CitrixUserMap : IEntityTypeConfiguration<CitrixUser>
    {
        public CitrixUserMap()
        {
        }

        public void Configure(EntityTypeBuilder<CitrixUser> builder)
        {
            builder.ToTable("CitrixUsers", "asset");

            builder.HasKey(e => e.UserId);

            // The store generates UserId on insert, so new entities are added with its default
            // value.
            builder.Property(e => e.UserId)
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(e => e.PoolId)
                .IsRequired();

            // Combined with HasMaxLength, this yields a varchar(150) column; ShortName gets the
            // same type.
            builder.Property(e => e.Name)
                .IsRequired()
                .HasColumnType("varchar")
                .HasMaxLength(150);

            builder.Property(e => e.ShortName)
                .IsRequired()
                .HasColumnType("varchar")
                .HasMaxLength(150);
        }
    }
}
