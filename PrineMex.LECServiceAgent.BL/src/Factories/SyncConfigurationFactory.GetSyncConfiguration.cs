namespace PrineMex.LECServiceAgent.BL.Factories;

using System;
using System.IO;
using System.Threading.Tasks;
using PrineMex.Domain.Lec;
using global::PrineMex.Syncer.Configuration;

/// <summary>
/// The rest of SyncConfigurationFactory: the installation's keys and token, this service's version, the database's
/// UTC offset, whether asset recognition runs here and the sync-message logging of LecSettings. A fresh token is fetched through the authentication manager.
/// </summary>
public partial class SyncConfigurationFactory
{
    public SyncConfiguration GetSyncConfiguration(CloudConfiguration cloudConfiguration, string connectionString, Guid? syncId = null)
    {
        return new SyncConfiguration
        {
            ConnectionString = connectionString,
            AuthToken = cloudConfiguration.AccessToken,
            InstallKey = cloudConfiguration.InstallKey?.ToString(),
            ClientKey = cloudConfiguration.ClientKey?.ToString(),
            InstallName = cloudConfiguration.InstallationName,
            OnPremVersion = this.scanConfig.ServiceVersion,
            TransactionSyncId = syncId ?? Guid.NewGuid(),
            DateTimeInfo = new DateTimeInfo { UtcOffset = this.dateTimeService.GetDatabaseDateTime() - this.dateTimeService.GetUtcDateTime() },
            EnableAssetRecognition = this.recognitionConfigurationManager.IsAssetRecognitionEnabledForThisServer(),
            EnableExtendedLogging = LecSettings.LecLogSyncMessages,
            LogPath = Path.Combine(AppContext.BaseDirectory, LecSettings.LecSyncLogFolder),
            AccessTokenProvider = () =>
            {
                this.lecAuthenticationManager.ProcessM2MToken(cloudConfiguration);
                return Task.FromResult(cloudConfiguration.AccessToken);
            }
        };
    }
}
