namespace PrineMex.LECServiceAgent.Interfaces.IBL;

/// <summary>
/// Common switches shared by the periodic cloud jobs.
/// </summary>
public interface IJobManager
{
    /// <summary>
    /// Indicates if the jobmanager is enabled. This is the control flag from the manager itself.
    /// </summary>
    bool IsEnabled { get; set; }

    /// <summary>
    /// Indicates whether the job has been executed, the first time after starting the service (i.e. the first process that creates backups). Set by consumer
    /// </summary>
    bool IsJobExecuted { get; set; }
}
