/*
 * Tells Entity Framework Core how the Warranty entity maps to the dbo.Warranty table, setting its
 * key, column names, SQL types, maximum lengths and which columns accept null.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using PrineMex.Domain.Warranty;

namespace PrineMex.DL.Mappings.Warranty
{
	/// <summary>
	/// mapping of Warranty
	/// </summary>
	public class WarrantyMap : IEntityTypeConfiguration<Domain.Warranty.Warranty>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public WarrantyMap()
		{
		}

		/// <summary>
		/// Configure the entity type.
		/// </summary>
		/// <param name="builder">The entity type builder.</param>
		public void Configure(EntityTypeBuilder<Domain.Warranty.Warranty> builder)
        {
			// Table name
			builder.ToTable("Warranty", "dbo");
			// The key is the Id property, stored under the column name WarrantyId with values
			// generated on insert, so new rows need no Id set by the caller.
			builder.HasKey(x => x.Id);

			// Mapping properties
			builder.Property(x => x.Id).HasColumnName("WarrantyId").IsRequired().ValueGeneratedOnAdd();
			builder.Property(x => x.AssetId).IsRequired();
			builder.Property(x => x.LastWarrantyTry).HasColumnType("datetime").IsRequired();
			// LastWarrantySuccess may be null while LastWarrantyTry is required, so a row can
			// record a try with no success date.
			builder.Property(x => x.LastWarrantySuccess).HasColumnType("datetime").IsRequired(false);
			builder.Property(x => x.PurchaseCountry).HasColumnType("nvarchar").IsRequired(false).HasMaxLength(255);
			builder.Property(x => x.ShipDate).HasColumnType("datetime").IsRequired(false);
			builder.Property(x => x.ForceUpdate).IsRequired();
			builder.Property(x => x.Error).HasColumnType("nvarchar").IsRequired(false).HasMaxLength(1024);
		}
	}
}
