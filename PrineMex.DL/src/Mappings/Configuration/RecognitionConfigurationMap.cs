using PrineMex.Domain.Configuration;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Configuration
{
    /// <summary>
    /// The RecognitionConfigurationMap class is an EF Core entity type configuration class
    /// specifically designed to define the mapping configuration for the
    /// RecognitionConfiguration entity to its corresponding database table using EF Core's
    /// configuration API.
    /// </summary>
    public class RecognitionConfigurationMap : IEntityTypeConfiguration<RecognitionConfiguration>
    {
        public RecognitionConfigurationMap() { }

        /// <summary>
        /// Configures the entity of type RecognitionConfiguration using EF Core's configuration API.
        /// </summary>
        /// <param name="builder">The EntityTypeBuilder instance for RecognitionConfiguration.</param>
        public void Configure(EntityTypeBuilder<RecognitionConfiguration> builder)
        {
            builder.ToTable("recognitionConfiguration", "PrineMex");
            builder.HasKey(x => x.Id);
            // Ids come from the database on insert, so new rows should leave Id unset.
            builder.Property(x => x.Id).HasColumnName("Id").IsRequired().ValueGeneratedOnAdd();
            builder.Property(x => x.Environment).IsRequired();
            // The explicit column type sets the database column, while the 4000 limit stays in the
            // model's metadata.
            builder.Property(x => x.Token).HasColumnType("nvarchar(MAX)").IsRequired().HasMaxLength(4000);
            // datetime2(7) keeps the full 100-nanosecond precision of a .NET DateTime.
            builder.Property(x => x.LastChanged).HasColumnType("datetime2(7)").IsRequired();
            // Both catalog times are nullable, so a configuration row can be stored before either
            // catalog time has a value.
            builder.Property(x => x.LastCatalogBrandModelOsUpdate).HasColumnType("datetime2(7)").IsRequired(false);
            builder.Property(x => x.LastCatalogSoftwareUpdate).HasColumnType("datetime2(7)").IsRequired(false);
        }
    }
}
