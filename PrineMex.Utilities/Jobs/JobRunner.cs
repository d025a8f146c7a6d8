using System.Timers;
using log4net;

namespace PrineMex.Utilities.Jobs
{
    /// <summary>
    /// One System.Timers.Timer per job, wired to the job's OnExecute. The first run comes after
    /// InitialDelay (or Interval when there is none), or at once when TriggerOnStartup is set. A job
    /// with no Interval runs only when triggered.
    /// </summary>
    public class JobRunner : IJobRunner
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(JobRunner));
        private readonly object _lock = new object();
        private readonly Dictionary<string, (IJobDefinition Job, System.Timers.Timer Timer)> _jobs = new Dictionary<string, (IJobDefinition, System.Timers.Timer)>();

        public void AddJob(IJobDefinition job)
        {
            lock (_lock)
            {
                // A job that is already there keeps its timer, so adding it again on every tick schedules it once.
                if (_jobs.ContainsKey(job.JobName))
                    return;

                System.Timers.Timer timer = null;
                if (job.Interval > TimeSpan.Zero)
                {
                    var firstDelay = job.InitialDelay > TimeSpan.Zero ? job.InitialDelay : job.Interval;
                    timer = new System.Timers.Timer(firstDelay.TotalMilliseconds) { AutoReset = true };
                    if (job.InitialDelay > TimeSpan.Zero)
                    {
                        // After the first run the timer goes on with the job's Interval.
                        ElapsedEventHandler toInterval = null;
                        toInterval = (sender, e) =>
                        {
                            timer.Elapsed -= toInterval;
                            timer.Interval = job.Interval.TotalMilliseconds;
                        };
                        timer.Elapsed += toInterval;
                    }
                    timer.Elapsed += job.OnExecute;
                    timer.Start();
                }
                _jobs.Add(job.JobName, (job, timer));
                Log.Info($"Added job {job.JobName}, interval {job.Interval}, initial delay {job.InitialDelay}, on startup {job.TriggerOnStartup}");

                if (job.TriggerOnStartup)
                    Run(job, timer);
            }
        }

        public void TriggerJob(string jobName)
        {
            lock (_lock)
            {
                if (_jobs.TryGetValue(jobName, out var entry))
                    Run(entry.Job, entry.Timer);
                else
                    Log.Warn($"Job {jobName} can't be triggered: it was not added");
            }
        }

        public void StopJobs()
        {
            lock (_lock)
            {
                foreach (var (job, timer) in _jobs.Values)
                {
                    if (timer == null)
                        continue;
                    timer.Stop();
                    timer.Elapsed -= job.OnExecute;
                    timer.Dispose();
                }
                Log.Info($"Stopped {_jobs.Count} jobs");
                _jobs.Clear();
            }
        }

        // Runs the job now on a pool thread; the job's own guard skips the run while another one is in progress.
        private static void Run(IJobDefinition job, System.Timers.Timer timer)
        {
            Task.Run(() => job.OnExecute(timer, null));
        }
    }
}
