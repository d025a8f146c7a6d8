/*
 * Maps SystemReport onto a table in the system schema. The key is the Reportquery text itself
 * rather than a generated number. Configure also sets the audit columns for who created or changed
 * a row and when, and the length limits the schema will use.
 */
using PrineMex.Domain;
using PrineMex.DL.Mappings.SQL;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    public class SystemReportMap : IEntityTypeConfiguration<SystemReport>
    {
        public SystemReportMap()
        {
        }

        /// <summary>
        /// Because the key is a caller-supplied string marked ValueGeneratedNever, each new
        /// SystemReport must carry a unique, non-null Reportquery of at most 200 characters before
        /// it is added.
        /// </summary>
        public void Configure(EntityTypeBuilder<SystemReport> builder)
        {
            builder.ToTable(ConstSQLSystem.cSystemReportTable, ConstSQLSystem.cSystemSchemaName);

            // Primary Key
            builder.HasKey(e => e.Reportquery);

            // Properties
            builder.Property(e => e.Reportquery).HasColumnType(ConstFieldType.cNVarchar).IsRequired(true).HasMaxLength(200).ValueGeneratedNever();
            builder.Property(e => e.Reporttitle).HasColumnType(ConstFieldType.cNVarchar).IsRequired(false).HasMaxLength(450);
            builder.Property(e => e.ChangedBy).HasColumnType(ConstFieldType.cNVarchar).IsRequired(false).HasMaxLength(150);
            // LastChanged and Created are optional date columns that this mapping never fills, so
            // whoever saves a report must set the audit fields.
            builder.Property(e => e.LastChanged).HasColumnType(ConstFieldType.cDateTime).IsRequired(false);
            builder.Property(e => e.Created).HasColumnType(ConstFieldType.cDateTime).IsRequired(false);
            builder.Property(e => e.CreatedBy).HasColumnType(ConstFieldType.cNVarchar).IsRequired(false).HasMaxLength(150);
        }
    }
}
