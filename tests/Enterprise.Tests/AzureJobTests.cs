using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using PrineMex.BL;
using PrineMex.BL.AzureAd;
using PrineMex.BL.Credentials;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Jobs;
using PrineMex.DL.Infrastructure;
using PrineMex.BL.Helper;
using PrineMex.DL.Repositories;
using PrineMex.DL.Repositories.ActiveDirectory;
using PrineMex.DL.Repositories.Azure;
using PrineMex.DL.Repositories.AzureAd;
using PrineMex.DL.Repositories.Intune;
using PrineMex.DL.Repositories.Lec;
using PrineMex.DL.Repositories.ScanningTargets;
using PrineMex.DL.Toolkit;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Helper;
using PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets;
using PrineMex.LECServiceAgent.Domain.LecListener;
using PrineMex.Logging;
using PrineMex.SA;
using PrineMex.SA.AzureAd;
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
/// The Azure and Azure AD scanning jobs, on the database of stubs/SqlServer/start.sh. Azure can't be reached here:
/// a scan's first run gets as far as its Azure call and records the failure the way the code does.
/// </summary>
public class AzureJobTests
{
    // The Azure target table's hidden schema, table and key names, as the DL's map and Ralvorix.sql name them.
    private const string AzureTargets = "[[string -2003549132]]].[[string -2003507411]]]";
    private const string AzureTargetId = "[[string -2003516783]]]";

    public AzureJobTests() => DB.Instance.ConnectionString = Connection;

