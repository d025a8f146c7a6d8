/*
 * Maps the Keyboard entity to the dbo.Keyboard table through the EF Core Fluent API, keyed on
 * Win32KeyboardId, stored in the win32KeyboardID column. Most columns are optional, while AssetId
 * and LastChanged are required.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using PrineMex.Domain.Keyboard;

namespace PrineMex.DL.Mappings.Keyboard
{
	/// <summary>
	/// Describes the Fluent API configuration for <see cref="Service.Domain.Keyboard.Keyboard" /> entity
	/// </summary>
	public class KeyboardMap : IEntityTypeConfiguration<PrineMex.Domain.Keyboard.Keyboard>
	{
		public KeyboardMap()
		{
		}

		public void Configure(EntityTypeBuilder<PrineMex.Domain.Keyboard.Keyboard> builder)
		{
			builder.ToTable("Keyboard", "dbo");

			builder.HasKey(e => e.Win32KeyboardId);

			builder.Property(e => e.Win32KeyboardId)
				.HasColumnName("win32KeyboardID")
				.IsRequired();

			builder.Property(e => e.AssetId)
				.IsRequired();

			// Nullable decimal(18, 0), so any stored value is a whole number of up to 18 digits.
			builder.Property(e => e.ConfigManagerErrorCode)
				.HasColumnType("decimal(18, 0)")
				.IsRequired(false)
				.HasPrecision(18, 0);

			// No column type is set, so EF Core picks one from the property's CLR type.
			builder.Property(e => e.ConfigManagerUserConfig)
				.IsRequired(false);

			builder.Property(e => e.Description)
				.HasMaxLength(450)
				.HasColumnType("nvarchar")
				.IsRequired(false);

			builder.Property(e => e.Layout)
				.HasMaxLength(50)
				.HasColumnType("nvarchar")
				.IsRequired(false);

			builder.Property(e => e.NumberOfFunctionKeys)
				.HasColumnType("decimal(18, 0)")
				.IsRequired(false)
				.HasPrecision(18, 0);

			// EF Core leaves this column out of inserts and updates and reads the value the
			// database produces after each save.
			builder.Property(e => e.LastChanged)
				.ValueGeneratedOnAddOrUpdate()
				.HasColumnType("datetime2")
				.IsRequired();
		}
	}
}
