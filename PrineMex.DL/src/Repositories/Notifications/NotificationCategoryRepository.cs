/*
 * Clears the selection flag on every notification category.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Notifications;
using PrineMex.IDL.Notifications;
using System.Linq;

namespace PrineMex.DL.Repositories.Notifications;

public class NotificationCategoryRepository : RepositoryBase<NotificationCategory>, INotificationCategoryRepository
{
    public NotificationCategoryRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }

    /// <summary>
    /// Loads all categories first, then sets IsSelected to false on each and saves it separately
    /// through UpdateAndSave. With no categories, nothing is written.
    /// </summary>
    public void DisableAll(IDbContext context)
    {
        var notificationCategories = GetAll(context).ToList();

        foreach (var notificationCategory in notificationCategories)
        {
            notificationCategory.IsSelected = false;
            UpdateAndSave(notificationCategory, context);
        }
    }
}
