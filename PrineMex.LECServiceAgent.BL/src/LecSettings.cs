using PrineMex.Logging;
using PrineMex.Utilities;
using Newtonsoft.Json;
using PrineMex.Utilities.Data;
using PrineMex.Domain.Enums;

namespace PrineMex.LECServiceAgent.BL
{
    public static class LecSettings
    {
        /// <summary>
        /// Packet size in bytes of data sent to LEC.
        /// </summary>
        static public int LecPacketSizeInBytes { get; set; }

        /// <summary>
        /// Number of attempts before automatically disabling initial push
        /// </summary>
        static public int LecInitialPushNumberOfAttemptsBeforeAutoDisable { get; set; }

        /// <summary>
        /// Valid Values 1 or higher
        /// This indicates how often the system should query DB to get new lec Auth Tokens and update the configuration file
        /// </summary>
        static public double LecEnablePushToCloudSlowJobCycleInMinutes { get; set; }

        /// <summary>
        /// Valid Values 1 or higher
        /// This indicates how often the system should send data to Lec when PushToCloud is enabled
        /// </summary>
        static public double LecEnablePushToCloudFastJobCycleInSeconds { get; set; }

        /// <summary>
        /// True to enable Lec Statistics Log System
        /// and False will stop all logs from System
        /// </summary>
        public static bool LogLecStatistics { get; private set; }

        /// <summary>
        /// The URL to the global sites API (no trailing slash).
        /// </summary>
        public static string GlobalSitesUrl { get; private set; }
        
        /// <summary>
        /// Folder where the sync log files will be stored
        /// </summary>
        public static string LecSyncLogFolder { get; private set; }

        /// <summary>
        /// If this setting is set to true, then whenever the it stores a message in the dbo.LecQueue:
        /// it will then also store it as a json in the same folder as the SyncLogs (in a new folder called MessagesHistory)
        /// Defaults to False
        /// </summary>
        public static bool LecLogSyncMessages { get; private set; }

        /// <summary>
        /// Batch Size when sending data to Lec
        /// Defaults to 2000
        /// </summary>
        public static int LecJournalBatchSize { get; private set; }

        /// <summary>
        /// Number of seconds the jobs will sleep between runs for every itineration
        /// Value should be 30 seconds for normal enviroments and 900 seconds for enviroments were lec messages are processed large.
        /// e.g. scanservers with above 250000 assets        
        /// Defaults to 30 seconds
        /// </summary>
        public static int LecJournalSyncIntervalInSeconds { get; private set; }

        /// <summary>
        /// Kinesis Metadata size in bytes.
        /// </summary>
        static public int LecKinesisMetaDataSize { get; private set; }

        /// <summary>
        /// Number of times do authentication when it fails.
        /// </summary>
        static public int LecNumberOfRetriesWhenAuthenticationFails { get; private set; }

        /// <summary>
        /// Retry time for Finalize Initial Push
        /// </summary>
        static public int LecRetryTimeSpanInHoursForFinalizingInitialPush { get; private set; }

        /// <summary>
        /// Time between jobs after first hour of Finalize Initial Push
        /// </summary>
        static public double LecFinalizeInitialPushCycleInMinutesAfterFirstHour { get; private set; }

        /// <summary>
        /// Time between jobs after second hour of Finalize Initial Push
        /// </summary>
        static public double LecFinalizeInitialPushCycleInMinutesAfterSecondHour { get; private set; }

        /// <summary>
        /// Full sync retry time in minutes.
        /// </summary>
        static public double LecFullSyncRetryTimeInMinutes { get; private set; }

        /// <summary>
        /// Idle/standby InitSendDataToLecJob cycle in minutes when stopped.
        /// </summary>
        static public double LecInitSendDataToLecJobCycleInMinutes { get; private set; }

        /// <summary>
        /// Idle/standby InstallationDataAndScanServerStatusJob cycle in minutes when stopped.
        /// </summary>
        static public double LecInstallationDataAndScanServerStatusJobCycleInMinutes { get; private set; }

        /// <summary>
        /// Pause in seconds when authentication to AWS fails.
        /// </summary>
        static public double LecPauseBetweenAuthenticationIssues { get; private set; }
        /// <summary>
        /// RefreshExpiredInstallationToken Job idle/standby cycle in minutes when stopped.
        /// </summary>
        static public double LecRefreshExpiredLicenseTokenJobCycleInMinutes { get; private set; }

        /// <summary>
        /// ResetCloudConfigAfterErrorsJob idle/standby cycle in hours when stopped.
        /// Resets CloudConfig after Initial Push fails repeatedly.
        /// </summary>
        static public double LecResetCloudConfigAfterErrorsJobCycleInHours { get; private set; }

        /// <summary>
        /// ScanningServerQueueStatus Job idle/standby cycle in seconds when stopped.
        /// </summary>
        static public double LecScanningQueueStatusJobCycleInSeconds { get; private set; }

