/*
 * Maps the Antivirus entity to the antiviruses table in the asset schema for Entity Framework
 * Core, with a database-generated key and a required link to an owning Asset.
 */
using System;
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
	public class AntivirusMap : IEntityTypeConfiguration<Antivirus>
	{
		public AntivirusMap()
		{
		}

		public void Configure(EntityTypeBuilder<Antivirus> builder)
		{
			builder.ToTable("antiviruses", "asset");
			builder.HasKey((Antivirus x) => x.Id);
			// The database fills id on insert, so new entities need no Id set.
			builder.Property<int>((Antivirus x) => x.Id).HasColumnName("id").IsRequired(true).ValueGeneratedOnAdd();
			builder.Property<string>((Antivirus x) => x.DisplayName).IsRequired(false).HasColumnType("nvarchar(300)").HasMaxLength(300);
			builder.Property((Antivirus x) => x.onAccessScanningEnabled).IsRequired(false);
			builder.Property((Antivirus x) => x.productUpToDate).IsRequired(false);
			// datetime2(0) keeps whole seconds only, so any fraction of a second is dropped on
			// save.
			builder.Property<DateTime>((Antivirus x) => x.LastChanged).IsRequired(true).HasColumnType("datetime2(0)");
			builder.Property((Antivirus x) => x.ProductState).IsRequired(false);
			builder.Property((Antivirus x) => x.AssetID).IsRequired(true);
			// Each Asset may have many antivirus rows, and each row must reference one Asset
			// through AssetID.
			builder.HasOne((Antivirus x) => x.Asset).WithMany((Asset x) => x.Antiviruses).HasForeignKey((Antivirus x) => x.AssetID);
		}
	}
}
