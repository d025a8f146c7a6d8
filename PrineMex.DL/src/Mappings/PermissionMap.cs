/*
 * Maps the Permission entity to the dbo.Permissions table for Entity Framework Core, which calls
 * Configure while it builds the model. It sets a store-generated key and two optional text
 * columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class PermissionMap : IEntityTypeConfiguration<Permission>
    {
        /// <summary>
        /// The permission map
        /// </summary>
        public PermissionMap()
        {

        }

        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Permission> builder)
        {
            // Primary Key
            builder.ToTable("Permissions", "dbo");
            // Id is stored in a column named ID, and the database assigns its value on insert.
            builder.HasKey(t => t.Id);

            // Properties
            builder.Property(t => t.Id)
                .HasColumnName("ID")
                .IsRequired()
                .ValueGeneratedOnAdd();

            // The explicit ntext type sets the store type, not the 300 limit; null is allowed.
            builder.Property(t => t.Name)
                .HasColumnType("ntext")
                .IsRequired(false)
                .HasMaxLength(300);

            builder.Property(t => t.Icon)
                .HasColumnType("ntext")
                .IsRequired(false)
                .HasMaxLength(300);
        }
    }
}
