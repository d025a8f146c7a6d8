using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrineMex.BL;
using PrineMex.BL.Deployment;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Scanning;
using PrineMex.Jobs;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License;
using PrineMex.Deployment;
using PrineMex.IBL;
using PrineMex.Domain.Deployment;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The scanning service's deployment schedule jobs (080) on the database of stubs/SqlServer/start.sh, behind their
/// licence check.
/// </summary>
public class DeploymentJobTests
{
    private readonly string server = "deploy-" + Guid.NewGuid().ToString("N").Substring(0, 8);
    private readonly PackageDeploymentQueues queues = new PackageDeploymentQueues();
    private readonly IScanConfig config;
    private readonly IDateTimeService clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);

    public DeploymentJobTests()
    {
        DB.Instance.ConnectionString = Connection;
        config = Fake<IScanConfig>.Of((m, a) => m switch
        {
            "ThisServer" => server,
            "ConnectionString" => Connection,
            "PackageDeploymentQueues" => queues,
            "PackageScheduleList" => queues.PackageScheduleList,
            "PackageProcessList" => queues.PackageProcessList,
            "MaxDeploymentThreads" => 10,
            "ScanServerIsVistaOrLater" => true,
            // No key: the licence refuses deployment.
            "LicenseCache" => Fake<ILicenseCache>.Of((n, b) => n == "License" ? Fake<ILicense>.Of((o, c) => o == "IsDeploymentAllowed" ? false : null) : null),
            _ => null
        });
    }

    /// <summary>A package scheduled once an hour ago for one asset of this server, linked as the schedule's own asset list (or to none).</summary>
    private int Schedule(bool withAsset)
    {
        var package = Convert.ToInt32(Scalar("INSERT INTO tsysPackages (PackageName, Enabled) VALUES (N'Notepad', 1); SELECT CAST(SCOPE_IDENTITY() AS int)"));
        var schedule = Convert.ToInt32(Scalar("INSERT INTO tsysSchedule (ScheduleName, StartTime) VALUES (N'once', @start); SELECT CAST(SCOPE_IDENTITY() AS int)", ("@start", DateTime.Now.AddHours(-1))));
        var packageSchedule = Convert.ToInt32(Scalar("INSERT INTO tsysPackageSchedule (PackageID, ScheduleID, LinkType, Executor, RunMode, Enabled, Visible, DeployAfterScan) " +
            "VALUES (@package, @schedule, 2, @server, 1, 1, 1, 0); SELECT CAST(SCOPE_IDENTITY() AS int)", ("@package", package), ("@schedule", schedule), ("@server", server)));
        if (withAsset)
        {
            var asset = Convert.ToInt32(Scalar("INSERT INTO tblAssets (AssetName, Domain, IPAddress) VALUES (N'PC-DEPLOY', N'CORP', N'10.9.8.7'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            Execute("INSERT INTO tsysPackageScheduleAsset (PackageScheduleID, AssetID) VALUES (@ps, @asset)", ("@ps", packageSchedule), ("@asset", asset));
        }
        return packageSchedule;
    }

    /// <summary>
    /// The service runs the deployment jobs' licence-gated generation (V2). With no licence that allows deployment
    /// (no key: the only state here) a due schedule is neither queued nor started, and the jobs recheck once a minute.
    /// </summary>
    [Fact]
    public void WithoutALicenceThatAllowsDeployment_ADueScheduleIsLeftAloneAndTheJobsBackOff()
    {
        var packageSchedule = Schedule(withAsset: true);
        var scheduleJob = new DeploymentScheduleJobV2(config, DB.Instance, clock);
        var starterJob = new DeploymentScheduleStarterJobV2(config, DB.Instance, clock, new AssetFactory());

        scheduleJob.Execute(new JobExecutionResultEventArgs());
        starterJob.Execute(new JobExecutionResultEventArgs());

        Assert.Empty(queues.DeploymentScheduleList);
        Assert.Empty(queues.PackageScheduleList);
        Assert.Null(Scalar("SELECT Executed FROM DeploymentPackageSchedule WHERE PackageScheduleId = @ps", ("@ps", packageSchedule)));
        Assert.Equal(TimeSpan.FromMinutes(1), scheduleJob.Interval);
        Assert.Equal(TimeSpan.FromMinutes(1), starterJob.Interval);
    }

    /// <summary>
    /// With deployment allowed, the wait-for-deployer job (V2) moves a package whose time has come to the schedule
    /// list and leaves one due in an hour in the wait queue, and its run returns.
    /// </summary>
    [Fact]
    public void WaitForDeployerJob_KeepsAPackageNotYetDueInTheWaitQueueAndReturns()
    {
        var now = DateTime.Now;
        var later = new DeploymentPackage();
        var due = new DeploymentPackage();
        var waitQueue = new List<KeyValuePair<long, DeploymentPackage>> { new(now.AddHours(1).Ticks, later), new(now.AddMinutes(-1).Ticks, due) };
        var scheduleList = new List<DeploymentPackage>();
        var allowed = Fake<IScanConfig>.Of((m, a) => m switch
        {
            "DeployerWaitQueue" => waitQueue,
            "PackageScheduleList" => scheduleList,
            "LicenseCache" => Fake<ILicenseCache>.Of((n, b) => n == "License" ? Fake<ILicense>.Of((o, c) => o == "IsDeploymentAllowed" ? true : null) : null),
            _ => null
        });
        var job = new DeploymentWaitForDeployerJobV2(allowed, Fake<IDateTimeService>.Of((m, a) => now), new PackageDeployerV2(Fake<ILogonManager>.Of((m, a) => null)));

        var run = Task.Run(() => job.Execute(new JobExecutionResultEventArgs()));

        Assert.True(run.Wait(TimeSpan.FromSeconds(10)), "The job's run did not return.");
        Assert.Same(due, Assert.Single(scheduleList));
        Assert.Same(later, Assert.Single(waitQueue).Value);
    }

    /// <summary>
    /// With one slot, a job added at the moment a finished job hands its slot to the waiting one waits as well: one
    /// job runs at a time and the running count ends at zero.
    /// </summary>
    [Fact]
    public void TaskHandler_AJobAddedWhileAFinishedJobsSlotPassesOn_WaitsForItsTurn()
    {
        var threads = 0;
        var freed = false;
        var added = 0;
        Task adding = null;
        TaskHandler handler = null;
        var started = new List<string>();
        var firstGate = new ManualResetEventSlim();
        var gate = new ManualResetEventSlim();
        Task Job(string name, ManualResetEventSlim until) => new Task(() => { lock (started) started.Add(name); until.Wait(); });
        var late = Job("late", gate);
        handler = new TaskHandler(Fake<IScanConfig>.Of((m, a) =>
        {
            if (m == "set_DeploymentThreads")
            {
                threads = (int)a[0];
                freed |= threads == 0;
                return null;
            }
            // The first job's slot is passing to the waiting job: another caller adds a job right then.
            if (m == "DeploymentThreads" && freed && Interlocked.Exchange(ref added, 1) == 0)
            {
                adding = Task.Run(() => handler.AddTask(late));
                adding.Wait(TimeSpan.FromSeconds(1));
            }
            return m switch { "DeploymentThreads" => threads, "MaxDeploymentThreads" => 1, _ => null };
        }));

        handler.AddTask(Job("first", firstGate));
        handler.AddTask(Job("next", gate));
        firstGate.Set();

        Assert.True(SpinWait.SpinUntil(() => { lock (started) return started.Contains("next"); }, TimeSpan.FromSeconds(10)));
        Assert.True(SpinWait.SpinUntil(() => adding?.IsCompleted == true, TimeSpan.FromSeconds(10)));
        Assert.Equal(1, threads);
        Assert.DoesNotContain("late", started);
        gate.Set();
        Assert.True(SpinWait.SpinUntil(() => threads == 0 && started.Contains("late"), TimeSpan.FromSeconds(10)));
    }

    /// <summary>Starting a package execution writes the server that runs it and its start time to the execution's row.</summary>
    [Fact]
    public void StartingAPackageExecution_WritesItsServerAndStartTime()
    {
        var id = Random.Shared.Next(1_000_000, int.MaxValue);
        Execute("INSERT INTO tsys_packages_task_exec (id, task_state) VALUES (@id, 4)", ("@id", id));
        using (var connection = DB.Instance.NewDbConnection())
        {
            new SqlRepository().UpdatePackageExecution(DB.Instance, connection, id, server);
        }

        Assert.Equal(server, Scalar("SELECT server FROM tsys_packages_task_exec WHERE id = @id", ("@id", id)));
        Assert.NotNull(Scalar("SELECT start_time FROM tsys_packages_task_exec WHERE id = @id", ("@id", id)));
        Execute("DELETE FROM tsys_packages_task_exec WHERE id = @id", ("@id", id));
    }
}
