using PrineMex.Domain.AutoUpdater;

namespace PrineMex.IBL.AutoUpdater
{
    /// <summary>
    /// Records an installed update (the installer's json for a scanning server) in the auto-update history.
    /// </summary>
    public interface IAutoUpdateHistoryManager
    {
        AutoUpdateHistory CreateAndSaveAutoUpdateHistoryEntry(string json, string scanServerName, string osBuildNumber);
    }
}
