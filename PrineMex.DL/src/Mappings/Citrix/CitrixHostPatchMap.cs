/*
 * Configures how Entity Framework Core stores CitrixHostPatch entities: rows go to the
 * CitrixHostPatch table in the Inventory schema, keyed by PatchId, with a required HostId and
 * explicit column types for the patch's name, description, size, version and applied time.
 */
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Citrix
{
	public class CitrixHostPatchMap : IEntityTypeConfiguration<CitrixHostPatch>
	{
		public CitrixHostPatchMap()
		{
		}
    
		public void Configure(EntityTypeBuilder<CitrixHostPatch> builder)
		{
			builder.ToTable("CitrixHostPatch", "Inventory");
			builder.HasKey(x => x.PatchId);
			// PatchId is marked as generated on add, so a new patch can be saved without assigning
			// its key first.
			builder.Property(x => x.PatchId).IsRequired().ValueGeneratedOnAdd();
			builder.Property(x => x.HostId).IsRequired();
			builder.Property(x => x.Name).HasColumnType("NVARCHAR").IsRequired().HasMaxLength(150);
			builder.Property(x => x.Description).HasColumnType("NVARCHAR").IsRequired(false).HasMaxLength(150);
			builder.Property(x => x.Size).HasColumnType("BIGINT").IsRequired();
			builder.Property(x => x.Version).HasColumnType("NVARCHAR").IsRequired(false).HasMaxLength(30);
			builder.Property(x => x.Applied).HasColumnType("DATETIME").IsRequired(false);
		}
	}
}
