/*
 * Maps the LinuxMemoryModule entity onto the dbo.tbl_AssetLinuxMemoryModule table for Entity
 * Framework Core, setting its key, column names, column types and its link to an owning Asset.
 */
using System;
using PrineMex.Domain.Linux;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Linux;

public class LinuxMemoryModuleMap:IEntityTypeConfiguration<LinuxMemoryModule>
{
	public LinuxMemoryModuleMap()
	{
	}
	
	public void Configure(EntityTypeBuilder<LinuxMemoryModule> builder)
	{
		builder.ToTable("tbl_AssetLinuxMemoryModule", "dbo");
		builder.HasKey(entity=>entity.Id);
		// The Id property is stored under the column name tbl_AssetLinuxMemoryModule_PK, and its
		// value is generated on insert.
		builder.Property(entity=>entity.Id)
			.HasColumnName("tbl_AssetLinuxMemoryModule_PK")
			.IsRequired()
			.ValueGeneratedOnAdd();
		builder.Property(entity=>entity.AssetId)
			.IsRequired();
		// The descriptive fields are optional varchar columns capped at 20 characters, except the
		// two size fields, which allow 50.
		builder.Property(entity => entity.Socket)
			.IsRequired(false)
			.HasColumnType("varchar")
			.HasMaxLength(20);
		builder.Property(entity => entity.BankConnections)
			.IsRequired(false)
			.HasColumnType("varchar")
			.HasMaxLength(20);
		builder.Property(entity => entity.CurrentSpeed)
			.IsRequired(false)
			.HasColumnType("varchar")
			.HasMaxLength(20);
		builder.Property(entity => entity.Type)
			.IsRequired(false)
			.HasColumnType("varchar")
			.HasMaxLength(20);
		builder.Property(entity => entity.InstalledSize)
			.IsRequired(false)
			.HasColumnType("varchar")
			.HasMaxLength(50);
		builder.Property(entity => entity.EnabledSize)
			.IsRequired(false)
			.HasColumnType("varchar")
			.HasMaxLength(50);
		builder.Property(entity => entity.ErrorStatus)
			.IsRequired(false)
			.HasColumnType("varchar")
			.HasMaxLength(20);
		// LastChanged is stored in the required datetime column Datelog.
		builder.Property(entity => entity.LastChanged)
			.HasColumnType("datetime")
			.IsRequired()
			.HasColumnName("Datelog");
		// WithMany() with no argument links each module to one Asset through AssetId without a
		// collection navigation on Asset.
		builder.HasOne(entity => entity.Asset)
			.WithMany()
			.HasForeignKey(entity=>entity.AssetId);
	}
}
