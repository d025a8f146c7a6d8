using System.ComponentModel.DataAnnotations.Schema;
using Entreg = PrineMex.Domain.ResourceApi.IExternalResource;
using PrineMex.Domain.ResourceApi;

namespace PrineMex.DL.Mappings.ResourceApi
{
    /// <summary>
    /// Maps the entity to the ExternalResource table; the parameterless form uses the dbo schema.
    /// </summary>
    public class ExternalResourceMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<PrineMex.Domain.ResourceApi.ExternalResource>
    {
        public ExternalResourceMap() : this("dbo")
        { }

        public ExternalResourceMap(string schema)
        {
            this.ToTable("ExternalResource", schema);
            this.HasKey(t => t.Id);

            // The key column is named ExternalResourceId and filled by the database on insert, so
            // new entities are saved without an Id.
            this.Property(t => t.Id).HasColumnName("ExternalResourceId").HasColumnType("bigint").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.ResourceFileHash).HasColumnName("ResourceFileHash").HasColumnType("varchar").IsRequired().HasMaxLength(256);
            // The file bytes are stored unbounded as varbinary(max).
            this.Property(t => t.ResourceFile).HasColumnName("ResourceFile").HasColumnType("varbinary").IsMaxLength().IsRequired();
            this.Property(t => t.Type).HasColumnName("Type").HasColumnType("int").IsRequired();
            this.Property(t => t.LastChanged).HasColumnName("LastChanged").HasColumnType("datetime").IsRequired();
        }
    }
}
