/*
 * Maps PowershellResult entities for Entity Framework Core to table Dbo.PowershellResult, where
 * each row holds one value keyed by column definition, asset and RowIndex. Both navigations are
 * declared with HasOne alone, so EF Core's conventions choose their foreign keys.
 */
using PrineMex.Domain;
using PrineMex.Domain.Powershell;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Powershell
{
    public class PowershellResultMap : IEntityTypeConfiguration<PowershellResult>
    {
        public PowershellResultMap()
        {
        }

        public void Configure(EntityTypeBuilder<PowershellResult> builder)
        {
            builder.ToTable("PowershellResult", "Dbo");
            builder.HasKey(_ => _.PowershellResultId);
            builder.Property(x => x.PowershellResultId).IsRequired().ValueGeneratedOnAdd();
            builder.Property(x => x.PowershellColumnDefinitionId).IsRequired();
            builder.Property(x => x.AssetId).IsRequired();
            builder.Property(x => x.RowIndex).IsRequired();
            // Value is the only optional column and is stored as non-Unicode varchar capped at
            // 4000 characters.
            builder.Property(_ => _.Value).HasColumnType("varchar").IsRequired(false).HasMaxLength(4000);
            builder.HasOne<Asset>(_ => _.Asset);
            builder.HasOne<PowershellColumnDefinition>(_ => _.PowershellColumnDefinition);
        }
    }
}
