/*
 * Configures how Entity Framework Core stores ExternalResource in the dbo.ExternalResource table.
 * It sets Id as the key and gives each column a SQL type and a required flag.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.ResourceApi;

namespace PrineMex.DL.Mappings.ResourceApi
{
    /// <summary>
    /// Maps the entity to the dbo.ExternalResource table.
    /// </summary>
    public class ExternalResourceMap : IEntityTypeConfiguration<ExternalResource>
    {
        public void Configure(EntityTypeBuilder<ExternalResource> builder)
        {
            builder.ToTable("ExternalResource", "dbo");
            builder.HasKey(t => t.Id);

            // The Id property maps to the ExternalResourceId column, and ValueGeneratedOnAdd lets
            // the database assign it when a row is inserted.
            builder.Property(t => t.Id).HasColumnName("ExternalResourceId").HasColumnType("bigint").IsRequired().ValueGeneratedOnAdd();
            // The hash is a required string column of at most 256 characters.
            builder.Property(t => t.ResourceFileHash).HasColumnName("ResourceFileHash").HasColumnType("varchar").IsRequired().HasMaxLength(256);
            builder.Property(t => t.ResourceFile).HasColumnName("ResourceFile").HasColumnType("varbinary(max)").IsRequired();
            builder.Property(t => t.Type).HasColumnName("Type").HasColumnType("int").IsRequired();
            builder.Property(t => t.LastChanged).HasColumnName("LastChanged").HasColumnType("datetime").IsRequired();
        }
    }
}
