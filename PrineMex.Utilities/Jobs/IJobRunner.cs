namespace PrineMex.Utilities.Jobs
{
    /// <summary>
    /// Runs jobs on their own timers. Jobs can be added while the service runs and started at
    /// once by name.
    /// </summary>
    public interface IJobRunner
    {
        void AddJob(IJobDefinition job);
        void TriggerJob(string jobName);
        void StopJobs();
    }
}