    /// <summary>
    /// A due Azure or Azure AD target with its app credential is scanned by its job through the job's manager and agent:
    /// Azure can't be reached, so the credential's check fails ("credential: failure") and no scan starts, and Microsoft
    /// Graph can't be reached, so no credential of the Azure AD tenant is valid; the target gets that error, its last
    /// scan time and its scan-now flag cleared, Azure AD's error also goes to Error, and the Azure AD scan is listed in
    /// the scan progress while it runs.
    /// </summary>
    [Theory]
    [InlineData("Azure", AzureTargets, AzureTargetId)]
    [InlineData("AzureAd", "Ralvorix.AzureAdScanningTargets", "AzureAdScanningTargetId")]
    public void Job_ScansADueTarget_AndRecordsTheOfflineFailure(string job, string table, string key)
    {
        var azure = job == "Azure";
        var server = "srv-" + Guid.NewGuid().ToString("N");
        var tenant = Guid.NewGuid().ToString();
        var schedule = Convert.ToInt32(Scalar("INSERT INTO lsweservice.ScanSchedules (Day1, Day1Time, Day2, Day2Time, Day3, Day3Time, Day4, Day4Time, Day5, Day5Time, " +
            "Day6, Day6Time, Day7, Day7Time, Recurring, Waittime, Minutes) VALUES (0, @t, 0, @t, 0, @t, 0, @t, 0, @t, 0, @t, 0, @t, 0, 0, 0); SELECT CAST(SCOPE_IDENTITY() AS int)",
            ("@t", new DateTime(2026, 1, 1))));
        var target = Convert.ToInt32(Scalar($"INSERT INTO {table} (ScheduleId, Name, ScanNow, Enabled, ServerName) " +
            "VALUES (@schedule, N'Target', 1, 1, @server); SELECT CAST(SCOPE_IDENTITY() AS int)", ("@schedule", schedule), ("@server", server)));
        try
        {
            var factory = new DbContextFactory();
            var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);
            var credential = new Credential(1, CredentialType.Azure, tenant, "secret".StringToSecureString(), null, "Azure app", null, false, true, azureApplicationId: Guid.NewGuid());
            var credentials = Fake<ICredentialManager>.Of((m, a) => m == "GetCredentialsFor" + job + "Target" && (int)a[0] == target ? new ICredential[] { credential } : Array.Empty<ICredential>());
            var license = Fake<ILicenseCache>.Of((m, a) => Fake<ILicense>.Of((n, b) => n == "HasAccessToFeatures" ? true : null));
            var servers = Fake<ITsysASServersCache>.Of((m, a) => m == "ThisServer" ? Fake<ITsysASServersCachedRow>.Of((n, b) => null) : null);
            object targets = null;
            IScanConfig config = Fake<IScanConfig>.Of((m, a) => m switch
            {
                "ThisServer" => server, "LicenseCache" => license, "CredentialManager" => credentials, "TsysAsServersCache" => servers,
                _ => m == job + "ScanningTargetCache" ? targets : null
            });
            var progress = Fake<PrineMex.IBL.IScanProgress>.Of((m, a) => null);
            var firstRun = Fake<IFirstRunHelper>.Of((m, a) => Task.CompletedTask);
            JobDefinition scan;
            if (azure)
            {
                var repository = new AzureScanningTargetRepository(factory);
                var cache = new AzureScanningTargetCache(factory, repository, config);
                targets = cache;
                cache.ForceUpdate();
                var manager = new AzureScanningManager(new AzureServiceAgent(), new ResourceGroupRepository(factory), new AssetRepository(factory),
                    new AssetMacAddressRepository(factory), config, factory, DB.Instance, clock, new IndirectScanRepository(factory, clock),
                    Fake<PrineMex.IBL.Echo.IEchoGroupManager>.Of((m, a) => null));
                scan = new AzureScanningJob(config, manager, repository, factory, clock, firstRun, progress);
            }
            else
            {
                var repository = new AzureAdScanningTargetRepository(factory);
                var cache = new AzureAdScanningTargetCache(repository, factory, config);
                targets = cache;
                cache.ForceUpdate();
                var manager = new AzureAdManager(new AzureAdAgent(new HttpClientFactory(null)), new AzureAdContainerRepository(factory), repository,
                    new AzureAdObjectRepository(factory), new AzureAdGroupMembershipRepository(factory), new AssetRepository(factory), new AssetGroupRepository(factory),
                    new ErrorRepository(factory), factory, config, clock, new MsCloudServiceHelper(), new AdComputerRepository(factory), new IntuneDeviceRepository(factory),
                    new AzureAdOrganizationRepository(factory), new AzureAdDeviceRepository(factory), new AzureAdGroupRepository(factory), new AzureAdUserRepository(factory));
                scan = new AzureAdScanningJob(config, manager, firstRun, progress);
            }

            scan.Execute(new JobExecutionResultEventArgs());

            var error = azure ? "Azure app: Failed" : "No valid credentials found to scan Azure AD tenant: " + tenant;
            Assert.Equal(false, Scalar($"SELECT ScanNow FROM {table} WHERE {key} = @id", ("@id", target)));
            Assert.NotNull(Scalar($"SELECT LastScanned FROM {table} WHERE {key} = @id", ("@id", target)));
            Assert.Equal(error, Scalar($"SELECT ErrorText FROM {table} WHERE {key} = @id", ("@id", target)));
            // The Azure scan keeps its failure on the target alone.
            Assert.Equal(azure ? null : error, Scalar("SELECT Errormsg FROM Error WHERE Scanserver = @server", ("@server", server)));
            Assert.Equal(azure ? null : (int)ScanningErrorType.AddError, Scalar("SELECT ErrorType FROM Error WHERE Scanserver = @server", ("@server", server)));
            // The scan is listed in the scan progress while it runs: inserted, then deleted (Azure's failed check starts none).
            Assert.Equal(azure ? new string[0] : new[] { "ProcessScanQueueDbOnly", "ProcessScanQueueDbOnly" }, Fake<PrineMex.IBL.IScanProgress>.CallsOf(progress).ConvertAll(call => call.Member));
        }
        finally
        {
            Execute("DELETE FROM Error WHERE Scanserver = @server", ("@server", server));
            Execute($"DELETE FROM {table} WHERE {key} = @id", ("@id", target));
            Execute("DELETE FROM lsweservice.ScanSchedules WHERE ScanScheduleID = @id", ("@id", schedule));
        }
    }

    /// <summary>
    /// The cloud's command for a new Azure target reaches the Azure target handler through the command manager: the
    /// target is stored under the cloud's id with its subscription as its name and as its subscription filter, and
    /// the cloud gets a successful acknowledgement.
    /// </summary>
    [Fact]
    public void NewAzureTargetCommand_IsWrittenWithItsSubscriptionFilter_AndAcknowledged()
    {
        var cloudId = Guid.NewGuid().ToString();
        var subscription = Guid.NewGuid().ToString();
        var (manager, typeName, sent, schedule) = AzureTargetCommands();
        try
        {
            manager.HandleMessage(new LecCommand
            {
                Action = "CREATE", EntityType = typeName, MessageId = Guid.NewGuid(), TraceId = "trace",
                Payload = new JObject(new JProperty("CloudId", cloudId), new JProperty("SubscriptionId", subscription), new JProperty("Enabled", true),
                    new JProperty("ServerName", "lec-server"), new JProperty("ScanSchedule", new JObject(schedule.Append(new JProperty("Waittime", 60)))))
            }, "lec-server");

            Assert.Equal(subscription, Scalar($"SELECT Name FROM {AzureTargets} WHERE CloudId = @cloudId", ("@cloudId", cloudId)));
            Assert.Equal((int)PrineMex.Domain.AzureScanning.AzureFilterType.SubscriptionInclude, Scalar(
                $"SELECT f.AsFil_type FROM dtsl_AzureScanningFilter f JOIN {AzureTargets} t ON t.{AzureTargetId} = f.ScanningTargetId WHERE t.CloudId = @cloudId AND f.Filter = @subscription",
                ("@cloudId", cloudId), ("@subscription", subscription)));
            var ack = Assert.Single(sent);
            Assert.Equal(cloudId, ack.Target);
            Assert.True(ack.FinishedStatus, ack.PushEntityJson);
        }
        finally
        {
            Execute($"DELETE FROM {AzureTargets} WHERE CloudId = @cloudId", ("@cloudId", cloudId));
        }
    }

    /// <summary>
    /// The cloud updates an Azure target without listing its subscription filter, then deletes it by its cloud id: the
    /// subscription filter stays through the update, and the delete removes the target and its schedule with a single
    /// successful acknowledgement.
    /// </summary>
    [Fact]
    public void AzureTargetUpdatedWithoutFilters_KeepsItsSubscriptionFilter_AndItsDeleteRemovesTheSchedule()
    {
        var cloudId = Guid.NewGuid().ToString();
        var subscription = Guid.NewGuid().ToString();
        var (manager, typeName, sent, schedule) = AzureTargetCommands();
        JObject Payload() => new(new JProperty("CloudId", cloudId), new JProperty("SubscriptionId", subscription), new JProperty("Enabled", true),
            new JProperty("ServerName", "lec-server"), new JProperty("ScanSchedule", new JObject(schedule.Append(new JProperty("Waittime", 60)))));
        object scheduleId = null;
        try
        {
            foreach (var action in new[] { "CREATE", "UPDATE" })
                manager.HandleMessage(new LecCommand { Action = action, EntityType = typeName, MessageId = Guid.NewGuid(), TraceId = "trace", Payload = Payload() }, "lec-server");
            scheduleId = Scalar($"SELECT ScheduleId FROM {AzureTargets} WHERE CloudId = @cloudId", ("@cloudId", cloudId));

            Assert.Equal(1, Convert.ToInt32(Scalar(
                $"SELECT COUNT(*) FROM dtsl_AzureScanningFilter f JOIN {AzureTargets} t ON t.{AzureTargetId} = f.ScanningTargetId WHERE t.CloudId = @cloudId AND f.Filter = @subscription",
                ("@cloudId", cloudId), ("@subscription", subscription))));

            sent.Clear();
            manager.HandleMessage(new LecCommand { Action = "DELETE", EntityType = typeName, MessageId = Guid.NewGuid(), TraceId = "trace",
                Payload = new JObject(new JProperty("CloudId", cloudId), new JProperty("SubscriptionId", subscription)) }, "lec-server");

            Assert.True(Assert.Single(sent).FinishedStatus);
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM lsweservice.ScanSchedules WHERE ScanScheduleID = @id", ("@id", scheduleId))));
        }
        finally
        {
            Execute($"DELETE FROM {AzureTargets} WHERE CloudId = @cloudId", ("@cloudId", cloudId));
            if (scheduleId != null)
                Execute("DELETE FROM lsweservice.ScanSchedules WHERE ScanScheduleID = @id", ("@id", scheduleId));
        }
    }

    /// <summary>The command manager with the Azure target handler, and a weekly schedule with no day set.</summary>
    private static (PrineMex.LECServiceAgent.BL.LecCommandManager, string, List<PrineMex.Roundtrip.RoundtripEntity>, IEnumerable<JProperty>) AzureTargetCommands()
    {
        var (manager, typeName, sent) = LecTests.CommandManager((contexts, dates, executors, scanConfig) => new AzureScanningTargetMessageHandler(
            new AzureScanningTargetRepository(contexts), new AzureScanningFilterRepository(contexts), new ScanScheduleRepository(contexts), contexts,
            new SystemUpdateRepository(dates, contexts), dates, new CloudConfigurationRepository(contexts), executors, scanConfig, new DefaultLogging()));
        return (manager, typeName, sent, Enumerable.Range(1, 7).SelectMany(day => new[] { new JProperty($"Day{day}", false), new JProperty($"Day{day}Time", "2000-01-01T08:00:00Z") }));
    }
}
