/*
 * Configures how Entity Framework Core stores CitrixHostPhysicalCpu entities in the
 * CitrixHostPhysicalCpu table of the Inventory schema, keyed by a CpuId that is generated on add
 * and tied to a required HostId.
 */
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Citrix
{
	public class CitrixHostPhysicalCpuMap : IEntityTypeConfiguration<CitrixHostPhysicalCpu>
	{
		public CitrixHostPhysicalCpuMap()
		{
		}
    
		public void Configure(EntityTypeBuilder<CitrixHostPhysicalCpu> builder)
		{
			builder.ToTable("CitrixHostPhysicalCpu", "Inventory");
			builder.HasKey(x => x.CpuId);
			builder.Property(x => x.CpuId).IsRequired().ValueGeneratedOnAdd();
			builder.Property(x => x.HostId).IsRequired();
			// The numeric CPU fields (Family, Model, NumberOfCpus and Speed) map to required
			// BIGINT columns, while the text fields are all optional.
			builder.Property(x => x.Family).HasColumnType("BIGINT").IsRequired();
			// The length appears both in the column type and in HasMaxLength, so the column
			// definition and the model both carry the 300-character limit.
			builder.Property(x => x.Features).HasColumnType("NVARCHAR(300)").IsRequired(false).HasMaxLength(300);
			builder.Property(x => x.Flags).HasColumnType("NVARCHAR(300)").IsRequired(false).HasMaxLength(300);
			builder.Property(x => x.Model).HasColumnType("BIGINT").IsRequired();
			builder.Property(x => x.ModelName).HasColumnType("NVARCHAR(150)").IsRequired(false).HasMaxLength(150);
			builder.Property(x => x.NumberOfCpus).HasColumnType("BIGINT").IsRequired();
			builder.Property(x => x.Speed).HasColumnType("BIGINT").IsRequired();
			builder.Property(x => x.Stepping).HasColumnType("NVARCHAR(150)").IsRequired(false).HasMaxLength(150);
			builder.Property(x => x.Vendor).HasColumnType("NVARCHAR(150)").IsRequired(false).HasMaxLength(150);
		}
	}
}
