using System;
using System.Threading.Tasks;
using PrineMex.BL;
using PrineMex.BL.Credentials;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Helper;
using PrineMex.BL.Intune;
using PrineMex.BL.Jobs;
using PrineMex.BL.Office365;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;
using PrineMex.DL.Repositories.Intune;
using PrineMex.DL.Repositories.Office365;
using PrineMex.DL.Repositories.ScanningTargets;
using PrineMex.DL.Toolkit;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Helper;
using PrineMex.IDL;
using PrineMex.IDL.Intune;
using PrineMex.IDL.ScanningTargets;
using PrineMex.ISA;
using PrineMex.SA;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License;
using PrineMex.Utilities.Strings;
using Ralvorix.Scanning;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The Intune and Office 365 scanning jobs, on the database of stubs/SqlServer/start.sh. Microsoft Graph can't be
/// reached here: a scan's first run gets as far as its Graph call and records the failure the way the code does.
/// </summary>
public class IntuneJobTests
{
    public IntuneJobTests() => DB.Instance.ConnectionString = Connection;

    /// <summary>
    /// A due Intune V2 target (its Entra ID app credential in the credential manager) is scanned by the V2 job through
    /// the Intune V2 manager and Graph agent: the credential check can't reach Graph, so no credential is valid;
    /// the target gets that error, its last scan time and its scan-now flag cleared, and the error goes to Error.
    /// </summary>
    [Fact]
    public void IntuneV2Job_ScansADueTarget_AndRecordsTheOfflineGraphFailure()
    {
        var server = "srv-" + Guid.NewGuid().ToString("N");
        var tenant = Guid.NewGuid().ToString();
        var schedule = Schedule();
        var target = Convert.ToInt32(Scalar("INSERT INTO IntuneV2ScanningTargets (ScheduleId, Name, AlwaysIncludeAllIntuneRecords, ScanNow, Enabled, ServerName) " +
            "VALUES (@schedule, N'Tenant', 0, 1, 1, @server); SELECT CAST(SCOPE_IDENTITY() AS int)", ("@schedule", schedule), ("@server", server)));
        try
        {
            var factory = new DbContextFactory();
            var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);
            var credential = new Credential(1, CredentialType.Intune, tenant, "secret".StringToSecureString(), null, "Graph app", null, false, true, azureApplicationId: Guid.NewGuid());
            var credentials = Fake<ICredentialManager>.Of((m, a) => m == "GetCredentialsForIntuneV2Target" && (int)a[0] == target ? new ICredential[] { credential } : Array.Empty<ICredential>());
            IntuneV2ScanningTargetCache targets = null;
            IScanConfig config = Fake<IScanConfig>.Of((m, a) => m switch
            {
                "ThisServer" => server, "LicenseCache" => Licensed(), "CredentialManager" => credentials, "IntuneV2ScanningTargetCache" => targets, _ => null
            });
            targets = new IntuneV2ScanningTargetCache(new IntuneV2ScanningTargetRepository(factory), factory, config);
            // Loaded as the configuration refresh loads it.
            targets.ForceUpdate();
            var services = Services(factory, config, clock);
            var progress = Fake<PrineMex.IBL.IScanProgress>.Of((m, a) => null);
            var job = new IntuneV2ScanningJob(config, new IntuneV2Manager(services, factory), Fake<IFirstRunHelper>.Of((m, a) => Task.CompletedTask), progress);

            job.Execute(new JobExecutionResultEventArgs());

            Assert.Equal(false, Scalar("SELECT ScanNow FROM IntuneV2ScanningTargets WHERE Id = @id", ("@id", target)));
            Assert.NotNull(Scalar("SELECT LastScanned FROM IntuneV2ScanningTargets WHERE Id = @id", ("@id", target)));
            Assert.Equal("[NoValidCredentialsFoundForScanningTarget] " + tenant + ".", Scalar("SELECT ErrorText FROM IntuneV2ScanningTargets WHERE Id = @id", ("@id", target)));
            Assert.Equal((int)ScanningErrorType.IntuneEntraIdServiceClientApp, Scalar("SELECT ErrorType FROM Error WHERE Scanserver = @server", ("@server", server)));
            // The scan is listed in the scan progress while it runs: added, then updated when it is done.
            Assert.Equal(new[] { "ProcessScanQueueDbOnly", "ProcessScanQueueDbOnly" }, Fake<PrineMex.IBL.IScanProgress>.CallsOf(progress).ConvertAll(call => call.Member));
        }
        finally
        {
            Execute("DELETE FROM Error WHERE Scanserver = @server", ("@server", server));
            Execute("DELETE FROM IntuneV2ScanningTargets WHERE Id = @id", ("@id", target));
            Execute("DELETE FROM lsweservice.ScanSchedules WHERE ScanScheduleID = @id", ("@id", schedule));
        }
    }

    /// <summary>
    /// A due Office 365 target is scanned by the V2 job through the Office 365 V2 managers and Graph agent: the
    /// credential check can't reach Graph, so the tenant has no valid credential; that error goes to Error and to the
    /// target, whose scan-now flag is cleared.
    /// </summary>
    [Fact]
    public void Office365V2Job_ScansADueTarget_AndRecordsTheOfflineGraphFailure()
    {
        var server = "srv-" + Guid.NewGuid().ToString("N");
        var tenant = Guid.NewGuid().ToString();
        var schedule = Schedule();
        var target = Convert.ToInt32(Scalar("INSERT INTO ScanningTarget.Office365V2 (ScheduleId, Name, ScanNow, Enabled, ServerName) VALUES (@schedule, N'Tenant', 1, 1, @server); " +
            "SELECT CAST(SCOPE_IDENTITY() AS int)", ("@schedule", schedule), ("@server", server)));
        try
        {
            var factory = new DbContextFactory();
            var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);
            var credential = new Credential(1, CredentialType.Office365, tenant, "secret".StringToSecureString(), null, "Graph app", null, false, true, azureApplicationId: Guid.NewGuid());
            var credentials = Fake<ICredentialManager>.Of((m, a) => m == "GetCredentialsForOffice365V2Target" && (int)a[0] == target ? new ICredential[] { credential } : Array.Empty<ICredential>());
            // This server's row, which the stand-in's tsysASServers cache can't read (see the README).
            var servers = Fake<ITsysASServersCache>.Of((m, a) => Fake<ITsysASServersCachedRow>.Of((n, b) => n == "Is64BitServer" ? true : null));
            Office365V2ScanningTargetCache targets = null;
            IScanConfig config = Fake<IScanConfig>.Of((m, a) => m switch
            {
                "ThisServer" => server, "LicenseCache" => Licensed(), "CredentialManager" => credentials, "Office365V2ScanningTargetCache" => targets,
                "TsysAsServersCache" => servers, _ => null
            });
            targets = new Office365V2ScanningTargetCache(new Office365V2ScanningTargetRepository(factory), factory, config);
            targets.ForceUpdate();
            var scanning = new Office365V2ScanningManager(new Office365V2Agent(new HttpClientFactory(null)), new PrineMex.SA.Office365V2Client(), new MsCloudServiceHelper(), clock);
            var manager = new Office365V2Manager(scanning, new ErrorRepository(factory), new Office365OrganizationRepository(factory), new Office365V2ScanningTargetRepository(factory),
                config, factory, clock, new Office365ActiveSyncDeviceRepository(factory), new Office365AssignedPlanRepository(factory), new Office365ContactRepository(factory),
                new Office365DomainRepository(factory), new Office365GroupRepository(factory), new Office365LicenseRepository(factory), new Office365MailboxRepository(factory),
                new Office365UserRepository(factory), new Office365ServicePlanRepository(factory));
            var job = new Office365V2ScanningJob(config, manager, Fake<IFirstRunHelper>.Of((m, a) => Task.CompletedTask), Fake<PrineMex.IBL.IScanProgress>.Of((m, a) => null));

            job.Execute(new JobExecutionResultEventArgs());

            Assert.Equal(false, Scalar("SELECT ScanNow FROM ScanningTarget.Office365V2 WHERE ScanningTargetID = @id", ("@id", target)));
            Assert.Equal("No valid credentials available for tenant " + tenant, Scalar("SELECT ErrorText FROM ScanningTarget.Office365V2 WHERE ScanningTargetID = @id", ("@id", target)));
            Assert.Equal("No valid credentials available for tenant " + tenant, Scalar("SELECT Errormsg FROM Error WHERE Scanserver = @server", ("@server", server)));
        }
        finally
        {
            Execute("DELETE FROM Error WHERE Scanserver = @server", ("@server", server));
            Execute("DELETE FROM ScanningTarget.Office365V2 WHERE ScanningTargetID = @id", ("@id", target));
            Execute("DELETE FROM lsweservice.ScanSchedules WHERE ScanScheduleID = @id", ("@id", schedule));
        }
    }

    /// <summary>
    /// The basic-auth Intune job: Microsoft's basic-auth sunset has passed, so its first run disables this server's
    /// enabled targets (and scans nothing) before it waits for the first run or checks the licence.
    /// </summary>
    [Fact]
    public void IntuneJob_PastTheBasicAuthSunset_DisablesTheEnabledTargets()
    {
        var server = "srv-" + Guid.NewGuid().ToString("N");
        var schedule = Schedule();
        var target = Convert.ToInt32(Scalar("INSERT INTO IntuneComputer (ScheduleId, ScanNow, Enabled, ServerName) VALUES (@schedule, 1, 1, @server); " +
            "SELECT CAST(SCOPE_IDENTITY() AS int)", ("@schedule", schedule), ("@server", server)));
        try
        {
            var factory = new DbContextFactory();
            IntuneScanningTargetCache targets = null;
            IScanConfig config = Fake<IScanConfig>.Of((m, a) => m switch { "ThisServer" => server, "IntuneScanningTargetCache" => targets, _ => null });
            targets = new IntuneScanningTargetCache(factory, new IntuneScanningTargetRepository(factory), config);
            targets.ForceUpdate();
            var firstRun = Fake<IFirstRunHelper>.Of((m, a) => Task.CompletedTask);
            var job = new IntuneScanningJob(config, Fake<PrineMex.IBL.Intune.IIntuneManager>.Of((m, a) => null), new IntuneScanningTargetRepository(factory), factory,
                Fake<IDateTimeService>.Of((m, a) => DateTime.Now), new MsCloudServiceHelper(), firstRun, Fake<PrineMex.IBL.IScanProgress>.Of((m, a) => null));

            job.Execute(new JobExecutionResultEventArgs());

            Assert.Equal(false, Scalar("SELECT Enabled FROM IntuneComputer WHERE Id = @id", ("@id", target)));
            Assert.Empty(Fake<IFirstRunHelper>.CallsOf(firstRun));
        }
        finally
        {
            Execute("DELETE FROM IntuneComputer WHERE Id = @id", ("@id", target));
            Execute("DELETE FROM lsweservice.ScanSchedules WHERE ScanScheduleID = @id", ("@id", schedule));
        }
    }

    /// <summary>A licence answer that gives access to the features (no licence can be had here).</summary>
    private static ILicenseCache Licensed() => Fake<ILicenseCache>.Of((m, a) => Fake<ILicense>.Of((n, b) => n == "HasAccessToFeatures" ? true : null));

    private static int Schedule() => Convert.ToInt32(Scalar("INSERT INTO lsweservice.ScanSchedules (Day1, Day1Time, Day2, Day2Time, Day3, Day3Time, Day4, Day4Time, " +
        "Day5, Day5Time, Day6, Day6Time, Day7, Day7Time, Recurring, Waittime, Minutes) VALUES (0, @t, 0, @t, 0, @t, 0, @t, 0, @t, 0, @t, 0, @t, 0, 0, 0); " +
        "SELECT CAST(SCOPE_IDENTITY() AS int)", ("@t", new DateTime(2026, 1, 1))));

    /// <summary>
    /// The services the Intune V2 manager resolves (its Graph agent, repositories and helper as the service has
    /// them); the others are fakes answering nothing.
    /// </summary>
    private static IServiceProvider Services(DbContextFactory factory, IScanConfig config, IDateTimeService clock) => Fake<IServiceProvider>.Of((m, a) => (Type)a[0] switch
    {
        var t when t == typeof(IIntuneV2Agent) => new IntuneV2Agent(new HttpClientFactory(null), clock),
        var t when t == typeof(IIntuneV2ScanningTargetRepository) => new IntuneV2ScanningTargetRepository(factory),
        var t when t == typeof(IIntuneDeviceRepository) => new IntuneDeviceRepository(factory),
        var t when t == typeof(IErrorRepository) => new ErrorRepository(factory),
        var t when t == typeof(IScanConfig) => config,
        var t when t == typeof(IDateTimeService) => clock,
        var t when t == typeof(IMsCloudServiceHelper) => new MsCloudServiceHelper(),
        var t => typeof(Fake<>).MakeGenericType(t).GetMethod("Of").Invoke(null, new object[] { (Func<string, object[], object>)((n, b) => null) })
    });
}
