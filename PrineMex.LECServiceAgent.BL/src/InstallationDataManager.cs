/*
 * Sends this server's installation status to the cloud for one cloud configuration. Each call
 * creates a status job executor, sends either a partial status with server data only or the full
 * status, and disposes the executor afterwards. Failures are logged as critical with their
 * innermost message and rethrown. A settable flag records whether the job has run.
 */
namespace PrineMex.LECServiceAgent.BL;
using System;
using PrineMex.Domain;
using PrineMex.Utilities.Exceptions;
using global::PrineMex.Domain.Lec;
using global::PrineMex.LECServiceAgent.Interfaces.IBL;
using global::PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using global::PrineMex.Logging;
using global::PrineMex.Status;

public class InstallationDataManager : LecBaseManager, IInstallationDataManager, IJobManager
{
    private bool lecJobIsExecuted;
    private readonly IStatusJobExecutorFactory jobExecutorFactory;

    public InstallationDataManager(IStatusJobExecutorFactory jobExecutorFactory)
    {
        this.jobExecutorFactory = jobExecutorFactory ?? throw new ArgumentNullException(nameof(jobExecutorFactory));
    }

    /// <summary>
    /// A plain read and write of the backing field; nothing in this class sets it.
    /// </summary>
    public bool IsJobExecuted
    {
        get
        {
            return this.lecJobIsExecuted;
        }

        set
        {
            this.lecJobIsExecuted = value;
        }
    }

    public void SendInstallationDataToLec(CloudConfiguration cloudConfig, bool sendOnlyServerStatus)
    {
        try
        {
            // The using block disposes the executor even when the send throws.
            using (var statusJobExecutor = this.jobExecutorFactory.Create(cloudConfig))
            {
                if (sendOnlyServerStatus)
                {
                    // Wait blocks until the send finishes, and a failure surfaces as an
                    // AggregateException that the handler below catches.
                    statusJobExecutor.SendStatusInfoPartialAsync().Wait();
                }
                else
                {
                    statusJobExecutor.SendStatusInfoFullAsync().Wait();
                }
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(
                LogSection.SERVICE_WEBSERVICE,
                LogLevel.CRITICAL,
                ex,
                $"Synchronization: {cloudConfig.CloudPath} - An error occurred while retrieving {Constants.CloudAbbreviation} queue data. Message: {ex.GetInnermostExceptionMessage(string.Empty)}",
                LoggingType.Message);
            // The exception is rethrown after logging, so the caller still sees the failure.
            throw;
        }
    }
}