        /// <summary>
        /// Skip certificates when sending information to Lec (for internal testing purposes only!!).
        /// </summary>
        static public bool LecSkipCertificates { get; private set; }

        /// <summary>
        /// Cooldown (in minutes) on requesting multiregion config from the Registry service.
        /// </summary>
        static public double LecMultiregionConfigCooldownInMinutes { get; private set; }

        /// <summary>
        /// Specifies which lec environment is configured in the app.config
        /// </summary>
        static public ConfigurationEnvironment LecEnvironment { get; private set; }

        static LecSettings()
        {
            #region Initialize settings
            LecPacketSizeInBytes = SettingsHelper.AppSettings.GetSetting("LecPacketSizeInBytes", 1000000);
            LecInitialPushNumberOfAttemptsBeforeAutoDisable = SettingsHelper.AppSettings.GetSetting("LecInitialPushNumberOfAttemptsBeforeAutoDisable", 25);
            LecEnablePushToCloudSlowJobCycleInMinutes = SettingsHelper.AppSettings.GetSetting("LecEnablePushToCloudSlowJobCycleInMinutes", 60.0);
            LecEnablePushToCloudFastJobCycleInSeconds = SettingsHelper.AppSettings.GetSetting("LecEnablePushToCloudFastJobCycleInSeconds", 10.0);
            LecInitSendDataToLecJobCycleInMinutes = SettingsHelper.AppSettings.GetSetting("LecInitSendDataToLecJobCycleInMinutes", 5);
            LecPauseBetweenAuthenticationIssues = SettingsHelper.AppSettings.GetSetting("LecPauseBetweenAuthenticationIssues", 15);
            LecInstallationDataAndScanServerStatusJobCycleInMinutes = SettingsHelper.AppSettings.GetSetting("LecInstallationDataAndScanServerStatusJobCycleInMinutes", 10);
            LecRefreshExpiredLicenseTokenJobCycleInMinutes = SettingsHelper.AppSettings.GetSetting("LecRefreshExpiredLicenseTokenJobCycleInMinutes", 10);

            LecResetCloudConfigAfterErrorsJobCycleInHours = SettingsHelper.AppSettings.GetSetting("LecResetCloudConfigAfterErrorsJobCycleInHours", 8);
            LecScanningQueueStatusJobCycleInSeconds = SettingsHelper.AppSettings.GetSetting("LecScanningQueueStatusJobCycleInSeconds", 30);

            LecJournalBatchSize = SettingsHelper.AppSettings.GetSetting("LecJournalBatchSize", 2000);
            LecJournalSyncIntervalInSeconds = SettingsHelper.AppSettings.GetSetting("LecJournalSyncIntervalInSeconds", 30);
            LecSkipCertificates = SettingsHelper.AppSettings.GetSetting("LecSkipCertificates", false);

            LecLogSyncMessages = SettingsHelper.AppSettings.GetSetting("LecLogSyncMessages", false);

            LecKinesisMetaDataSize = SettingsHelper.AppSettings.GetSetting("LecKinesisMetaDataSize", 20 * 1024);

            LecSyncLogFolder = SettingsHelper.AppSettings.GetSetting("LecSyncLogFolder", @"SyncLogs\");
            LecNumberOfRetriesWhenAuthenticationFails = SettingsHelper.AppSettings.GetSetting("LecNumberOfRetriesWhenAuthenticationFails", 10);

            LecLogSyncMessages = SettingsHelper.AppSettings.GetSetting("LecLogSyncMessages", false);
            LecRetryTimeSpanInHoursForFinalizingInitialPush = SettingsHelper.AppSettings.GetSetting("LecRetryTimeSpanInHoursForFinalizingInitialPush", 5);
            LecFinalizeInitialPushCycleInMinutesAfterFirstHour = SettingsHelper.AppSettings.GetSetting("LecFinalizeInitialPushCycleInMinutesAfterFirstHour", 5);
            LecFinalizeInitialPushCycleInMinutesAfterSecondHour = SettingsHelper.AppSettings.GetSetting("LecFinalizeInitialPushCycleInMinutesAfterSecondHour", 30);

            LecFullSyncRetryTimeInMinutes = SettingsHelper.AppSettings.GetSetting("LecFullSyncRetryTimeInMinutes", 15.0);
            // Cooldown for multiregion config retrieval requests
            LecMultiregionConfigCooldownInMinutes = SettingsHelper.AppSettings.GetSetting("LecMultiregionConfigCooldownInMinutes", 15);
            LogLecStatistics = SettingsHelper.AppSettings.GetSetting("LogLecStatistics", false);
            // The region list (MultiregionManager) and the environment are read from the configuration too.
            GlobalSitesUrl = SettingsHelper.AppSettings.GetSetting("GlobalSitesUrl", string.Empty);
            LecEnvironment = SettingsHelper.AppSettings.GetSetting("LecEnvironment", ConfigurationEnvironment.Live);
            #endregion
        }
    }
}
