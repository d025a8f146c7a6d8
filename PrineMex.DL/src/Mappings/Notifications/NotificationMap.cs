using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Notifications;

namespace PrineMex.DL.Mappings.Notifications
{
    /// <summary>
    /// The cloud notifications, their categories and the users each is shown to. Their tables take the entities' names
    /// in dbo, as LocalInstallationNotification does.
    /// </summary>
    public class NotificationMap : IEntityTypeConfiguration<Notification>
    {
        public void Configure(EntityTypeBuilder<Notification> builder)
        {
            builder.ToTable("Notification", "dbo");
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).IsRequired().ValueGeneratedNever();
            builder.Property(x => x.Content).IsRequired().HasColumnType("nvarchar(max)");
            builder.Property(x => x.ExpirationDate).IsRequired().HasColumnType("datetime2");
            builder.Property(x => x.NotificationCategoryId).IsRequired();
            builder.HasOne<NotificationCategory>().WithMany().HasForeignKey(x => x.NotificationCategoryId);
            builder.HasMany(x => x.Users).WithOne().HasForeignKey(x => x.NotificationId);
        }
    }

    public class NotificationUserMap : IEntityTypeConfiguration<NotificationUser>
    {
        public void Configure(EntityTypeBuilder<NotificationUser> builder)
        {
            builder.ToTable("NotificationUser", "dbo");
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).IsRequired().ValueGeneratedOnAdd();
            builder.Property(x => x.UserId).IsRequired();
            builder.Property(x => x.IsRead).IsRequired();
        }
    }

    public class NotificationCategoryMap : IEntityTypeConfiguration<NotificationCategory>
    {
        public void Configure(EntityTypeBuilder<NotificationCategory> builder)
        {
            builder.ToTable("NotificationCategory", "dbo");
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).IsRequired().ValueGeneratedNever();
            builder.Property(x => x.Name).IsRequired().HasColumnType("nvarchar").HasMaxLength(250);
            builder.Property(x => x.IsSelected).IsRequired();
        }
    }
}
