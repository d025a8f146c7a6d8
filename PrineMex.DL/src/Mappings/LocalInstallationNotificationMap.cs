/*
 * Configures how Entity Framework Core stores local installation notifications in the
 * dbo.LocalInstallationNotification table. Text columns are non-Unicode varchar, and most fields
 * are required. The links, permission and the two dates are optional.
 */
using PrineMex.Domain.LocalInstallationNotifications;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    public class LocalInstallationNotificationMap : IEntityTypeConfiguration<LocalInstallationNotification>
    {

        public LocalInstallationNotificationMap()
        {
        }

        public void Configure(EntityTypeBuilder<LocalInstallationNotification> builder)
        {
            builder.ToTable("LocalInstallationNotification", "dbo");


            // No HasKey call is made here, so the key comes from EF Core's convention for a
            // property named Id. The database generates its value on insert.
            builder.Property(x => x.Id).IsRequired().ValueGeneratedOnAdd();
           builder.Property(x => x.Criticality).IsRequired();
            builder.Property(x => x.Category).IsRequired();
            builder.Property(x => x.Icon).IsRequired().HasColumnType("varchar").HasMaxLength(50);

            builder.Property(x => x.Title).IsRequired().HasColumnType("varchar").HasMaxLength(250);
            builder.Property(x => x.MenuUrl).IsRequired(false).HasColumnType("varchar").HasMaxLength(250);
            builder.Property(x => x.KbUrl).IsRequired(false).HasColumnType("varchar").HasMaxLength(250);
            // varchar(MAX) removes the length cap that the other text columns carry.
            builder.Property(x => x.Description).IsRequired().HasColumnType("varchar(MAX)");
            
            builder.Property(x => x.PermissionId).IsRequired(false);
            // Both optional dates map to datetime2, which has a wider range and finer precision
            // than datetime.
            builder.Property(x => x.DateValidUntil).IsRequired(false).HasColumnType("datetime2");
            builder.Property(x => x.IsDismissable).IsRequired();
            builder.Property(x => x.EventDateToShow).IsRequired(false).HasColumnType("datetime2");
            // DateAdded has no column, so it is never saved and is not filled in when a
            // notification is loaded.
            builder.Ignore(x => x.DateAdded);


        }
    }
}
