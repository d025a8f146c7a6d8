/*
 * Sends the scanning queue status to the cloud through a job executor created and disposed for
 * each call from the given cloud configuration. Each call blocks until the send finishes. A
 * failure is logged as critical and then rethrown. The IsJobExecuted flag is only stored here for
 * callers.
 */
using System;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Status;
using PrineMex.Utilities.Exceptions;

namespace PrineMex.LECServiceAgent.BL
{
    public class ScanningQueueStatusManager : LecBaseManager, IScanningQueueStatusManager
    {
        private bool _jobExecuted;
        private readonly IStatusJobExecutorFactory _jobExecutorFactory;

        public ScanningQueueStatusManager(IStatusJobExecutorFactory jobExecutorFactory)
        {
            _jobExecutorFactory = jobExecutorFactory ?? throw new ArgumentNullException(nameof(jobExecutorFactory));
        }

        public bool IsJobExecuted
        {
            get => _jobExecuted;
            set => _jobExecuted = value;
        }

        public void SendScanningQueueStatusToLec(CloudConfiguration cloudConfig)
        {
            try
            {
                using (var jobExecutor = _jobExecutorFactory.Create(cloudConfig))
                {
                    // Wait blocks the calling thread, and failures arrive wrapped in an
                    // AggregateException, which is why the log uses the innermost message.
                    jobExecutor.SendQueueInfoAsync().Wait();
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LecMonitoring, LogLevel.Critical, ex, "SendScanningQueueStatusToLec failed: " + ex.GetInnermostExceptionMessage(string.Empty));
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }
    }
}
