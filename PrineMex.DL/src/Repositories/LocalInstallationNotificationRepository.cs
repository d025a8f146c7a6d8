using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.LocalInstallationNotifications;
using PrineMex.IDL;
using System.Linq;

namespace PrineMex.DL.Repositories;

/// <summary>
/// A notification is the same one as a stored row of its title.
/// </summary>
public class LocalInstallationNotificationRepository : RepositoryBase<LocalInstallationNotification>, ILocalInstallationNotificationRepository
{
    public LocalInstallationNotificationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }

    public void AddAndSaveNonExistingLocalInstallationNotification(LocalInstallationNotification localInstallationNotification, IDbContext context)
    {
        if (GetLocalInstallationNotification(localInstallationNotification, context) == null)
        {
            AddAndSave(new LocalInstallationNotification
            {
                Criticality = localInstallationNotification.Criticality, Category = localInstallationNotification.Category, Icon = localInstallationNotification.Icon,
                Title = localInstallationNotification.Title, MenuUrl = localInstallationNotification.MenuUrl, KbUrl = localInstallationNotification.KbUrl,
                Description = localInstallationNotification.Description, PermissionId = localInstallationNotification.PermissionId,
                DateValidUntil = localInstallationNotification.DateValidUntil, IsDismissable = localInstallationNotification.IsDismissable,
                EventDateToShow = localInstallationNotification.EventDateToShow
            }, context);
        }
    }

    public void DeleteLocalInstallationNotification(LocalInstallationNotification localInstallationNotification, IDbContext context)
    {
        RemoveBy(x => x.Title == localInstallationNotification.Title, context);
    }

    public LocalInstallationNotification GetLocalInstallationNotification(LocalInstallationNotification localInstallationNotification, IDbContext context)
    {
        return FirstOrDefault(x => x.Title == localInstallationNotification.Title, context);
    }

    /// <summary>
    /// Marks every row removed; the caller saves.
    /// </summary>
    public void DeleteLocalInstallationNotifications(IDbContext context)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);
        var notifications = contextManager.Context.Set<LocalInstallationNotification>();
        notifications.RemoveRange(notifications.ToList());
    }
}
