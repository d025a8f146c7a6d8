/*
 * Configures how Entity Framework Core stores PowershellCategory entities in
 * dbo.PowershellCategories, with a store-generated CategoryId key, a required Name and an optional
 * Icon.
 */
using PrineMex.Domain.Powershell;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Powershell
{
    public class PowershellCategoryMap : IEntityTypeConfiguration<PowershellCategory>
    {
        /// <summary>
        /// The powershell category map
        /// </summary>
        public PowershellCategoryMap()
        {

        }

        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<PowershellCategory> builder)
        {
            // Primary Key
            builder.ToTable("PowershellCategories", "dbo");
            // CategoryId keeps its property name as its column name, unlike Permission's Id, which
            // is renamed to ID.
            builder.HasKey(t => t.CategoryId);

            // Properties
            builder.Property(t => t.CategoryId)
                .IsRequired()
                .ValueGeneratedOnAdd();

            // Required gives a NOT NULL column, so inserting a category with a null Name is
            // rejected by the database; the explicit ntext type, not the 150 limit, sets the store
            // type.
            builder.Property(t => t.Name)
                .HasColumnType("ntext")
                .HasMaxLength(150)
                .IsRequired();

            builder.Property(t => t.Icon)
                .HasColumnType("ntext")
                .IsRequired(false)
                .HasMaxLength(50);
        }
    }
}
