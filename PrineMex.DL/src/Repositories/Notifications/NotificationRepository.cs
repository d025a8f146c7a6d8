/*
 * Loads every notification together with the users linked to it.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Notifications;
using PrineMex.IDL.Notifications;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.Notifications;

public class NotificationRepository : RepositoryBase<Notification>, INotificationRepository
{
    public NotificationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }

    /// <summary>
    /// Uses the passed context directly, without a ContextManager. AsSingleQuery loads the Users
    /// collection in the same joined query as the notifications.
    /// </summary>
    public List<Notification> GetAllNotifications(IDbContext context)
    {
        return GetDbSet(context)
            .AsSingleQuery()
            .Include(x => x.Users)
            .ToList();
    }
}
