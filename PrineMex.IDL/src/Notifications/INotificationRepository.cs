/*
 * Adds to the generic notification repository GetAllNotifications, which takes only a context and
 * returns a list.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Notifications;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL.Notifications;

public interface INotificationRepository : IRepositoryBase<Notification>
{
	List<Notification> GetAllNotifications(IDbContext context);
}
