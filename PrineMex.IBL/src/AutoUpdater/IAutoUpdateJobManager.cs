using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.AutoUpdater;

namespace PrineMex.IBL.AutoUpdater
{
    public interface IAutoUpdateJobManager
    {
        string UpdateFolder { get; }
        bool AreAutomaticUpdatesAllowed();
        AsServer GetAutoUpdateFetcherServer();
        void CreateAndSaveAutoUpdateErrorEntry(AutoUpdate updateVersion, string previousVersion, string errorMessage);
        void RestartService(string jobName);
        bool ExtractPendingUpdateSuccessful(string jobName, AutoUpdate updateVersion, AsServer asServer);
        void ResetAsServerFlags(AsServer asServer, IDbContext context, bool onlyInstallationFlags, bool onlyUpdateCheckFlags = false);
        void ExecuteServiceUpdateCheck(string jobName, bool skipInternetCheck = false);
        bool AutoUpdatePrerequisiteChecksSucceeded(AsServer fetcherServer, bool checkLicenseToken, bool skipInternetCheck = false);
    }
}
