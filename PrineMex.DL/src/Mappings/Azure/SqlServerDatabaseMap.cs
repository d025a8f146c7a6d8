/*
 * Maps the SqlServerDatabase entity to the SQLServer_Databases table for EF Core, fixing column
 * types and nullability and tying each database row to one SqlServer through the required
 * SqlServerId foreign key.
 */
using PrineMex.Domain.SQL_Server;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Azure
{
    public class SqlServerDatabaseMap : IEntityTypeConfiguration<SqlServerDatabase>
    {
        public SqlServerDatabaseMap()
        {
        }
        public void Configure(EntityTypeBuilder<SqlServerDatabase> builder)
        {
            builder.ToTable("SQLServer_Databases");
            builder.HasKey(x => x.SqlDatabaseId);
            builder.HasKey(x => x.SqlDatabaseId);
            // The key is an INT the database generates on insert, so new entities are saved with
            // it unset.
            builder.Property(x => x.SqlDatabaseId)
                .HasColumnType("INT")
                .IsRequired()
                .ValueGeneratedOnAdd();
            // The size columns are nullable INT, so each holds at most 2,147,483,647 KB, about 2
            // TiB.
            builder.Property(x => x.DataFilesSizeKb)
                .HasColumnType("INT")
                .IsRequired(false);
            builder.Property(x => x.LogFilesSizeKb)
                .HasColumnType("INT")
                .IsRequired(false);
            builder.Property(x => x.LogFilesUsedSizeKb)
                .HasColumnType("INT")
                .IsRequired(false);
            builder.Property(x => x.Name)
                .HasColumnType("NVARCHAR(255)")
                .IsRequired(false)
                .HasMaxLength(255);
            builder.Property(x => x.Lastchanged)
                .HasColumnType("DATETIME")
                .IsRequired(false);
            // Because this foreign key is required, EF Core's convention makes the relationship
            // below cascade-delete databases with their server.
            builder.Property(x => x.SqlServerId)
                .HasColumnType("INT")
                .IsRequired();

            // SqlServer (1) --> SqlServerDatabase (N)
            builder.HasOne(x => x.SqlServer)
                .WithMany(x => x.Databases)
                .HasForeignKey(x => x.SqlServerId);
        }
    }
}
