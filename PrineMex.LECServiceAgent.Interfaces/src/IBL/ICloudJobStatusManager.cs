namespace PrineMex.LECServiceAgent.Interfaces.IBL;

using PrineMex.LECServiceAgent.Domain;

/// <summary>
/// Keeps local job states and reports only transitions back to Clean to the cloud.
/// </summary>
public interface ICloudJobStatusManager
{
    /// <summary>
    /// If the status is changed to "Clean" (from Busy/Error) then a status update is sent to the cloud.
    /// </summary>
    void SaveJobStatus(JobStatus jobStatus);

    void RemoveAllJobStatus();
}
