/*
 * Maps the IpLocation entity to the dbo.IpLocation table through the EF Core Fluent API, which EF
 * Core runs once while building the model. It sets the key, column types, length limits and which
 * columns may be null.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using PrineMex.Domain.IpLocation;

namespace PrineMex.DL.Mappings
{
	/// <summary>
	/// Describes the Fluent API configuration for <see cref="IpLocation" /> entity
	/// </summary>
	public class IpLocationMap : IEntityTypeConfiguration<IpLocation>
	{
		public IpLocationMap()
		{
		}

		public void Configure(EntityTypeBuilder<IpLocation> builder)
		{
			builder.ToTable("IpLocation", "dbo");

			builder.HasKey(e => e.Id);

			// The key column is named ipID and is filled by the database on insert, so new
			// entities need no Id set before saving.
			builder.Property(e => e.Id)
				.HasColumnName("ipID")
				.IsRequired()
				.ValueGeneratedOnAdd();

			// decimal(18, 0) stores whole numbers of up to 18 digits with no fractional part;
			// EndIp uses the same type.
			builder.Property(e => e.StartIp)
				.HasColumnType("decimal(18, 0)")
				.IsRequired()
				.HasPrecision(18, 0);

			builder.Property(e => e.EndIp)
				.HasColumnType("decimal(18, 0)")
				.IsRequired()
				.HasPrecision(18, 0);

			builder.Property(e => e.IPLocation)
				.HasMaxLength(200)
				.HasColumnType("nvarchar")
				.IsRequired();

			// These are non-Unicode varchar columns capped at 20 characters, unlike the nvarchar
			// columns around them.
			builder.Property(e => e.RealStart)
				.HasMaxLength(20)
				.HasColumnType("varchar")
				.IsUnicode(false)
				.IsRequired();

			builder.Property(e => e.RealEnd)
				.HasMaxLength(20)
				.HasColumnType("varchar")
				.IsUnicode(false)
				.IsRequired();

			// Columns from here down accept null, so rows may leave them empty.
			builder.Property(e => e.PackageShare)
				.HasMaxLength(2000)
				.HasColumnType("nvarchar")
				.IsRequired(false);

			builder.Property(e => e.ShareUsername)
				.HasMaxLength(100)
				.HasColumnType("nvarchar")
				.IsRequired(false);

			builder.Property(e => e.SharePassword)
				.HasMaxLength(1000)
				.HasColumnType("nvarchar")
				.IsRequired(false);

			// No type or length is given, so EF Core derives the column type from the property's
			// CLR type.
			builder.Property(e => e.ShareKeyHash)
				.IsRequired(false);

			builder.Property(e => e.CloudId)
				.HasMaxLength(128)
				.HasColumnType("nvarchar")
				.IsRequired(false);
		}
	}
}
