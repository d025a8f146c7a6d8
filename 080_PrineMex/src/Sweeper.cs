using System.Reflection;
using PrineMex.Utilities.Jobs;

namespace PrineMex
{
    /// <summary>
    /// Puts every job the container holds on its timer through the job runner, and stops them all.
    /// </summary>
    public class Sweeper : IServiceStart
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IReadOnlyList<JobDefinition> _jobs;
        private readonly IJobRunner _jobRunner;

        public Sweeper(IReadOnlyList<JobDefinition> jobs, IJobRunner jobRunner)
        {
            _jobs = jobs;
            _jobRunner = jobRunner;
        }

        public void StartSweeper()
        {
            // The jobs are created one by one, so a job whose constructor fails leaves the others running.
            for (var i = 0; i < _jobs.Count; i++)
            {
                try
                {
                    _jobRunner.AddJob(_jobs[i]);
                }
                catch (Exception ex)
                {
                    log.Error($"Job {i} of {_jobs.Count} could not be created", ex);
                }
            }
        }

        public void StopSweeper()
        {
            _jobRunner.StopJobs();
        }
    }
}
