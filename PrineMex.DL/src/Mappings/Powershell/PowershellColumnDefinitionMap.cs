/*
 * Maps PowershellColumnDefinition rows in dbo.PowershellColumnDefinitions, each belonging to a
 * PowershellDefinition through PowershellDefinitionId. The relationship is declared from the
 * parent side in PowershellDefinitionMap, so this map only makes the foreign key property
 * required.
 */
using PrineMex.Domain.Powershell;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;

namespace PrineMex.DL.Mappings.Powershell
{
    public class PowershellColumnDefinitionMap : IEntityTypeConfiguration<PowershellColumnDefinition>
    {
        /// <summary>
        /// The powershell column definition map
        /// </summary>
        public PowershellColumnDefinitionMap()
        {

        }

        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<PowershellColumnDefinition> builder)
        {
            // Primary Key
            builder.ToTable("PowershellColumnDefinitions", "dbo");
            builder.HasKey(t => t.PowershellColumnDefinitionId);

            // Properties
            builder.Property(t => t.PowershellColumnDefinitionId)
                .IsRequired()
                .ValueGeneratedOnAdd();

            // Required, so every column definition needs a parent; PowershellDefinitionMap's
            // one-to-many mapping uses this property as its foreign key.
            builder.Property(t => t.PowershellDefinitionId)
                .IsRequired();

            builder.Property(t => t.Name)
                .HasColumnType("ntext")
                .HasMaxLength(150)
                .IsRequired();

            // Type may be null, unlike Name, which every column definition must have.
            builder.Property(t => t.Type)
                .HasColumnType("ntext")
                .IsRequired(false)
                .HasMaxLength(150);
        }
    }
}
