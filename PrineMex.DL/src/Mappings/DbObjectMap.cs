/*
 * Tells Entity Framework Core how DbObject rows are stored. Configure receives the entity builder
 * and sets, column by column, which values are required and how long they may be. The database
 * never generates the key, so each caller must supply a unique name before saving.
 */
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Maps report objects to Ralvorix.DbObjects, keyed by a caller-supplied name of at most 75
    /// characters.
    /// </summary>
    public class DbObjectMap : IEntityTypeConfiguration<Domain.DbObject>
    {
        public DbObjectMap()
        {

        }

        /// <summary>
        /// Because the name uses ValueGeneratedNever, an unset or repeated name reaches the insert
        /// as given rather than being replaced.
        /// </summary>
        public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Domain.DbObject> builder)
        {

            // Table & Column Mappings
            builder.ToTable("DbObjects", "Ralvorix");

            // Primary Key
            builder.HasKey(t => t.DbObjName);

            // Properties
            builder.Property(t => t.DbObjName)
                .IsRequired()
                .HasMaxLength(75)
                .ValueGeneratedNever();

            // int.MaxValue sets no practical limit on query length.
            builder.Property(t => t.Query)
                .IsRequired()
                .HasMaxLength(int.MaxValue);

            // Comment text is stored as non-Unicode.
            builder.Property(t => t.Comment)
                .IsRequired()
                .IsUnicode(false)
                .HasMaxLength(300);

            builder.Property(t => t.DisplayName)
                .IsRequired()
                .HasMaxLength(300);

            // The only optional column here, so rows may leave this flag null.
            builder.Property(t => t.HdOverseerOnly)
                .IsRequired(false);
        }
    }
}
