/*
 * Maps the EsxiCluster entity to a SQL Server table through EF Core's fluent API; the model
 * builder runs Configure when it applies this configuration.
 */
using PrineMex.Domain.vCenter;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Vmware;

public class EsxiClusterMap : IEntityTypeConfiguration<EsxiCluster>
{
  public void Configure(EntityTypeBuilder<EsxiCluster> builder)
  {
    _ = builder.ToTable("Ic_Esxi_Clusters", "Ability_ESXI");

    _ = builder.HasKey(static c => c.Id);

    // The database generates Id on insert, so new clusters should leave it unset.
    _ = builder.Property(static c => c.Id).HasColumnName("Id").IsRequired().ValueGeneratedOnAdd();
    _ = builder.Property(static c => c.Name).HasColumnType("nvarchar(255)").IsRequired().HasMaxLength(255);
    _ = builder.Property(static c => c.DatacenterId).IsRequired();
    // IsRequired(false) allows NULL here, which EF accepts only if the property type is nullable.
    _ = builder.Property(static c => c.TotalCpu).IsRequired(false);
    // Forcing bigint keeps memory totals in a 64-bit column.
    _ = builder.Property(static c => c.TotalMemory).HasColumnType("bigint").IsRequired(false);
    _ = builder.Property(static c => c.NumCpuCores).IsRequired(false);
    _ = builder.Property(static c => c.NumCpuThreads).IsRequired(false);
    _ = builder.Property(static c => c.EffectiveCpu).IsRequired(false);
    _ = builder.Property(static c => c.EffectiveMemory).HasColumnType("bigint").IsRequired(false);
    _ = builder.Property(static c => c.NumHosts).IsRequired(false);
    _ = builder.Property(static c => c.NumEffectiveHosts).IsRequired(false);
    _ = builder.Property(static c => c.OverallStatus).HasColumnType("nvarchar(50)").IsRequired(false).HasMaxLength(50);
    _ = builder.Property(static c => c.NumVmotions).IsRequired(false);
    _ = builder.Property(static c => c.DefaultVmBehavior).HasColumnType("nvarchar(20)").IsRequired(false).HasMaxLength(20);
    _ = builder.Property(static c => c.DrsEnabled).IsRequired(false);
    _ = builder.Property(static c => c.HaEnabled).IsRequired(false);

    // Without WithOne or HasForeignKey, EF infers the host side and key by convention.
    _ = builder.HasMany(static c => c.Hosts);

    // Ignored members get no column and are neither saved nor loaded.
    _ = builder.Ignore(static c => c.ParentFolder);
    _ = builder.Ignore(static c => c.InternalKey);
  }
}
