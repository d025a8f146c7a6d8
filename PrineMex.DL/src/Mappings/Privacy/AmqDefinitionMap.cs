/*
 * Maps AmqDefinition entities for Entity Framework Core to table Dbo.AMQDefinition, storing the Id
 * key as a uniqueidentifier in column AMQId. Sql and LastUpdateDate are required, while
 * description, prerequisite SQL, title and data are optional varchar columns with set limits.
 */
using PrineMex.Domain.Privacy;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Privacy
{
    public class AmqDefinitionMap : IEntityTypeConfiguration<AmqDefinition>
    {
        public AmqDefinitionMap()
        {
        }
        public void Configure(EntityTypeBuilder<AmqDefinition> builder)
        {
            builder.ToTable("AMQDefinition", "Dbo");
            builder.HasKey(_ => _.Id);
            builder.Property(x => x.Id).IsRequired().HasColumnName("AMQId").HasColumnType("uniqueidentifier");
            builder.Property(x => x.Description).IsRequired(false).HasColumnType("varchar").HasMaxLength(1000);
            builder.Property(x => x.PrerequisiteSql).IsRequired(false).HasColumnType("varchar").HasMaxLength(4000);
            builder.Property(x => x.Sql).IsRequired().HasColumnType("varchar").HasMaxLength(4000);
            builder.Property(x => x.Title).IsRequired(false).HasColumnType("varchar").HasMaxLength(255);
            builder.Property(x => x.LastUpdateDate).IsRequired().HasColumnType("datetime");
            // Data takes int.MaxValue as its maximum length, unlike the fixed caps on the other
            // text columns.
            builder.Property(x => x.Data).IsRequired(false).HasColumnType("varchar").HasMaxLength(int.MaxValue);
            // CrudAction is left out of the model, so it has no column and is never saved or
            // loaded.
            builder.Ignore(x => x.CrudAction);
        }
    }
}
