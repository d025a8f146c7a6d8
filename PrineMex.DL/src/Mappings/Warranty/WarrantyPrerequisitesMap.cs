using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Warranty;

namespace PrineMex.DL.Mappings.Warranty
{
	/// <summary>
	/// mapping of WarrantyPrerequisites
	/// </summary>
	public class WarrantyPrerequisitesMap : IEntityTypeConfiguration<WarrantyPrerequisites>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public WarrantyPrerequisitesMap()
		{
		}

		/// <summary>
		/// Configure the entity type.
		/// </summary>
		/// <param name="builder">The entity type builder.</param>
		public void Configure(EntityTypeBuilder<WarrantyPrerequisites> builder)
		{
			// Table name
			builder.ToTable("WarrantyPrerequisitesCheck", "dbo");
			// Unlike the other maps, the key keeps its property name as the column name.
			builder.HasKey(x => x.WarrantyPrerequisitesCheckId);

			// Mapping properties 
			builder.Property(x => x.WarrantyPrerequisitesCheckId).IsRequired().ValueGeneratedOnAdd();
			// Server names longer than 60 characters will not fit the column.
			builder.Property(x => x.ServerName).HasColumnType("nvarchar").HasMaxLength(60).IsRequired();
			builder.Property(x => x.HasInternetAccess).IsRequired();
			// Marked as generated on add and update, so EF Core never writes this value and reads
			// it back from the database after each save.
			builder.Property(x => x.CheckStarted).HasColumnType("datetime").IsRequired().ValueGeneratedOnAddOrUpdate();
		}
	}
}
