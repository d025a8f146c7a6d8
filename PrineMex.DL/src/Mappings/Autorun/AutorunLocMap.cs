/*
 * Maps AutorunLoc entities to the dbo.AutorunLoc table for Entity Framework Core, setting the key
 * column, the Location length, and a one-to-many link to Autorun rows through AutorunLocationId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Autorun;

namespace PrineMex.DL.Mappings.Autorun
{
    public class AutorunLocMap : IEntityTypeConfiguration<AutorunLoc>
    {
        public AutorunLocMap()
        {
        }

        public void Configure(EntityTypeBuilder<AutorunLoc> builder)
        {
            builder.ToTable("AutorunLoc", "dbo");
            builder.HasKey(p => p.Id);
            // The key is stored as AutorunLocID, and its value is generated when the row is added.
            builder.Property(p => p.Id).HasColumnName("AutorunLocID").IsRequired().ValueGeneratedOnAdd();
            builder.Property(p => p.Location).HasColumnType("nvarchar(400)").HasMaxLength(400);

            builder.HasMany(p => p.Autoruns).WithOne(p => p.AutorunLoc).HasForeignKey(p => p.AutorunLocationId);
        }
    }
}
