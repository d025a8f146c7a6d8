namespace PrineMex.Utilities.Jobs
{
    /// <summary>
    /// Handed to a job run; the job sets ReturnStatus to tell its timer what to do next.
    /// </summary>
    public class JobExecutionResultEventArgs : EventArgs
    {
        public JobReturnStatus ReturnStatus { get; set; } = JobReturnStatus.RanSuccessfully;
    }
}
