/*
 * Configures Entity Framework Core to store SoftwareUni rows in the SoftwareUni table of the
 * custom schema, with a store-generated key, nullable text columns capped in length, and required
 * flag, OS type and Added columns. It also links three child collections (Softwares,
 * MacApplications and LinuxSoftwares), each of which points back through its own SoftwareUniId
 * foreign key. EF Core calls Configure while it builds the model, once this configuration is
 * registered.
 */
namespace PrineMex.DL.Mappings.Softwares
{
    using PrineMex.Domain.Softwares;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    /// <summary>
    /// The software uni map.
    /// </summary>
    public class SoftwareUniMap : IEntityTypeConfiguration<SoftwareUni>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SoftwareUniMap"/> class.
        /// </summary>
        public SoftwareUniMap()
        {
        }

        /// <summary>
        /// The configure.
        /// </summary>
        /// <param name="builder">
        /// The builder.
        /// </param>
        public void Configure(EntityTypeBuilder<SoftwareUni> builder)
        {
            // The explicit schema means queries and migrations target custom.SoftwareUni rather
            // than the default schema.
            builder.ToTable(@"SoftwareUni", @"custom");

            // Primary Key
            builder.HasKey(t => t.Id);

            // Max Length
            builder.Property(t => t.Id)
                .HasColumnName(@"SoftwareUniID")
                .IsRequired()
                .ValueGeneratedOnAdd();

            // Null is allowed, and the 300 limit sets the column size in the generated schema.
            builder.Property(t => t.SoftwareName)
                .IsRequired(false)
                .HasMaxLength(300);

            builder.Property(t => t.SoftwarePublisher)
                .IsRequired(false)
                .HasMaxLength(256);

            builder.Property(t => t.Approved)
                .IsRequired();

            builder.Property(t => t.OSType)
                .IsRequired();

            builder.Property(t => t.Added)
                .IsRequired();

            builder.Property(t => t.ApplicationId)
                .IsRequired(false)
                .HasMaxLength(200);

            // Each child type keeps its own SoftwareUniId column.
            builder.HasMany(t => t.Softwares)
                .WithOne(x => x.SoftwareUni)
                .HasForeignKey(x => x.SoftwareUniId);

            builder.HasMany(t => t.MacApplications)
                .WithOne(x => x.SoftwareUni)
                .HasForeignKey(x => x.SoftwareUniId);

            builder.HasMany(t => t.LinuxSoftwares)
                .WithOne(x => x.SoftwareUni)
                .HasForeignKey(x => x.SoftwareUniId);
        }
    }
}
