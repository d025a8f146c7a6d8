/*
 * Maps the SqlServer domain entity to the qrySqlServer table for Entity Framework Core. EF Core
 * calls Configure once while it builds its model, and the mapped columns are then used for every
 * query and save of this entity.
 */
using PrineMex.Domain.SQL_Server;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.SQL_Server
{
    /// <summary>
    /// Entity framework map entries for the SqlServer entity.
    /// </summary>
    public class SqlServerMap : IEntityTypeConfiguration<Domain.SQL_Server.SqlServer>
    {
        /// <summary>
        /// stres the table and column name for this entity with the framework to apply at runtime, as well as the constraints and relationships between entities.
        /// </summary>
        /// <param name="builder"></param>
        public void Configure(EntityTypeBuilder<Domain.SQL_Server.SqlServer> builder)
        {
            builder.ToTable("qrySqlServer");

            // SqlServerId is the only key, so EF Core tracks rows and detects duplicates by this
            // value alone.
            builder.HasKey(o => o.SqlServerId);

            // ValueGeneratedOnAdd lets the database assign the bigint key on insert, so new
            // entities are saved without supplying one.
            builder.Property(o => o.SqlServerId).HasColumnType("bigint").IsRequired().ValueGeneratedOnAdd();

            builder.Property(o => o.AssetId).IsRequired();
            // Optional text columns accept null and declare their maximum lengths, for example
            // 1024 characters for paths and 255 for names.
            builder.Property(o => o.DataPath).HasColumnType("nvarchar").HasMaxLength(1024).IsRequired(false);
            builder.Property(o => o.FileVersion).HasColumnType("nvarchar").HasMaxLength(100).IsRequired(false);
            builder.Property(o => o.InstallPath).HasColumnType("nvarchar").HasMaxLength(1024).IsRequired(false);
            builder.Property(o => o.IsWow64).IsRequired(false);
            builder.Property(o => o.Language).IsRequired(false);
            builder.Property(o => o.SkuName).HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
            builder.Property(o => o.SpLevel).IsRequired(false);
            builder.Property(o => o.Version).HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
            builder.Property(o => o.DisplayVersion).HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
            // Stored in the SQL Server datetime type.
            builder.Property(o => o.LastChanged).HasColumnType("datetime").IsRequired(false);
            // The service name, authentication mode and clustering flag are the required columns
            // besides the key.
            builder.Property(o => o.ServiceName).HasColumnType("nvarchar").HasMaxLength(255).IsRequired(true);
            // The property name differs from the column name, so this mapping must change with
            // either one.
            builder.Property(o => o.SqlAuthenticationMode).HasColumnName("AuthenticationMode").IsRequired(true);
            builder.Property(o => o.IsClustered).IsRequired(true);
            builder.Property(o => o.ClusterId).IsRequired(false);
            builder.Property(o => o.InstanceId).HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
            builder.Property(o => o.InstanceName).HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
        }
    }
}
