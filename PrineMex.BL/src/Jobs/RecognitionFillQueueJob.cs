/*
 * Fills the recognition queue with devices and assets that are new, updated or expired, every 30
 * seconds and first 30 seconds after startup. The constructor reads two thresholds from app
 * settings and falls back to defaults. When negotiated terms exist, the check also disables device
 * recognition on all scan servers and ends the run. QueueRecognitionItems then makes its eight
 * queue calls in a fixed order.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.IBL.Recognition;
using PrineMex.IBL.Configuration;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;
using System;
using System.Configuration;

namespace PrineMex.BL.Jobs
{
    public class RecognitionFillQueueJob : JobDefinition
    {
        private readonly IRecognitionQueueManager recognitionQueueManager;
        private readonly IScanConfig scanConfig;
        private readonly INegotiatedTermsManager negotiatedTermsManager;
        private readonly IRecognitionConfigurationManager recognitionConfigurationManager;
        /// <summary>
        /// Age in days used for both device and asset expiry; becomes 14 when the setting is
        /// missing or not an integer, while zero or negative integers are kept.
        /// </summary>
        private readonly int _expirationDaysDevices;
        /// <summary>
        /// One shared minimum age before updated devices and assets are queued again.
        /// </summary>
        private readonly TimeSpan _updateAfterTime;
        private readonly IDbContextFactory _contextFactory;

        public RecognitionFillQueueJob(IRecognitionQueueManager recognitionQueueManager, IScanConfig scanConfig, INegotiatedTermsManager negotiatedTermsManager, IRecognitionConfigurationManager recognitionConfigurationManager, IDbContextFactory contextFactory) : base(TimeSpan.FromSeconds(30))
        {
            this.recognitionQueueManager = recognitionQueueManager ?? throw new ArgumentNullException(nameof(recognitionQueueManager));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.negotiatedTermsManager = negotiatedTermsManager ?? throw new ArgumentNullException(nameof(negotiatedTermsManager));
            this.recognitionConfigurationManager = recognitionConfigurationManager ?? throw new ArgumentNullException(nameof(recognitionConfigurationManager));
            _contextFactory = contextFactory ?? throw new ArgumentNullException(nameof(contextFactory));

            TriggerOnStartup = true;
            InitialDelay = TimeSpan.FromSeconds(30);

            string expirationDays = ConfigurationManager.AppSettings["ExpirationDaysDevicesRecognition"];
            // TryParse sets the field to 0 when it fails, so the fallback line is what restores
            // 14.
            if (expirationDays == null || !int.TryParse(expirationDays, out _expirationDaysDevices))
                _expirationDaysDevices = 14; // default 14 days

            string updateAfter = ConfigurationManager.AppSettings["UpdateAfterMinutesAssetsRecognition"];
            // Example: "90" gives 90 minutes, "-5" or "abc" fall back to 60, and "0" is kept,
            // which gives a zero TimeSpan.
            if (updateAfter == null || !int.TryParse(updateAfter, out int updateAfterMinutes) || updateAfterMinutes < 0)
                updateAfterMinutes = 60; // default 60 minutes

            _updateAfterTime = TimeSpan.FromMinutes(updateAfterMinutes);
        }

        /// <summary>
        /// Queues nothing while this server has recognition off, while negotiated terms block it, or while the
        /// recognition service is in its offline cooldown (no internet at the last try).
        /// </summary>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            // The server flag is tested first, so the negotiated-terms database check and its side
            // effects run only on servers with recognition enabled.
            if (IsRecognitionQueueNotEnabled() || IsNegotiatedTermsNoLongerAnObstruction())
                return;

            // Reached only after both earlier checks let the run continue; each run during
            // cooldown logs the "Main" no-internet line.
            if (recognitionConfigurationManager.IsInOfflineCooldown(null))
            {
                NoInternetConnectionFoundLog();
                return;
            }

            QueueRecognitionItems();
        }

        private void QueueRecognitionItems()
        {
            // Devices are queued before assets; both pass through new, updated and expiry
            // criteria, and assets also cover the two passive-fingerprint cases.
            recognitionQueueManager.QueueNewDevices();
            recognitionQueueManager.QueueUpdatedDevices(_updateAfterTime);
            recognitionQueueManager.QueueExpiredDevices(_expirationDaysDevices);
            recognitionQueueManager.QueueNewAssets();
            recognitionQueueManager.QueueAssetsWithPassiveFingerprintsButNoRecognition();
            recognitionQueueManager.QueueUpdatedAssets(_updateAfterTime);
            recognitionQueueManager.QueueAssetsWithUpdatedPassiveFingerprints(_updateAfterTime);
            recognitionQueueManager.QueueExpiredAssets(_expirationDaysDevices);
        }

        private bool IsNegotiatedTermsNoLongerAnObstruction()
        {
            // The context manager is disposed when the block ends, after any updates, whichever
            // value is returned.
            using (var contextManager = new ContextManager(_contextFactory, null, null, 106, "RecognitionFillQueueJob.cs", "IsNegotiatedTermsNoLongerAnObstruction"))
            {
                if (negotiatedTermsManager.HasNegotiatedTerms(contextManager.Context))
                {
                    // Both calls share one context and repeat on every run for as long as
                    // HasNegotiatedTerms stays true.
                    negotiatedTermsManager.UpdateNegotiatedTermsIfNotSet(contextManager.Context);

                    negotiatedTermsManager.DisableDeviceRecognitionForAllScanServers(contextManager.Context);
                    Logger.LogSection(LogSection.RecognitionFunctionality, LogLevel.Info, "Negotiated terms found, device recognition and remote queue will be disabled", LoggingType.NoDuplicates);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds the message from a prefix: "Main" gives "Main Recognition Queue: No internet
        /// available, skipping".
        /// </summary>
        private void NoInternetConnectionFoundLog(string executionSpecialization)
        {
            Logger.LogSection(LogSection.RecognitionQueue, LogLevel.Info, $"{executionSpecialization} Recognition Queue: No internet available, skipping", LoggingType.NoDuplicates);
        }

        private void NoInternetConnectionFoundLog()
        {
            NoInternetConnectionFoundLog("Main");
        }

        private bool IsRecognitionQueueNotEnabled()
        {
            return !scanConfig.TsysAsServersCache.ThisServer.EnableAssetRecognition;
        }

        private void NoInternetConnectionAllAssetsGreenLog()
        {
            NoInternetConnectionFoundLog("Green");
        }
    }
}
