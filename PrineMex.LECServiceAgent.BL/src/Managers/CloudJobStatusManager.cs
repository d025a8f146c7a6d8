using System;
using System.Collections.Generic;
using System.Globalization;

using PrineMex.Logging;
using PrineMex.Utilities.Exceptions;

using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.CloudJobs;
using PrineMex.LECServiceAgent.Interfaces.IBL;

namespace PrineMex.LECServiceAgent.BL.Managers
{
    /// <summary>
    /// Deals with the retrieval and update of the status of jobs coming from the cloud
    /// </summary>
    public class CloudJobStatusManager : ICloudJobStatusManager
    {
        private readonly IDatabaseSqlServerManager databaseSqlServerManager;
        private readonly PrineMex.Utilities.IDateTimeService databaseDateTimeService;
        /// <summary>
        /// Cache of the last status written per job ID, so an unchanged status skips the database
        /// call. It lives only as long as this instance and is never trimmed, except by
        /// RemoveAllJobStatus.
        /// </summary>
        private readonly Dictionary<string, ProcessState> jobIds; // dictionary to keep track of jobIds already updated

        /// <summary>
        /// Initializes a new instance of the <see cref="CloudJobStatusManager"/> class.
        /// </summary>
        /// <param name="databaseSqlServerManager"> Database manager used to update jobs statuses. </param>
        /// <param name="dateTimeService"> Used to check for local System's time. </param>
        public CloudJobStatusManager(IDatabaseSqlServerManager databaseSqlServerManager, PrineMex.Utilities.IDateTimeService dateTimeService)
        {
            this.databaseSqlServerManager = databaseSqlServerManager ?? throw new ArgumentNullException(nameof(databaseSqlServerManager));
            this.databaseDateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.jobIds = [];
        }

        /// <summary>
        /// Updates the status of a job into the database.
        /// </summary>
        /// <param name="jobStatus"> the status of the job to update. </param>
        public void SaveJobStatus(JobStatus jobStatus)
        {
            try
            {
                // ignore the update if the status of the job did not change
                if (this.jobIds.TryGetValue(jobStatus.JobID, out ProcessState value) && value == jobStatus.Status)
                {
                    return;
                }

                // The job ID is quoted into the SQL text with single quotes doubled, so an
                // apostrophe in the ID cannot end the literal. Status is written as the enum's
                // name and the time in the culture-independent ISO 8601 format.
                string queryUpsertJobStatus = $"Exec Service_UpsertCloudJobStatus '{jobStatus.JobID?.Replace("'", "''")}','{jobStatus.Status}','{this.databaseDateTimeService.GetDatabaseDateTime().ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture)}';";
                this.databaseSqlServerManager.ExecuteNonQuery(queryUpsertJobStatus);
                // The cache is updated only after the call succeeds, so a failed write is retried
                // the next time the same status arrives. A null JobID would throw here and be
                // logged, not rethrown.
                this.jobIds[jobStatus.JobID] = jobStatus.Status;
            }
            catch (Exception e)
            {
                // Every failure is logged and swallowed, so callers never learn that the status
                // was not saved.
                Logger.LogSection(LogSection.NonCriticalAlert, LogLevel.Error, e, $"Error while updating cloud job with JobId: {jobStatus.JobID}. Cause: {e.GetInnermostExceptionMessage()}");
            }
        }

        /// <summary>
        /// Clears all cloud job statuses.
        /// </summary>
        public void RemoveAllJobStatus()
        {
            try
            {
                string queryRemoveAllJobStatuses = "Exec Service_ClearAllCloudJobStatus";
                this.databaseSqlServerManager.ExecuteNonQuery(queryRemoveAllJobStatuses);
                // The cache is cleared only after the stored procedure succeeds. Otherwise later
                // identical statuses would be skipped while their rows were already gone.
                this.jobIds.Clear();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.NonCriticalAlert, LogLevel.Error, e, $"Error while removing all cloud jobs statuses. Cause: {e.GetInnermostExceptionMessage()}");
            }
        }
    }
}
