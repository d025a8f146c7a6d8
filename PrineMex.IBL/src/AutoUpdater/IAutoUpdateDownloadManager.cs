using PrineMex.Domain;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;

namespace PrineMex.IBL.AutoUpdater
{
    public interface IAutoUpdateDownloadManager
    {
        bool IsUpdateDownloadSuccessful(AutoUpdate update, AsServer asServer, IsUpdateAvailableResponse result, Version currentVersion, string jobName);
        void CreateAndSaveAutoUpdateErrorEntry(AutoUpdate updateVersion, string previousVersion, string errorMessage);
        bool IsMaxAmountOfRetryAttemptsBeenReached(string version);
        bool IsZipFileHashValid(AsServer asServer, string zipFileHash, byte[] updateZipFile, bool isZipFileEncrypted = false);
    }
}
