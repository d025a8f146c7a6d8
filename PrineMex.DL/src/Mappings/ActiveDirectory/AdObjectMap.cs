/*
 * Configures EF Core storage for AdObject: a generated ID, a required account name, and
 * one-to-many links to computers and groups; no WithOne or HasForeignKey is given, so EF Core
 * conventions find each child's foreign key and back-reference.
 */
using PrineMex.Domain.ActiveDirectory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ActiveDirectory
{
    public class AdObjectMap : IEntityTypeConfiguration<AdObject>
    {
        public AdObjectMap()


        {
        }

        public void Configure(EntityTypeBuilder<AdObject> builder)
        {
            builder.ToTable("adobject", "toolkit");

            builder.HasKey(o => o.Id);
            builder.Property(o => o.Id).HasColumnName("ID").IsRequired().ValueGeneratedOnAdd();

            builder.Property(o => o.SamAccountName).HasColumnType("nvarchar").HasMaxLength(150).IsRequired();

            // AdObject 1-* AdComputer
            builder.HasMany(o => o.AdComputers);
            // AdObject 1-* AdGroup
            builder.HasMany(o => o.AdGroups);
        }
    }
}
