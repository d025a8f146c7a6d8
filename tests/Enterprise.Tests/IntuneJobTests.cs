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
using PrineMex.DL.Repositories.AzureAd;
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
    /// A due Intune V2 or Office 365 V2 target (its Entra ID app credential in the credential manager) is scanned by its
    /// V2 job through the job's manager and Graph agent: the credential check can't reach Graph, so the tenant has no
    /// valid credential; the target gets that error, its last scan time and its scan-now flag cleared, the error goes to
    /// Error, and the scan is listed in the scan progress while it runs.
    /// </summary>
    [Theory]
    [InlineData("IntuneV2", "IntuneV2ScanningTargets", "Id")]
    [InlineData("Office365V2", "ScanningTarget.Office365V2", "ScanningTargetID")]
    public void V2Job_ScansADueTarget_AndRecordsTheOfflineGraphFailure(string job, string table, string key)
    {
        var intune = job == "IntuneV2";
        var server = "srv-" + Guid.NewGuid().ToString("N");
        var tenant = Guid.NewGuid().ToString();
        var schedule = Schedule();
        var target = Convert.ToInt32(Scalar($"INSERT INTO {table} (ScheduleId, Name, ScanNow, Enabled, ServerName{(intune ? ", AlwaysIncludeAllIntuneRecords" : "")}) " +
            $"VALUES (@schedule, N'Tenant', 1, 1, @server{(intune ? ", 0" : "")}); SELECT CAST(SCOPE_IDENTITY() AS int)", ("@schedule", schedule), ("@server", server)));
        try
        {
            var factory = new DbContextFactory();
            var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);
            var credential = new Credential(1, intune ? CredentialType.Intune : CredentialType.Office365, tenant, "secret".StringToSecureString(), null, "Graph app", null,
                false, true, azureApplicationId: Guid.NewGuid());
            var credentials = Fake<ICredentialManager>.Of((m, a) => m == "GetCredentialsFor" + job + "Target" && (int)a[0] == target ? new ICredential[] { credential } : Array.Empty<ICredential>());
            // This server's row, which the stand-in's tsysASServers cache can't read (see the README).
            var servers = Fake<ITsysASServersCache>.Of((m, a) => Fake<ITsysASServersCachedRow>.Of((n, b) => n == "Is64BitServer" ? true : null));
            object targets = null;
            IScanConfig config = Fake<IScanConfig>.Of((m, a) => m switch
            {
                "ThisServer" => server, "LicenseCache" => Licensed(), "CredentialManager" => credentials, "TsysAsServersCache" => servers,
                _ => m == job + "ScanningTargetCache" ? targets : null
            });
            var progress = Fake<PrineMex.IBL.IScanProgress>.Of((m, a) => null);
            var firstRun = Fake<IFirstRunHelper>.Of((m, a) => Task.CompletedTask);
            JobDefinition scan;
            if (intune)
            {
                var cache = new IntuneV2ScanningTargetCache(new IntuneV2ScanningTargetRepository(factory), factory, config);
                targets = cache;
                // Loaded as the configuration refresh loads it.
                cache.ForceUpdate();
                scan = new IntuneV2ScanningJob(config, new IntuneV2Manager(Services(factory, config, clock), factory), firstRun, progress);
            }
            else
            {
                var cache = new Office365V2ScanningTargetCache(new Office365V2ScanningTargetRepository(factory), factory, config);
                targets = cache;
                cache.ForceUpdate();
                var scanning = new Office365V2ScanningManager(new Office365V2Agent(new HttpClientFactory(null)), new PrineMex.SA.Office365V2Client(), new MsCloudServiceHelper(), clock);
                var manager = new Office365V2Manager(scanning, new ErrorRepository(factory), new Office365OrganizationRepository(factory), new Office365V2ScanningTargetRepository(factory),
                    config, factory, clock, new Office365ActiveSyncDeviceRepository(factory), new Office365AssignedPlanRepository(factory), new Office365ContactRepository(factory),
                    new Office365DomainRepository(factory), new Office365GroupRepository(factory), new Office365LicenseRepository(factory), new Office365MailboxRepository(factory),
                    new Office365UserRepository(factory), new Office365ServicePlanRepository(factory));
                scan = new Office365V2ScanningJob(config, manager, firstRun, progress);
            }

            scan.Execute(new JobExecutionResultEventArgs());

            var error = intune ? "[NoValidCredentialsFoundForScanningTarget] " + tenant + "." : "No valid credentials available for tenant " + tenant;
            Assert.Equal(false, Scalar($"SELECT ScanNow FROM {table} WHERE {key} = @id", ("@id", target)));
            Assert.NotNull(Scalar($"SELECT LastScanned FROM {table} WHERE {key} = @id", ("@id", target)));
            Assert.Equal(error, Scalar($"SELECT ErrorText FROM {table} WHERE {key} = @id", ("@id", target)));
            Assert.Equal(error, Scalar("SELECT Errormsg FROM Error WHERE Scanserver = @server", ("@server", server)));
            Assert.Equal((int)(intune ? ScanningErrorType.IntuneEntraIdServiceClientApp : ScanningErrorType.ErGeneralError),
                Scalar("SELECT ErrorType FROM Error WHERE Scanserver = @server", ("@server", server)));
            // The scan is listed in the scan progress while it runs: added, then updated when it is done.
            Assert.Equal(new[] { "ProcessScanQueueDbOnly", "ProcessScanQueueDbOnly" }, Fake<PrineMex.IBL.IScanProgress>.CallsOf(progress).ConvertAll(call => call.Member));
        }
        finally
        {
            Execute("DELETE FROM Error WHERE Scanserver = @server", ("@server", server));
            Execute($"DELETE FROM {table} WHERE {key} = @id", ("@id", target));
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

    /// <summary>
    /// An Intune device is matched to its asset through its Entra ID device id: the device object's stored device row
    /// gives the asset, read with the context tracking or not.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AnEntraIdDeviceId_GivesTheAssetOfItsDevice(bool disableTracking)
    {
        var deviceId = Guid.NewGuid();
        var asset = Convert.ToInt32(Scalar(@"INSERT INTO ASSETS (Assettype, AssetName, LocationID, ManualMAC, LastChanged, CreatedBy, ScannedBy)
            VALUES (-1, 'intune-entra', 0, 0, GETDATE(), 'test', 0); SELECT CAST(SCOPE_IDENTITY() AS int)"));
        var container = Convert.ToInt32(Scalar("INSERT INTO AzureScanning.AzCtrnrs (TenantId) VALUES (@tenant); SELECT CAST(SCOPE_IDENTITY() AS int)", ("@tenant", Guid.NewGuid())));
        var adObject = Convert.ToInt32(Scalar("INSERT INTO dbo.AzureAdObject (AzureAdContainerId, AzureAdObjectType) VALUES (@container, @device); SELECT CAST(SCOPE_IDENTITY() AS int)",
            ("@container", container), ("@device", (int)PrineMex.Domain.AzureAd.AzureAdObjectType.Device)));
        // The device table's hidden schema, table and key names, as the DL's map and Ralvorix.sql name them.
        const string devices = "[[string -2003549132]]].[[string -2003510672]]]";
        Execute($"INSERT INTO {devices} ([[string -2003509824]]], AzureId, AccountEnabled, DeviceId, DisplayName, OperatingSystem, OperatingSystemVersion, AssetId) " +
            "VALUES (@id, @azureId, 1, @deviceId, N'PC-ENTRA', N'Windows', N'10.0', @asset)", ("@id", adObject), ("@azureId", Guid.NewGuid()), ("@deviceId", deviceId), ("@asset", asset));
        try
        {
            Assert.Equal(asset, new AzureAdObjectRepository(new DbContextFactory()).GetAssetIdByDeviceId(deviceId, null, disableTracking));
        }
        finally
        {
            Execute($"DELETE FROM {devices} WHERE [[string -2003509824]]] = @id", ("@id", adObject));
            Execute("DELETE FROM dbo.AzureAdObject WHERE AzureAdObjectId = @id", ("@id", adObject));
            Execute("DELETE FROM AzureScanning.AzCtrnrs WHERE ContainerId = @id", ("@id", container));
            Execute("DELETE FROM ASSETS WHERE AssetID = @id", ("@id", asset));
        }
    }

    /// <summary>
    /// The Office 365 V2 scan of several tenants: a tenant whose credential group is empty gets an error of its own,
    /// and the other tenant is still scanned.
    /// </summary>
    [Fact]
    public void Office365V2Scan_WithAnEmptyCredentialGroup_StillScansTheOtherTenant()
    {
        var tenant = Guid.NewGuid();
        var agent = Fake<IOffice365V2Agent>.Of((m, a) => m switch
        {
            "IsValidCredential" => CredentialCheckResult.Success,
            "ScanOffice365" => new PrineMex.Domain.Office365.Office365Organization { TenantId = tenant, Mailboxes = { new PrineMex.Domain.Office365.Office365Mailbox() } },
            _ => null
        });
        var helper = Fake<IMsCloudServiceHelper>.Of((m, a) => m == "SystemCredentialToMsGraphCredential" ? new PrineMex.Domain.MsGraph.MsGraphCredential { TenantId = tenant } : null);
        var scanning = new Office365V2ScanningManager(agent, Fake<IOffice365V2Client>.Of((m, a) => null), helper, Fake<IDateTimeService>.Of((m, a) => DateTime.Now));
        var groups = new System.Collections.Generic.List<System.Collections.Generic.List<PrineMex.Domain.SystemCredential>>
        {
            new(), new() { new PrineMex.Domain.SystemCredential { Name = "Graph app", Username = tenant.ToString() } }
        };

        var result = scanning.ScanTenants(groups, new PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget { Name = "Tenants" },
            new PrineMex.Domain.Office365.Office365V2ScanningProperties { ServerName = "srv" });

        Assert.Equal(tenant, Assert.Single(result.Organizations).TenantId);
        Assert.Single(result.Errors);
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
