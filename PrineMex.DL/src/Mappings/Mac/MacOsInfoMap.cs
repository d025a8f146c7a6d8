/*
 * Maps the MacOsInfo entity onto the dbo.MacOsInfo table for Entity Framework Core, keyed by a
 * database-generated id.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Mac;

namespace PrineMex.DL.Mappings.Mac
{
    public class MacOsInfoMap : IEntityTypeConfiguration<MacOsInfo>
    {
        public MacOsInfoMap()
        {
        }

        public void Configure(EntityTypeBuilder<MacOsInfo> builder)
        {
            builder.ToTable("MacOsInfo", "dbo");
            builder.HasKey(p => p.Id);
            // Only this property gets an explicit column name, so its column is lowercase id while
            // the others keep their property names.
            builder.Property(p => p.Id).HasColumnName("id").IsRequired().ValueGeneratedOnAdd();
            builder.Property(p => p.AssetId).IsRequired();
            builder.Property(p => p.SystemVersion).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
            builder.Property(p => p.LastChanged).HasColumnType("datetime").IsRequired();
        }
    }
}
