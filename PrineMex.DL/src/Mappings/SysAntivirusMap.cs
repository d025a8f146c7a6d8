namespace PrineMex.DL.Mappings
{
    using PrineMex.Domain;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    /// <summary>
    /// The sys antivirus map.
    /// </summary>
    public class SysAntivirusMap : IEntityTypeConfiguration<SysAntivirus>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SysAntivirusMap"/> class.
        /// </summary>
        public SysAntivirusMap()
        {
        }

        /// <summary>
        /// The configure.
        /// </summary>
        /// <param name="builder">
        /// The builder.
        /// </param>
        public void Configure(EntityTypeBuilder<SysAntivirus> builder)
        {
            // The key column is named ID, not SysAntivirusID, so the property name and the column
            // name differ here.
            builder.ToTable(@"SysAntivirus", @"custom");

            // Primary Key
            builder.HasKey(t => t.Id);

            // Max Length
            builder.Property(t => t.Id)
                .HasColumnName(@"ID")
                .IsRequired()
                .ValueGeneratedOnAdd();

            // The product name is required; a null value or one over 300 characters is rejected by
            // the database on save.
            builder.Property(t => t.Software)
                .IsRequired()
                .HasMaxLength(300);
        }
    }
}
