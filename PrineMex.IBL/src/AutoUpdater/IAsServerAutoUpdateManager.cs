using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Enums;

namespace PrineMex.IBL.AutoUpdater
{
    public interface IAsServerAutoUpdateManager
    {
        void AddOrUpdateAndSaveAutoUpdateForAllServers(AutoUpdate update, AutoUpdateStatus status);
        void UpdateAndSaveAutoUpdateForAllServers(AutoUpdate update, AutoUpdateStatus status);
        void UpdateAndSaveAutoUpdateForServer(string serverName, AutoUpdate update, AutoUpdateStatus status);
    }
}
