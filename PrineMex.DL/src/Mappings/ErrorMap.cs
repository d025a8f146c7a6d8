/*
 * Maps the Error entity to the "Error" table for EF Core, keyed on ErrorId, with ErrorType
 * required and the message and server columns optional, non-Unicode VARCHAR text of bounded
 * length.
 */
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    public class ErrorMap : IEntityTypeConfiguration<Error>
    {
        public ErrorMap()
        {
        }

        public void Configure(EntityTypeBuilder<Error> builder)
        {
            // A null schema places the table in the model's default schema.
            builder.ToTable("Error", (string)null);
            builder.HasKey((Error x) => x.ErrorId);
            builder.Property((Error x) => x.ErrorId).IsRequired(true);
            builder.Property((Error x) => x.ErrorType).IsRequired(true);
            // The max length repeats the VARCHAR size so the model and the column agree.
            builder.Property((Error x) => x.Errormsg).HasColumnType("VARCHAR(4000)").HasMaxLength(4000).IsRequired(false);
            builder.Property((Error x) => x.Scanserver).HasColumnType("VARCHAR(300)").HasMaxLength(300).IsRequired(false);
        }
    }
}
