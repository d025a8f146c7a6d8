/*
 * Maps the CitrixPoolPatch entity onto a dbo table with the EF Core fluent API, one row per patch
 * carrying its PoolId. Name, Size and Applied are required columns, while Description, Version and
 * AfterApplyGuidance are nullable.
 */
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Citrix
{
    public class CitrixPoolPatchMap : IEntityTypeConfiguration<CitrixPoolPatch>
    {
        public CitrixPoolPatchMap()
        {
        }

        public void Configure(EntityTypeBuilder<CitrixPoolPatch> builder)
        {
            builder.ToTable("CitrixDataWarehouse_CitrixPoolPatches", "dbo");

            builder.HasKey(e => e.PatchId);

            // PatchId is the key and is generated by the database on insert, so new patches are
            // added with it unset.
            builder.Property(e => e.PatchId)
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(e => e.PoolId)
                .IsRequired();

            builder.Property(e => e.Name)
                .IsRequired()
                .HasColumnType("ntext")
                .HasMaxLength(150);

            builder.Property(e => e.Description)
                .IsRequired(false)
                .HasColumnType("ntext")
                .HasMaxLength(150);

            // Size is stored in a 64-bit bigint column.
            builder.Property(e => e.Size)
                .IsRequired()
                .HasColumnType("bigint");

            // Version is given a 30-character limit, while the other text columns here use 150.
            builder.Property(e => e.Version)
                .IsRequired(false)
                .HasColumnType("ntext")
                .HasMaxLength(30);

            builder.Property(e => e.AfterApplyGuidance)
                .IsRequired(false)
                .HasColumnType("ntext")
                .HasMaxLength(150);

            builder.Property(e => e.Applied)
                .IsRequired();
        }
    }
}
