/*
 * Maps SystemScanQueue onto its table in the system schema, keyed by a store-generated ScanId.
 * Configure makes every column required, so ServerName, Type and ScanTarget must be set before an
 * entity is saved.
 */
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.DL.Mappings.SQL;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    public class SystemScanQueueMap : IEntityTypeConfiguration<SystemScanQueue>
    {
        public SystemScanQueueMap()
        {
        }

        public void Configure(EntityTypeBuilder<SystemScanQueue> builder)
        {
            builder.ToTable(ConstSQLSystem.cTableSystemScanQueue, ConstSQLSystem.cSystemSchemaName);

            // Primary Key
            builder.HasKey(e => e.ScanId);

            // Properties
            builder.Property(e => e.ScanId).HasColumnType(ConstFieldType.cBigInt).IsRequired(true).ValueGeneratedOnAdd();
            builder.Property(e => e.ServerName).HasColumnType(ConstFieldType.cNVarchar).HasMaxLength(60).IsRequired(true);
            // Type has no column type, so EF Core uses the default mapping for its CLR type; for
            // an enum, that default stores the underlying integer.
            builder.Property(e => e.Type).IsRequired(true);
            builder.Property(e => e.ScanTarget).HasColumnType(ConstFieldType.cNVarchar).HasMaxLength(300).IsRequired(true);
        }
    }
}
