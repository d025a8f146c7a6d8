using PrineMex.Logging;

namespace PrineMex.LECServiceAgent.BL
{
    /// <summary>
    /// The rest of LecCommandManager: the log callback that FolderManager.SafelyCreateFolder gets when it creates (or
    /// fails to create) the local folder of the sent commands.
    /// </summary>
    public partial class LecCommandManager
    {
        private static void LocalLogFolderName(string message) =>
            Logger.LogSection(LogSection.LecChunkSyncJob, LogLevel.trace, $"[{Constants.ConsumerName} <--> {Constants.CloudAbbreviation}] {message}");
    }
}
