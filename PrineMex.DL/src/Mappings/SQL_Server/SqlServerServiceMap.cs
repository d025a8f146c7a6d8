/*
 * Maps the SqlServerService entity to its table for Entity Framework Core, setting its key, column
 * types, optional columns, link to a parent SqlServer and one unmapped property.
 */
using PrineMex.Domain.SQL_Server;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.SQL_Server
{
    public class SqlServerServiceMap : IEntityTypeConfiguration<SqlServerService>
    {
        public SqlServerServiceMap() { }

        public void Configure(EntityTypeBuilder<SqlServerService> builder)
        {
            builder.ToTable(ConstMappings.TABLE_SQLSERVERSERVICE, ConstMappings.SCHEMA_SQLSERVER);

            builder.HasKey(t => t.Id);
            builder.Property(t => t.Id).IsRequired();
            // The database assigns Id when a row is inserted.
            builder.Property(t => t.Id).ValueGeneratedOnAdd();
            builder.Property(t => t.SqlServerId).HasColumnType(ConstMappings.COLTYPE_INT).IsRequired();
            builder.Property(t => t.State).IsRequired(false);
            builder.Property(t => t.StartupType).IsRequired(false);
            builder.Property(t => t.Name).HasColumnType(ConstMappings.COLTYPE_VARCHAR).IsRequired(false).HasMaxLength(255);

            // Each service belongs to one SqlServer and appears in that server's Services
            // collection, linked through SqlServerId.
            builder.HasOne(t => t.SqlServer).WithMany(t => t.Services).HasForeignKey(t => t.SqlServerId);

            // InstanceId gets no column, so Entity Framework Core neither saves nor loads it.
            builder.Ignore(t => t.InstanceId);
        }
    }
}
