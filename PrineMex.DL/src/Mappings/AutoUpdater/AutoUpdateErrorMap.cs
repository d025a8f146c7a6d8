/*
 * Maps AutoUpdateError entities for Entity Framework Core onto ls_as_autoupdater_error in the
 * glidr schema. Version text is stored through the string properties VersionInternal and
 * PreviousVersionInternal, while Version and PreviousVersion stay out of the table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.AutoUpdater;

namespace PrineMex.DL.Mappings.AutoUpdater
{
    public class AutoUpdateErrorMap : IEntityTypeConfiguration<AutoUpdateError>
    {
        public void Configure(EntityTypeBuilder<AutoUpdateError> builder)
        {
            builder.ToTable("ls_as_autoupdater_error", "glidr");

            builder.HasKey(x => x.Id);

            builder.Property(x => x.Id).HasColumnName("autoupdater_error_id").HasColumnType("int").IsRequired()
                .ValueGeneratedOnAdd();
            builder.Property(x => x.VersionInternal).HasColumnName("autoupdate_version").HasColumnType("nvarchar")
                .IsRequired().HasMaxLength(20);
            // Unlike the current version, the previous version may be null.
            builder.Property(x => x.PreviousVersionInternal).HasColumnName("autoupdate_previous_version")
                .HasColumnType("nvarchar").HasMaxLength(20).IsRequired(false);
            builder.Property(x => x.ErrorMessage).HasColumnName("error_message").HasColumnType("nvarchar(max)").IsRequired();
            builder.Property(x => x.IsSentToApi).HasColumnName("sent_to_api").HasColumnType("bit").IsRequired();
            // ValueGeneratedOnAddOrUpdate keeps DateOccurred out of both inserts and updates, so a
            // value set in code is not written and EF Core reads back what the database produced
            // after each save.
            builder.Property(x => x.DateOccurred).HasColumnName("date_occurred").HasColumnType("datetime2").IsRequired()
                .ValueGeneratedOnAddOrUpdate();

            // Ignored properties get no column, so they are never saved or loaded by EF Core.
            builder.Ignore(x => x.Version);
            builder.Ignore(x => x.PreviousVersion);
        }
    }
}
