/*
 * Once a day, when the cloud config allows syncing, runs a full resync through IResyncService
 * against this database's connection string, blocking until it finishes.
 */
using System;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Logging;
using PrineMex.Syncer.Resync;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Jobs;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
    public class ResyncDataToCloudJob : LecJob
    {
        protected override string ProcessName { get; } = nameof(ResyncDataToCloudJob);

        private readonly IResyncService _resyncService;
        private readonly IDB _db;

        public ResyncDataToCloudJob(IResyncService resyncService, IDB db,
            PrineMex.BL.IScanConfig scanConfig,
            IDateTimeService dateTimeService, ILecAuthenticationManager lecAuthenticationManager, ICloudJobStatusManager cloudJobStatusManager)
            : base(TimeSpan.FromDays(1), scanConfig,
                dateTimeService, lecAuthenticationManager, cloudJobStatusManager)
        {
            _resyncService = resyncService ?? throw new ArgumentNullException(nameof(resyncService));
            _db = db ?? throw new ArgumentNullException(nameof(db));
        }

        public override void ExecuteJob(JobExecutionResultEventArgs e)
        {
            try
            {
                // CloudConfig is read inside the try, so a null config throws here and is logged
                // by the catch instead of escaping the job.
                if (!CloudConfig.CanSyncToCloud)
                {
                    return;
                }

                _resyncService.ResyncAll(_db.ConnectionString, false, false).GetAwaiter().GetResult();

                Logger.LogSection(LogSection.MigrateToCloudJob, LogLevel.Debug, "ResyncDataToCloudJob completed successfully.");
            }
            catch (Exception exception)
            {
                // Failures are logged and swallowed; this job never sets ReturnStatus on any path.
                Logger.LogSection(LogSection.CatalogSite, LogLevel.Error, "Error in ResyncDataToCloudJob : " + exception.GetInnermostExceptionMessage());
            }
        }
    }
}
