/*
 * Configures how Entity Framework Core stores PowershellDefinition in dbo.PowershellDefinitions
 * and links it to an asset type and to its column definitions. The one-to-many mapping here points
 * to PowershellColumnDefinition's PowershellDefinitionId, which PowershellColumnDefinitionMap
 * marks as required.
 */
using PrineMex.Domain.Powershell;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Powershell
{
    public class PowershellDefinitionMap : IEntityTypeConfiguration<PowershellDefinition>
    {
        /// <summary>
        /// The powershell definition map
        /// </summary>
        public PowershellDefinitionMap()
        {

        }

        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<PowershellDefinition> builder)
        {
            // Primary Key
            builder.ToTable("PowershellDefinitions", "dbo");
            builder.HasKey(t => t.PowershellDefinitionId);

            // Properties
            builder.Property(t => t.PowershellDefinitionId)
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(t => t.AssetTypeId)
                .IsRequired();

            builder.Property(t => t.CategoryId)
                .IsRequired();

            builder.Property(t => t.Name)
                .HasColumnType("ntext")
                .HasMaxLength(150)
                .IsRequired(false);

            // Content is optional; the explicit ntext type, not the 4000 limit, sets the column's
            // store type.
            builder.Property(t => t.Content)
                .HasColumnType("ntext")
                .IsRequired(false)
                .HasMaxLength(4000);

            // Enabled and SystemDefault are required, so each definition stores both flags.
            builder.Property(t => t.Enabled)
                .IsRequired();

            builder.Property(t => t.SystemDefault)
                .IsRequired();

            // Relationships
            builder.HasOne(t => t.AssetType);
            // WithOne() has no navigation, so a column definition reaches its parent only through
            // PowershellDefinitionId. Because that foreign key is required and no OnDelete is set,
            // EF Core uses cascade delete, so deleting a definition also deletes its column
            // definitions.
            builder.HasMany(t => t.PowershellColumnDefinitions)
                .WithOne()
                .HasForeignKey(t => t.PowershellDefinitionId);
        }
    }
}
