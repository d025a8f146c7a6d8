using System;
using System.Threading;
using PrineMex.Utilities.Jobs;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The timer rules every service job rests on (JobDefinition.OnExecute), run through the JobRunner as the host does.
    /// </summary>
    public class JobTests
    {
        private class CountingJob : JobDefinition
        {
            private readonly Action<JobExecutionResultEventArgs> _run;
            public int Runs;

            public CountingJob(string name, Action<JobExecutionResultEventArgs> run) : base(TimeSpan.FromMilliseconds(50), name)
            {
                _run = run;
            }

            public override void Execute(JobExecutionResultEventArgs e)
            {
                Interlocked.Increment(ref Runs);
                _run(e);
            }
        }

        [Fact]
        public void Timer_StopsAfterRemoveStatus_AndGoesOnAfterAFailedRun()
        {
            var removed = new CountingJob("removed", e => e.ReturnStatus = JobReturnStatus.RemoveThisJobAndDoNotRunAgain);
            var failing = new CountingJob("failing", e => throw new InvalidOperationException("job failed"));
            var runner = new JobRunner();
            runner.AddJob(removed);
            runner.AddJob(failing);
            // At least 600 ms, and until the failing job has run again (a loaded machine may take longer for its first runs).
            Thread.Sleep(600);
            SpinWait.SpinUntil(() => failing.Runs > 1, TimeSpan.FromSeconds(10));
            runner.StopJobs();

            Assert.Equal(1, removed.Runs);
            Assert.True(failing.Runs > 1, "a failed run stopped the job's timer");
        }
    }
}
