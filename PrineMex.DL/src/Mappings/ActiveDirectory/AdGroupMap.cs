/*
 * Configures how EF Core stores AdGroup entities: Configure sets the table and schema, the key,
 * and which columns are required, optional or text-typed.
 */
using PrineMex.Domain.ActiveDirectory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ActiveDirectory
{
    public class AdGroupMap : IEntityTypeConfiguration<AdGroup>
    {
        public AdGroupMap()


        {
        }

        public void Configure(EntityTypeBuilder<AdGroup> builder)
        {
            builder.ToTable("adgroup", "toolkit");

            builder.HasKey(g => g.Id);
            // The database fills ID on insert, so new groups are added with it left unset.
            builder.Property(g => g.Id).HasColumnName("ID").IsRequired().ValueGeneratedOnAdd();

            builder.Property(g => g.AdObjectId).IsRequired();
            // Manager and group type are optional, so a group row may leave them null.
            builder.Property(g => g.ManagerAdObjectId).IsRequired(false);
            builder.Property(g => g.GroupType).IsRequired(false);

            builder.Property(g => g.Name).HasColumnType("nvarchar").HasMaxLength(500).IsRequired(false);
            builder.Property(g => g.Description).HasColumnType("nvarchar").HasMaxLength(500).IsRequired(false);
        }
    }
}
