using System;
using System.Collections.Generic;
using System.Threading;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Jobs;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.IDL.ActiveDirectory;
using PrineMex.Utilities.Jobs;
using Ralvorix.EF.Toolkit;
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

            public CountingJob(string name, Action<JobExecutionResultEventArgs> run, int intervalMs = 50) : base(TimeSpan.FromMilliseconds(intervalMs), name)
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
            // A longer interval than its run takes: a second tick queued during the run would wait on the job's lock and run
            // it again (JobDefinition lets it), which is not the rule under test.
            var removed = new CountingJob("removed", e => e.ReturnStatus = JobReturnStatus.RemoveThisJobAndDoNotRunAgain, 250);
            var failing = new CountingJob("failing", e => throw new InvalidOperationException("job failed"));
            var runner = new JobRunner();
            runner.AddJob(removed);
            runner.AddJob(failing);
            // Until both have run (the failing one twice; a loaded machine may take longer for its first runs), then more than
            // two of the removed job's intervals: a timer that went on would run it again.
            SpinWait.SpinUntil(() => failing.Runs > 1 && removed.Runs > 0, TimeSpan.FromSeconds(10));
            Thread.Sleep(600);
            runner.StopJobs();

            Assert.Equal(1, removed.Runs);
            Assert.True(failing.Runs > 1, "a failed run stopped the job's timer");
        }

        [Fact]
        public void Timer_TakesTheIntervalAJobSetsWhileItGoesOn()
        {
            // As the unlicensed deployment jobs back off: a longer Interval, reported as SuccessProcessingShouldContinue.
            CountingJob job = null;
            job = new CountingJob("backing off", e =>
            {
                job.Interval = TimeSpan.FromSeconds(30);
                e.ReturnStatus = JobReturnStatus.SuccessProcessingShouldContinue;
            });
            var runner = new JobRunner();
            runner.AddJob(job);
            SpinWait.SpinUntil(() => job.Runs > 0, TimeSpan.FromSeconds(10));
            Thread.Sleep(500);
            runner.StopJobs();

            Assert.Equal(1, job.Runs);
        }

        [Fact]
        public void LdapConfigurationTestJob_DoesNotRetestASavedServerWithinFiveMinutes()
        {
            var server = new LdapConfigurationServer { LdapServerId = 7, ServerName = "SCANNER1", LdapConfigurationStatus = LdapConfigurationStatus.Ok };
            var configuration = new LdapConfiguration { Dns = "corp.example.com", LdapPort = 389, LdapConfigurationServers = { server } };
            var cache = new LdapConfigurationCache(Fake<IDbContextFactory>.Of((m, a) => null),
                Fake<ILdapConfigurationRepository>.Of((m, a) => new List<LdapConfiguration> { configuration }), Fake<IScanConfig>.Of((m, a) => null));
            cache.Update(null, new DateTime(2024, 1, 1));
            var scanConfig = Fake<IScanConfig>.Of((m, a) => m == "LdapConfigurationCache" ? cache : m == "ThisServer" ? "SCANNER1" : null);
            var tester = Fake<ILdapConnectionTester>.Of((m, a) => new List<LdapConfigurationServer>
                { new LdapConfigurationServer { LdapServerId = 7, LdapConfigurationStatus = LdapConfigurationStatus.Ok } });
            var repository = Fake<ILdapConfigurationServerRepository>.Of((m, a) => 1);
            var job = new LdapConfigurationTestJob(Fake<IDbContextFactory>.Of((m, a) => null), repository, tester, scanConfig);

            job.Execute(new JobExecutionResultEventArgs());
            job.Execute(new JobExecutionResultEventArgs());

            Assert.Single(Fake<ILdapConnectionTester>.CallsOf(tester));
        }
    }
}
