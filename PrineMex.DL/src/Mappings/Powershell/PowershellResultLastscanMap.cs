/*
 * Maps PowershellResultLastscan entities for Entity Framework Core to table
 * Dbo.LastscanPowershell. The key is LastscanId, generated by the store, and the definition,
 * asset, scan-time and last-time columns are required.
 */
using PrineMex.Domain.Powershell;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Powershell
{
    public class PowershellResultLastscanMap : IEntityTypeConfiguration<PowershellResultLastscan>
    {
        public PowershellResultLastscanMap()
        {
        }

        public void Configure(EntityTypeBuilder<PowershellResultLastscan> builder)
        {
            builder.ToTable("LastscanPowershell", "Dbo");
            builder.HasKey(_ => _.LastscanId);
            builder.Property(x => x.LastscanId).IsRequired().ValueGeneratedOnAdd();
            builder.Property(x => x.PowershellDefinitionId).IsRequired();
            builder.Property(x => x.AssetId).IsRequired();
            builder.Property(_ => _.Scantime).HasColumnType("decimal").IsRequired();
            // The database is expected to set Lasttime on both insert and update, and EF Core
            // reads the generated value back after each save.
            builder.Property(_ => _.Lasttime).HasColumnType("datetime").IsRequired().ValueGeneratedOnAddOrUpdate();
        }
    }
}
