/*
 * Configures EF Core storage for AdProperty rows, keyed by a generated ID and each carrying a
 * required TypeId, AdObjectId, text value and last-changed time.
 */
using PrineMex.Domain.ActiveDirectory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ActiveDirectory
{
    public class AdPropertyMap : IEntityTypeConfiguration<AdProperty>
    {
        public AdPropertyMap()


        {
        }

        public void Configure(EntityTypeBuilder<AdProperty> builder)
        {
            builder.ToTable("adproperty", "toolkit");

            builder.HasKey(o => o.Id);
            // The database fills ID on insert, so it stays unset when a property is added.
            builder.Property(o => o.Id).HasColumnName("ID").IsRequired().ValueGeneratedOnAdd();

            builder.Property(o => o.TypeId).IsRequired();
            builder.Property(o => o.AdObjectId).IsRequired();
            // Value is NOT NULL, so a property with nothing to hold still needs a non-null string.
            builder.Property(o => o.Value).HasColumnType("nvarchar").HasMaxLength(1024).IsRequired();
            builder.Property(o => o.LastChanged).HasColumnType("datetime").IsRequired();
        }
    }
}
