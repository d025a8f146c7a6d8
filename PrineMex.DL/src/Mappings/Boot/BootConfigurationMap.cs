/*
 * Maps the BootConfiguration entity to the dbo.BootConfiguration table for Entity Framework Core,
 * which calls Configure while building its model. Each row ties one asset to one shared
 * BootConfigurationUni record through two required foreign keys.
 */
using PrineMex.Domain;
using PrineMex.Domain.Boot;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Boot;

public class BootConfigurationMap : IEntityTypeConfiguration<BootConfiguration>
{
	public BootConfigurationMap()
	{
	}

	public void Configure(EntityTypeBuilder<BootConfiguration> builder)
	{
		builder.ToTable("BootConfiguration", "dbo");
		builder.HasKey((BootConfiguration t) => t.Id);
		builder.Property((BootConfiguration t) => t.Id).HasColumnName("ID").IsRequired()
			.ValueGeneratedOnAdd();
		builder.Property((BootConfiguration t) => t.AssetId).IsRequired();
		builder.Property((BootConfiguration t) => t.BootConfigurationUniId).IsRequired();
		// smalldatetime keeps only minute precision, so seconds on LastChanged are dropped when
		// saved.
		builder.Property((BootConfiguration t) => t.LastChanged).HasColumnType("smalldatetime")
			.IsRequired();
		// Passing null to WithMany makes this link one-way, so Asset has no collection of boot
		// configurations.
		builder.HasOne((BootConfiguration BootConfiguration) => BootConfiguration.Asset).WithMany((string)null)
			.HasForeignKey((BootConfiguration BootConfiguration) => BootConfiguration.AssetId);
		// BootConfigurationUniMap declares this same relationship from the other end, so both must
		// name the same navigations and key.
		builder.HasOne((BootConfiguration BootConfiguration) => BootConfiguration.BootConfigurationUni).WithMany((BootConfigurationUni BootConfigurationUni) => BootConfigurationUni.BootConfigurations).HasForeignKey((BootConfiguration BootConfiguration) => BootConfiguration.BootConfigurationUniId);
	}
}
