/*
 * Repository contract for LocalInstallationNotification entities. The add, the get and the single
 * delete each take a notification object rather than an id, while one further delete takes only
 * the context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.LocalInstallationNotifications;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface ILocalInstallationNotificationRepository : IRepositoryBase<LocalInstallationNotification>
    {
        void AddAndSaveNonExistingLocalInstallationNotification(LocalInstallationNotification localInstallationNotification, IDbContext context);

        void DeleteLocalInstallationNotification(LocalInstallationNotification localInstallationNotification, IDbContext context);

        LocalInstallationNotification GetLocalInstallationNotification(LocalInstallationNotification localInstallationNotification, IDbContext context);

        void DeleteLocalInstallationNotifications(IDbContext context);
    }
}
