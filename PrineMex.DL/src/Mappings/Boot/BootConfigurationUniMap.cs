/*
 * Maps BootConfigurationUni to dbo.BootConfigurationUni for Entity Framework Core. Each row holds
 * one boot setup that many BootConfiguration rows can point to. Configure sets the key, the string
 * sizes and the required fields, then the one-to-many link back to BootConfiguration.
 */
using PrineMex.Domain;
using PrineMex.Domain.Boot;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Boot;

public class BootConfigurationUniMap : IEntityTypeConfiguration<BootConfigurationUni>
{
	public BootConfigurationUniMap()
	{
	}

	public void Configure(EntityTypeBuilder<BootConfigurationUni> builder)
	{
		builder.ToTable("BootConfigurationUni", "dbo");
		builder.HasKey((BootConfigurationUni t) => t.Id);
		builder.Property((BootConfigurationUni t) => t.Id).HasColumnName("ID").IsRequired()
			.ValueGeneratedOnAdd();
		// These five strings lack IsRequired, so they may be null, and each is limited to 500
		// characters.
		builder.Property((BootConfigurationUni t) => t.BootDirectory).HasColumnType("nvarchar").HasMaxLength(500);
		builder.Property((BootConfigurationUni t) => t.Caption).HasColumnType("nvarchar").HasMaxLength(500);
		builder.Property((BootConfigurationUni t) => t.ConfigurationPath).HasColumnType("nvarchar").HasMaxLength(500);
		builder.Property((BootConfigurationUni t) => t.ScratchDirectory).HasColumnType("nvarchar").HasMaxLength(500);
		builder.Property((BootConfigurationUni t) => t.TempDirectory).HasColumnType("nvarchar").HasMaxLength(500);
		// Hash is the only required string here, capped at 40 characters.
		builder.Property((BootConfigurationUni t) => t.Hash).HasColumnType("nvarchar").HasMaxLength(40)
			.IsRequired();
		// datetime keeps finer time than the smalldatetime used for BootConfiguration.LastChanged.
		builder.Property((BootConfigurationUni t) => t.CreationDate).HasColumnType("datetime").IsRequired();
		// Mirrors the relationship in BootConfigurationMap, so a change to the navigations or the
		// key must be made in both files.
		builder.HasMany((BootConfigurationUni t) => t.BootConfigurations).WithOne((BootConfiguration BootConfiguration) => BootConfiguration.BootConfigurationUni)
			.HasForeignKey((BootConfiguration t) => t.BootConfigurationUniId);
	}
}
