/*
 * Tells Entity Framework Core how LinuxMemoryController entities map to the
 * dbo.LinuxMemoryController table, including key, column types and the owning asset link; EF Core
 * runs Configure while building its model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain;
using PrineMex.Domain.Linux;
namespace PrineMex.DL.Mappings.Linux;

public class LinuxMemoryControllerMap : IEntityTypeConfiguration<LinuxMemoryController>
{
    public LinuxMemoryControllerMap()
    {
    }

    public void Configure(EntityTypeBuilder<LinuxMemoryController> builder)
    {
        builder.ToTable("LinuxMemoryController", "dbo");
        builder.HasKey(x => x.Id);
        // The key column is lower-case id and the database supplies its value on insert, so new
        // entities leave Id at its default.
        builder.Property(x => x.Id).HasColumnName(@"id").IsRequired().ValueGeneratedOnAdd();
        builder.Property(x => x.AssetId).IsRequired();
        // Descriptive fields are optional text; column type and max length repeat the same limit,
        // so change both together.
        builder.Property(x => x.SupportedInterleave).IsRequired(false).HasColumnType("varchar(50)").HasMaxLength(50);
        builder.Property(x => x.CurrentInterleave).IsRequired(false).HasColumnType("varchar(50)").HasMaxLength(50);
        builder.Property(x => x.MaxMemoryModuleSize).IsRequired(false).HasColumnType("varchar(20)").HasMaxLength(20);
        builder.Property(x => x.MaxTotalMemorySize).IsRequired(false).HasColumnType("varchar(20)").HasMaxLength(20);
        builder.Property(x => x.SupportedSpeeds).IsRequired(false).HasColumnType("varchar(100)").HasMaxLength(100);
        builder.Property(x => x.SupportedMemTypes).IsRequired(false).HasColumnType("varchar(100)").HasMaxLength(100);
        builder.Property(x => x.MemoryModuleVoltage).IsRequired(false).HasColumnType("varchar(10)").HasMaxLength(10);
        builder.Property(x => x.NumberOfSlots).IsRequired(false).HasColumnType("varchar(10)").HasMaxLength(10);
        // SQL Server datetime rounds to about 3 ms.
        builder.Property(x => x.LastChanged).IsRequired().HasColumnType("datetime");
        // WithMany() names no collection: an asset can have many controllers, navigable only from
        // the controller through AssetId.
        builder.HasOne(x => x.Asset).WithMany().HasForeignKey(x => x.AssetId);
    }
}
