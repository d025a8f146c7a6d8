/*
 * Asks the Edge GraphQL service to switch to dual mode, then records the result locally. The first
 * run comes 5 minutes after start and later runs every 30 minutes. A run ends the job with
 * ThreadFinished once CloudConfig already shows dual mode, or once Edge confirms the switch and
 * the stored cloud configuration and its cache are updated. A missing config, or a failed or
 * unconfirmed call, ends the run without touching ReturnStatus.
 */
using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Jobs;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
    public class SetCloudDualModeJob : LecJob
    {
        private readonly IEnterpriseServiceAgent _enterpriseServiceAgent;
        private readonly ICloudConfigurationRepository _cloudConfigurationRepository;
        private readonly ISystemUpdateRepository _systemUpdateRepository;
        private readonly IDbContextFactory _contextFactory;
        private readonly IMultiregionManager _multiregionManager;
        /// <summary>
        /// Kept in its own field so it can be passed to CreateClient along with the Edge URL.
        /// </summary>
        private readonly PrineMex.BL.IScanConfig _scanConfig;

        protected override string ProcessName { get; } = nameof(SetCloudDualModeJob);

        public SetCloudDualModeJob(
            PrineMex.BL.IScanConfig scanConfig,
            IEnterpriseServiceAgent enterpriseServiceAgent,
            ICloudConfigurationRepository cloudConfigurationRepository,
            ISystemUpdateRepository systemUpdateRepository,
            IDbContextFactory contextFactory,
            IDateTimeService dateTimeService,
            ILecAuthenticationManager lecAuthenticationManager,
            ICloudJobStatusManager cloudJobStatusManager,
            IMultiregionManager multiregionManager)
            : base(TimeSpan.FromMinutes(30), scanConfig, dateTimeService, lecAuthenticationManager, cloudJobStatusManager)
        {
            _enterpriseServiceAgent = enterpriseServiceAgent ?? throw new ArgumentNullException(nameof(enterpriseServiceAgent));
            _cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            _systemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException(nameof(systemUpdateRepository));
            _contextFactory = contextFactory ?? throw new ArgumentNullException(nameof(contextFactory));
            _multiregionManager = multiregionManager ?? throw new ArgumentNullException(nameof(multiregionManager));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));

            // Wait 5 minutes before running
            InitialDelay = TimeSpan.FromMinutes(5);
        }

        public override void ExecuteJob(JobExecutionResultEventArgs e)
        {
            // No cloud config at all
            if (CloudConfig == null)
            {
                // Unlike the dual-mode case below, no ThreadFinished is set here.
                return;
            }

            // Dual mode is already local, no need to call Edge again
            if (CloudConfig.IsDualModeEnabled)
            {
                e.ReturnStatus = JobReturnStatus.ThreadFinished;
                return;
            }

            Logger.LogSection(LogSection.MigrateToCloudJob, LogLevel.Debug, "Forcing Edge to dualmode...");
            var updateState = false;
            try
            {
                var graphQlUrl = _multiregionManager.GetConfig().EdgeGraphQLUrl;
                using var client = _enterpriseServiceAgent.CreateClient(graphQlUrl, _scanConfig);
                var response = _enterpriseServiceAgent.SetDualMode(client, CloudConfig);

                // All three conditions must hold. Example: a true RequestResult with no errors but
                // Mode "cloud" leaves updateState false.
                updateState = response.RequestResult && response.ErrorMessages.IsNullOrEmpty() &&
                              string.Equals(response.Mode, "dual", StringComparison.InvariantCultureIgnoreCase);
            }
            catch (Exception ex)
            {
                // Any failure, including reading the multiregion config or creating the client, is
                // logged and leaves updateState false.
                Logger.LogSection(LogSection.ScanningQueueStatusSender, LogLevel.Error, "Setting Edge DualMode Failed: " +
                                                                                ex.GetInnermostExceptionMessage());
            }

            // The stored configuration changes only after Edge confirms dual mode, so a failed
            // call never marks it as dual locally.
            if (!updateState)
            {
                return;
            }

            // Convert Cloud to DualMode
            using var context = _contextFactory.Create(IDBContextCallerFile.SetCloudDualModeJob);
            // Only IsDualMode is written; the cache update that follows runs after it and uses the
            // same context.
            var cloudConfig = new Dictionary<string, object> { { "IsDualMode", true } };
            _cloudConfigurationRepository.UpdateMultipleConfigProperties(CloudConfig, cloudConfig, context);
            _systemUpdateRepository.UpdateCacheItems(context, SystemUpdate.CloudConfigurations);
            e.ReturnStatus = JobReturnStatus.ThreadFinished;
        }
    }
}
