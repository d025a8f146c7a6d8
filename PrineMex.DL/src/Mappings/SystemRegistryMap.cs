/*
 * Tells Entity Framework Core how SystemRegistry rows are stored. Configure puts the entity in a
 * named table and schema taken from ConstSQLSystem, with RegId as a store-generated key. It also
 * makes the three text columns optional and caps their lengths.
 */
using PrineMex.Domain;
using PrineMex.DL.Mappings.SQL;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    public class SystemRegistryMap : IEntityTypeConfiguration<SystemRegistry>
    {
        public SystemRegistryMap()
        {
        }

        public void Configure(EntityTypeBuilder<SystemRegistry> builder)
        {
            builder.ToTable(ConstSQLSystem.cSystemRegistryTable, ConstSQLSystem.cSystemSchemaName);

            // Primary Key
            builder.HasKey(e => e.RegId);

            // Properties
            builder.Property(e => e.RegId).IsRequired().ValueGeneratedOnAdd();
            // These lengths also shape the generated columns: 50, 1000 and 200 characters, so
            // longer values will not fit.
            builder.Property(e => e.Rootkey).HasColumnType(ConstFieldType.cNVarchar).IsRequired(false).HasMaxLength(50);
            builder.Property(e => e.RegPath).HasColumnType(ConstFieldType.cNVarchar).IsRequired(false).HasMaxLength(1000);
            builder.Property(e => e.Regvalue).HasColumnType(ConstFieldType.cNVarchar).IsRequired(false).HasMaxLength(200);
            // Enabled is required but gets no explicit column type, so the provider's default
            // mapping for its CLR type is used.
            builder.Property(e => e.Enabled).IsRequired();
        }
    }
}
