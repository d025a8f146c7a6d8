using System;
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
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The scanning service's deployment schedule jobs (080) on the database of stubs/SqlServer/start.sh: the schedule
/// job queues the due schedules of this server (the console's tsysPackageSchedule/tsysSchedule rows) and the starter
/// turns a queued schedule into one deployment per asset for the package deployer.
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
            // A test double of a licence that allows deployment, for the deployer's own path.
            "LicenseCache" => Fake<ILicenseCache>.Of((n, b) => n == "License" ? Fake<ILicense>.Of((o, c) => o == "IsDeploymentAllowed" ? true : null) : null),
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

    /// <summary>Runs the schedule job; schedules of other tests that name no server are dropped from the queue.</summary>
    private void RunScheduleJob(int packageSchedule)
    {
        new DeploymentScheduleJobV1(config, DB.Instance, clock).Execute(new JobExecutionResultEventArgs());
        queues.DeploymentScheduleList.RemoveAll(p => p.PackageScheduleID != packageSchedule);
    }

    private object Executed(int packageSchedule) =>
        Scalar("SELECT Executed FROM DeploymentPackageSchedule WHERE PackageScheduleId = @ps AND Server = @server", ("@ps", packageSchedule), ("@server", server));

    [Fact]
    public void DueSchedule_IsStartedOnceAndBecomesADeploymentForItsAsset()
    {
        var packageSchedule = Schedule(withAsset: true);

        RunScheduleJob(packageSchedule);
        RunScheduleJob(packageSchedule);

        Assert.Equal(0, Convert.ToInt32(Executed(packageSchedule)));
        var queued = Assert.Single(queues.DeploymentScheduleList);
        Assert.Equal(packageSchedule, queued.PackageScheduleID);

        new DeploymentScheduleStarterJobV1(config, DB.Instance, clock, new AssetFactory()).Execute(new JobExecutionResultEventArgs());

        Assert.Empty(queues.DeploymentScheduleList);
        var deployment = Assert.Single(queues.PackageScheduleList);
        Assert.Equal(packageSchedule, deployment.PackageScheduleID);
        Assert.Equal("PC-DEPLOY", deployment.ThisScanningAsset.AssetName);
        Assert.Equal("10.9.8.7", deployment.ThisScanningAsset.ScanDestination);
        Assert.False(string.IsNullOrEmpty(deployment.Guid));
    }

    [Fact]
    public void ScheduleWithoutAssets_IsLoggedAsFailedAndEnded()
    {
        var packageSchedule = Schedule(withAsset: false);

        RunScheduleJob(packageSchedule);
        new DeploymentScheduleStarterJobV1(config, DB.Instance, clock, new AssetFactory()).Execute(new JobExecutionResultEventArgs());

        Assert.Empty(queues.PackageScheduleList);
        Assert.Equal(1, Convert.ToInt32(Executed(packageSchedule)));
        var message = (string)Scalar("SELECT errormessage FROM DeploymentLog WHERE scheduleID = @ps AND success = 0", ("@ps", packageSchedule));
        Assert.StartsWith("No assets for package \"Notepad - once\"", message);
    }

    /// <summary>
    /// The deployer takes the asset's deployment; the asset can't be reached over WMI (here, off Windows, never), so
    /// the deployment is logged failed for its schedule and asset and the schedule is ended.
    /// </summary>
    [Fact]
    public void DeploymentToAnUnreachableAsset_IsLoggedAsFailedAndEnded()
    {
        var packageSchedule = Schedule(withAsset: true);
        RunScheduleJob(packageSchedule);
        new DeploymentScheduleStarterJobV1(config, DB.Instance, clock, new AssetFactory()).Execute(new JobExecutionResultEventArgs());

        new DeploymentDeployerJobV1(config, DB.Instance, new FolderConnecter(), clock, new PackageDeployer(Fake<ILogonManager>.Of((m, a) => null)))
            .Execute(new JobExecutionResultEventArgs());

        Assert.Empty(queues.PackageScheduleList);
        Assert.Empty(queues.PackageProcessList);
        Assert.Equal(1, Convert.ToInt32(Executed(packageSchedule)));
        Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM DeploymentLog WHERE scheduleID = @ps AND success = 1", ("@ps", packageSchedule))));
        // The asset's page lists it among its deployments.
        var asset = Scalar("SELECT AssetID FROM tsysPackageScheduleAsset WHERE PackageScheduleID = @ps", ("@ps", packageSchedule));
        var message = (string)Scalar("SELECT Errormessage FROM tsysPackageLogs WHERE AssetID = @asset AND Success = 0", ("@asset", asset));
        Assert.False(string.IsNullOrEmpty(message));
    }
}
