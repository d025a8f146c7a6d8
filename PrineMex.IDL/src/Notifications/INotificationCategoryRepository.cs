/*
 * Adds to the generic notification category repository one method, DisableAll, which takes only a
 * context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Notifications;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Notifications;

public interface INotificationCategoryRepository : IRepositoryBase<NotificationCategory>
{
	void DisableAll(IDbContext context);
}
