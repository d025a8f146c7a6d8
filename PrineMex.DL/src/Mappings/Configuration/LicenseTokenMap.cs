using PrineMex.Domain.Configuration;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Configuration
{
    /// <summary>
    /// The LicenseTokenMap class is an EF Core entity type configuration class
    /// specifically designed to define the mapping configuration for the
    /// LicenseToken entity to its corresponding database table using EF Core's
    /// configuration API.
    /// </summary>
    public class LicenseTokenMap : IEntityTypeConfiguration<LicenseToken>
    {
        public LicenseTokenMap() { }

        /// <summary>
        /// Configures the entity of type LicenseToken using EF Core's configuration API.
        /// </summary>
        /// <param name="builder">The EntityTypeBuilder instance for LicenseToken.</param>
        public void Configure(EntityTypeBuilder<LicenseToken> builder)
        {
            builder.ToTable("recognitionLicenseTokens", "PrineMex");
            builder.HasKey(x => x.Id);
            // Ids come from the database on insert, so new tokens should leave Id unset.
            builder.Property(x => x.Id).HasColumnName("Id").IsRequired().ValueGeneratedOnAdd();
            // Stored by name.
            builder.Property(x => x.Environment).HasConversion<string>().IsRequired();
            builder.Property(x => x.TokenType).HasConversion<string>().IsRequired();
            // The explicit column type sets the database column, while the 4000 limit stays in the
            // model's metadata.
            builder.Property(x => x.Token).HasColumnType("nvarchar(MAX)").IsRequired().HasMaxLength(4000);
            builder.Property(x => x.LastChanged).HasColumnType("datetime2(7)").IsRequired();
            // ErrorMessage has no column, so it is never saved and is left at its default when a
            // token is loaded.
            builder.Ignore(t => t.ErrorMessage);
        }
    }
}
