using PrineMex.Domain.Echo;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Echo
{
    /// <summary>
    /// Defines the EF Core entity mapping for the <see cref="EchoUrl"/> entity (table EchoUrl).
    /// </summary>
    public class EchoUrlMap : IEntityTypeConfiguration<EchoUrl>
    {
        /// <summary>
        /// Initializes the EchoUrl entity mapping.
        /// </summary>
        public EchoUrlMap()
        {
        }

        /// <summary>
        /// Configures the EchoUrl entity mapping.
        /// </summary>
        /// <param name="builder">Entity type builder for the EchoUrl entity.</param>
        public void Configure(EntityTypeBuilder<EchoUrl> builder)
        {
            builder.ToTable("EchoUrl", (string)null);
            builder.HasKey((EchoUrl x) => x.Id);
            // The key is stored in the column echourlid rather than Id.
            builder.Property(x => x.Id).HasColumnName("echourlid").HasColumnType("UNIQUEIDENTIFIER").IsRequired(true);
            // Url is required and stored as non-Unicode VARCHAR, so it holds at most 256
            // characters. SQL Server rejects longer values when saving.
            builder.Property(x => x.Url).HasColumnType("VARCHAR(256)").IsRequired(true).HasMaxLength(256);
            // EchoGroupUrls is left out of the model, so EF Core never loads, tracks or saves it,
            // and no relationship is built through this property.
            builder.Ignore(x => x.EchoGroupUrls);
        }
    }
}
