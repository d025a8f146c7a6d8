using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PrineMex.BL;
using PrineMex.BL.Jobs;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;
using PrineMex.DL.Repositories.Sccm;
using PrineMex.DL.Toolkit;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Helper;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Strings;
using Ralvorix.Scanning;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The import jobs that take saved scans dropped beside the service, and the SCCM scan they share, on the database of
/// stubs/SqlServer/start.sh.
/// </summary>
public class SccmImportJobTests
{
    public SccmImportJobTests() => DB.Instance.ConnectionString = Connection;

    private static IScanConfig Config(string server = "srv") => Fake<IScanConfig>.Of((m, a) => m switch
    {
        "ThisServer" => server,
        "LicenseCache" => Fake<ILicenseCache>.Of((n, b) => n == "HasLicense" ? true : Fake<ILicense>.Of((o, c) => o == "HasAccessToFeatures" ? true : null)),
        "TsysAsServersCache" => Fake<ITsysASServersCache>.Of((n, b) => n == "ThisServer" ? Fake<ITsysASServersCachedRow>.Of((o, c) => null) : null),
        "MacAddressBlackListFilter" => Fake<IMacAddressBlackListFilter>.Of((n, b) => null),
        _ => null
    });

    private static SccmScanningManager SccmManager(IScanConfig config, PrineMex.ISA.ISccmServiceAgent agent = null)
    {
        var factory = new DbContextFactory();
        var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);
        return new SccmScanningManager(agent ?? Fake<PrineMex.ISA.ISccmServiceAgent>.Of((m, a) => null), new AssetRepository(factory), new SccmServerRepository(factory),
            new SccmSiteRepository(factory), new SccmAssetRepository(factory), new OperatingSystemRepository(factory), new AssetCustomRepository(factory),
            Fake<PrineMex.IBL.Softwares.ISoftwareManager>.Of((m, a) => m == "GetCurrentSoftware" ? new System.Collections.Generic.List<int>() : null), config, factory,
            DB.Instance, clock, Fake<PrineMex.IBL.Recognition.IRecognitionManager>.Of((m, a) => null), new IndirectScanRepository(factory, clock),
            Fake<PrineMex.IBL.Softwares.ISoftwareUniManager>.Of((m, a) => null), new AssetMacAddressRepository(factory),
            Fake<PrineMex.IBL.Echo.IEchoGroupManager>.Of((m, a) => null));
    }

    /// <summary>
    /// An SCCM server's scan saved as JSON and dropped as a .sccm file in the Import folder is taken in by the JSON
    /// import job through the SCCM manager's save: the server, its site, its device and the device's adapter are
    /// stored, and the file is gone.
    /// </summary>
    [Fact]
    public void JsonImportJob_ImportsADroppedSccmFile_IntoTheSccmTablesAndAnAsset()
    {
        var server = "SCCM" + Guid.NewGuid().ToString("N")[..8];
        var device = "PC" + Guid.NewGuid().ToString("N")[..8];
        var folder = Path.Combine(AppContext.BaseDirectory, "Import");
        Directory.CreateDirectory(folder);
        var file = Path.Combine(folder, server + ".sccm");
        File.WriteAllText(file, "{\"ServerName\":\"" + server + "\",\"Domain\":\"CORP\",\"SccmSites\":[{\"Code\":\"P01\",\"Name\":\"Primary\",\"Status\":\"Active\",\"SccmAssets\":[" +
            "{\"ResourceId\":16777220,\"Name\":\"" + device + "\",\"ResourceDomainORWorkgroup\":\"CORP\",\"FullDomainName\":\"" + device + ".corp.local\",\"AssetType\":-1," +
            "\"OsCaption\":\"Microsoft Windows 10 Enterprise\",\"OsVersion\":\"10.0.19045\",\"PcManufacturer\":\"Acme\",\"IpAddress\":\"10.1.2.3\"," +
            "\"SccmNetworkAdapters\":[{\"MacAddress\":\"00:11:22:33:44:55\",\"IpAddress\":\"10.1.2.3\",\"Index\":1}]}]}]}");
        try
        {
            var config = Config();
            var factory = new DbContextFactory();
            var manager = new JsonImportManager(factory, Fake<IDateTimeService>.Of((m, a) => DateTime.Now), new AssetRepository(factory), SccmManager(config),
                Fake<PrineMex.IBL.IExchangeManager>.Of((m, a) => null), Fake<PrineMex.IBL.IChromeOsManager>.Of((m, a) => null),
                Fake<PrineMex.IBL.AirWatch.IAirWatchManager>.Of((m, a) => null));
            var job = new JsonImportJob(config, Fake<IFirstRunHelper>.Of((m, a) => Task.CompletedTask), manager);

            job.Execute(new JobExecutionResultEventArgs());

            Assert.False(File.Exists(file));
            Assert.Equal("P01", Scalar("SELECT s.Code FROM dbo.Sccm_Sites s JOIN dbo.Sccm_Servers v ON v.Sccm_ServerID = s.Sccm_ServerID WHERE v.ServerName = @s", ("@s", server)));
            Assert.Equal("P01", Scalar("SELECT s.Code FROM Inv.SccmAsset x JOIN dbo.Sccm_Sites s ON s.Sccm_SiteID = x.SccmSiteId WHERE x.Name = @d", ("@d", device)));
            Assert.Equal("00:11:22:33:44:55", Scalar("SELECT n.MacAddress FROM DataAccess.SccmNetworkAdapters n JOIN Inv.SccmAsset x ON x.SccmAssetId = n.SccmAssetId WHERE x.Name = @d", ("@d", device)));
        }
        finally
        {
            File.Delete(file);
            Execute("DELETE FROM dbo.Sccm_Servers WHERE ServerName = @s", ("@s", server));
        }
    }

    /// <summary>
    /// An AirWatch scan saved as JSON and dropped as an .airwatch file is taken in by the JSON import job through the
    /// AirWatch manager: the organization group and its user are stored (tblAirWatchOrganizationGroup, tblAirWatchUser,
    /// the user under its group) and the file is gone.
    /// </summary>
    [Fact]
    public void JsonImportJob_ImportsADroppedAirWatchFile_IntoTheAirWatchTables()
    {
        var uuid = Guid.NewGuid().ToString();
        var folder = Path.Combine(AppContext.BaseDirectory, "Import");
        Directory.CreateDirectory(folder);
        var file = Path.Combine(folder, uuid + ".airwatch");
        File.WriteAllText(file, "[{\"OrganizationGroupId\":570,\"Uuid\":\"" + uuid + "\",\"Name\":\"Sales\",\"AirWatchUsers\":[" +
            "{\"AirWatchId\":31,\"Uuid\":\"" + uuid + "-u\",\"UserName\":\"jdoe\",\"Email\":\"jdoe@example.invalid\",\"OrganizationGroupUuid\":\"" + uuid + "\"}]}]");
        try
        {
            var config = Config();
            var factory = new DbContextFactory();
            var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);
            var airWatch = new AirWatchManager(Fake<PrineMex.ISA.IAirWatchServiceAgent>.Of((m, a) => null),
                new PrineMex.DL.Repositories.AirWatch.AirWatchOrganizationGroupRepository(factory), new PrineMex.DL.Repositories.AirWatch.AirWatchDeviceRepository(factory),
                new PrineMex.DL.Repositories.AirWatch.AirWatchUserRepository(factory), new AssetRepository(factory), new AssetGroupRepository(factory), config,
                new AssetMacAddressRepository(factory), factory, clock, new IndirectScanRepository(factory, clock));
            var manager = new JsonImportManager(factory, clock, new AssetRepository(factory), SccmManager(config),
                Fake<PrineMex.IBL.IExchangeManager>.Of((m, a) => null), Fake<PrineMex.IBL.IChromeOsManager>.Of((m, a) => null), airWatch);
            var job = new JsonImportJob(config, Fake<IFirstRunHelper>.Of((m, a) => Task.CompletedTask), manager);

            job.Execute(new JobExecutionResultEventArgs());

            Assert.False(File.Exists(file));
            Assert.Equal("Sales", Scalar("SELECT Name FROM dbo.tblAirWatchOrganizationGroup WHERE Uuid = @u", ("@u", uuid)));
            Assert.Equal("jdoe", Scalar("SELECT u.UserName FROM dbo.tblAirWatchUser u JOIN dbo.tblAirWatchOrganizationGroup g " +
                "ON g.AirWatchOrganizationGroupId = u.AirWatchOrganizationGroupId WHERE g.Uuid = @u", ("@u", uuid)));
        }
        finally
        {
            File.Delete(file);
            Execute("DELETE FROM dbo.tblAirWatchUser WHERE OrganizationGroupUuid = @u", ("@u", uuid));
            Execute("DELETE FROM dbo.tblAirWatchOrganizationGroup WHERE Uuid = @u", ("@u", uuid));
        }
    }

    /// <summary>
    /// A Chrome OS scan dropped as a .chromeos file is taken in by the JSON import job through the Chrome OS manager's
    /// save: the device is matched to the asset of its MAC address, stored under it (TablePrefix_ChromeOses) and the
    /// asset takes the device's name.
    /// </summary>
    [Fact]
    public void JsonImportJob_ImportsADroppedChromeOsFile_UnderTheAssetOfItsMac()
    {
        var mac = "02:00:" + string.Join(":", Guid.NewGuid().ToByteArray()[..4].Select(b => b.ToString("x2")));
        var name = "CB-" + Guid.NewGuid().ToString("N")[..8];
        var asset = Convert.ToInt32(Scalar("INSERT INTO ASSETS (AssetUnique, AssetName, Assettype, LocationID, ManualMAC, CreatedBy, ScannedBy, Mac) " +
            "VALUES (@m, N'old name', 0, -1, 0, N'', 0, @m); SELECT CAST(SCOPE_IDENTITY() AS int)", ("@m", mac)));
        var folder = Path.Combine(AppContext.BaseDirectory, "Import");
        Directory.CreateDirectory(folder);
        var file = Path.Combine(folder, name + ".chromeos");
        File.WriteAllText(file, "[{\"DeviceId\":\"" + name + "\",\"MacAddress\":\"" + mac + "\",\"SerialNumber\":\"SN1\",\"Model\":\"Chromebook 14\",\"AnnotatedAssetId\":\"" + name + "\"}]");
        try
        {
            var config = Config();
            var factory = new DbContextFactory();
            var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);
            var chromeOs = new PrineMex.BL.ChromeOs.ChromeOsManager(Fake<PrineMex.ISA.IChromeOsServiceAgent>.Of((m, a) => null),
                new PrineMex.DL.Repositories.ChromeOs.ChromeOsRepository(factory), new AssetRepository(factory), new AssetGroupRepository(factory), config, factory,
                DB.Instance, clock, new IndirectScanRepository(factory, clock), new AssetMacAddressRepository(factory), Fake<PrineMex.IBL.Echo.IEchoGroupManager>.Of((m, a) => null));
            var manager = new JsonImportManager(factory, clock, new AssetRepository(factory), SccmManager(config),
                Fake<PrineMex.IBL.IExchangeManager>.Of((m, a) => null), chromeOs, Fake<PrineMex.IBL.AirWatch.IAirWatchManager>.Of((m, a) => null));
            var job = new JsonImportJob(config, Fake<IFirstRunHelper>.Of((m, a) => Task.CompletedTask), manager);

            job.Execute(new JobExecutionResultEventArgs());

            Assert.False(File.Exists(file));
            Assert.Equal("Chromebook 14", Scalar("SELECT Model FROM TablePrefix_ChromeOses WHERE AssetID = @a", ("@a", asset)));
            Assert.Equal(name, Scalar("SELECT AssetName FROM ASSETS WHERE AssetID = @a", ("@a", asset)));
        }
        finally
        {
            File.Delete(file);
            Execute("DELETE FROM TablePrefix_ChromeOses WHERE AssetID = @a", ("@a", asset));
            Execute("DELETE FROM ASSETS WHERE AssetID = @a", ("@a", asset));
        }
    }

    /// <summary>
    /// An SCCM target flagged to scan now, with its SCCM credential, is scanned by the job through the SCCM manager and
    /// agent: the SMS provider's WMI can't be reached here, so the credential's pre-flight check fails; the target gets
    /// "credential: failure" as its error, its last scan time and its scan-now flag cleared, and the scan is listed in
    /// the scan progress while it runs.
    /// </summary>
    [Fact]
    public void SccmScanningJob_ScansATargetFlaggedNow_AndRecordsTheOfflineWmiFailure()
    {
        var server = "srv-" + Guid.NewGuid().ToString("N");
        var schedule = Convert.ToInt32(Scalar("INSERT INTO lsweservice.ScanSchedules (Day1, Day1Time, Day2, Day2Time, Day3, Day3Time, Day4, Day4Time, Day5, Day5Time, " +
            "Day6, Day6Time, Day7, Day7Time, Recurring, Waittime, Minutes) VALUES (0, @t, 0, @t, 0, @t, 0, @t, 0, @t, 0, @t, 0, @t, 0, 0, 0); SELECT CAST(SCOPE_IDENTITY() AS int)",
            ("@t", new DateTime(2026, 1, 1))));
        var target = Convert.ToInt32(Scalar("INSERT INTO DataAccess.ScanningTargets (Name, ScheduleId, ScanNow, Enabled, ServerName) " +
            "VALUES (N'sms-provider.invalid', @schedule, 1, 1, @server); SELECT CAST(SCOPE_IDENTITY() AS int)", ("@schedule", schedule), ("@server", server)));
        try
        {
            var factory = new DbContextFactory();
            var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);
            var credential = new PrineMex.BL.Credentials.Credential(1, CredentialType.SCCM, "CORP\\sccm", "secret".StringToSecureString(), null, "SCCM reader", null, false, true);
            var credentials = Fake<ICredentialManager>.Of((m, a) => m == "GetCredentialsForSccmTarget" && (int)a[0] == target ? new ICredential[] { credential } : Array.Empty<ICredential>());
            var repository = new PrineMex.DL.Repositories.ScanningTargets.SccmScanningTargetRepository(factory);
            var baseConfig = Config(server);
            PrineMex.BL.DatabaseCache.SccmScanningTargetCache targets = null;
            IScanConfig config = Fake<IScanConfig>.Of((m, a) => m switch
            {
                "CredentialManager" => credentials, "SccmScanningTargetCache" => targets, _ => typeof(IScanConfig).GetProperty(m)?.GetValue(baseConfig)
            });
            targets = new PrineMex.BL.DatabaseCache.SccmScanningTargetCache(factory, repository, config);
            targets.ForceUpdate();
            var manager = SccmManager(config, new PrineMex.SA.SccmServiceAgent());
            var progress = Fake<PrineMex.IBL.IScanProgress>.Of((m, a) => null);
            var job = new SccmScanningJob(config, manager, repository, factory, clock, Fake<IFirstRunHelper>.Of((m, a) => Task.CompletedTask), progress);

            job.Execute(new JobExecutionResultEventArgs());

            Assert.Equal(false, Scalar("SELECT ScanNow FROM DataAccess.ScanningTargets WHERE Id = @id", ("@id", target)));
            Assert.NotNull(Scalar("SELECT LastScanned FROM DataAccess.ScanningTargets WHERE Id = @id", ("@id", target)));
            Assert.StartsWith("SCCM reader: ", (string)Scalar("SELECT ErrorText FROM DataAccess.ScanningTargets WHERE Id = @id", ("@id", target)));
            Assert.Equal(new[] { "ProcessScanQueueDbOnly", "ProcessScanQueueDbOnly" }, Fake<PrineMex.IBL.IScanProgress>.CallsOf(progress).ConvertAll(call => call.Member));
        }
        finally
        {
            Execute("DELETE FROM DataAccess.ScanningTargets WHERE Id = @id", ("@id", target));
            Execute("DELETE FROM lsweservice.ScanSchedules WHERE ScanScheduleID = @id", ("@id", schedule));
        }
    }

    /// <summary>
    /// An AirWatch target flagged to scan now, with its API credential, is scanned by the AirWatch job through the
    /// AirWatch manager and agent: the API (a closed local port here) can't be reached, so no credential works; the
    /// target gets "No valid credentials found", its last scan time and its scan-now flag cleared.
    /// </summary>
    [Fact]
    public void AirWatchScanningJob_ScansATargetFlaggedNow_AndRecordsThatNoCredentialWorked()
    {
        var server = "srv-" + Guid.NewGuid().ToString("N");
        var schedule = Convert.ToInt32(Scalar("INSERT INTO lsweservice.ScanSchedules (Day1, Day1Time, Day2, Day2Time, Day3, Day3Time, Day4, Day4Time, Day5, Day5Time, " +
            "Day6, Day6Time, Day7, Day7Time, Recurring, Waittime, Minutes) VALUES (0, @t, 0, @t, 0, @t, 0, @t, 0, @t, 0, @t, 0, @t, 0, 0, 0); SELECT CAST(SCOPE_IDENTITY() AS int)",
            ("@t", new DateTime(2026, 1, 1))));
        var target = Convert.ToInt32(Scalar("INSERT INTO dbo.tsysAirWatchScanningTarget (Servername, ScheduleId, ScanNow, Enabled) " +
            "VALUES (@server, @schedule, 1, 1); SELECT CAST(SCOPE_IDENTITY() AS int)", ("@schedule", schedule), ("@server", server)));
        try
        {
            var factory = new DbContextFactory();
            var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);
            var credential = new PrineMex.BL.Credentials.Credential(1, CredentialType.AirWatch, "api-user", "secret".StringToSecureString(), null, "AirWatch API", null, false, true,
                apiUrl: "http://127.0.0.1:1/API/", apiKey: "tenant-code".StringToSecureString());
            var credentials = Fake<ICredentialManager>.Of((m, a) => m == "GetCredentialsForAirWatchTarget" && (int)a[0] == target ? new ICredential[] { credential } : Array.Empty<ICredential>());
            var repository = new PrineMex.DL.Repositories.ScanningTargets.AirWatchScanningTargetRepository(factory);
            var baseConfig = Config(server);
            PrineMex.BL.DatabaseCache.AirWatchScanningTargetCache targets = null;
            IScanConfig config = Fake<IScanConfig>.Of((m, a) => m switch
            {
                "CredentialManager" => credentials, "AirWatchScanningTargetCache" => targets, _ => typeof(IScanConfig).GetProperty(m)?.GetValue(baseConfig)
            });
            targets = new PrineMex.BL.DatabaseCache.AirWatchScanningTargetCache(factory, repository, config);
            targets.ForceUpdate();
            var agent = new PrineMex.SA.AirWatch.AirWatchServiceAgent(new PrineMex.Utilities.HttpClient.HttpClientFactory(new PrineMex.BL.HTTP.ClientProxySettingsProvider()));
            var airWatch = new AirWatchManager(agent, new PrineMex.DL.Repositories.AirWatch.AirWatchOrganizationGroupRepository(factory),
                new PrineMex.DL.Repositories.AirWatch.AirWatchDeviceRepository(factory), new PrineMex.DL.Repositories.AirWatch.AirWatchUserRepository(factory),
                new AssetRepository(factory), new AssetGroupRepository(factory), config, new AssetMacAddressRepository(factory), factory, clock, new IndirectScanRepository(factory, clock));
            var job = new PrineMex.Jobs.AirWatchScanningJob(config, factory, airWatch, repository, new ScanHistory(DB.Instance, config, clock), clock,
                new PrineMex.Domain.Scanning.AssetFactory(), Fake<IFirstRunHelper>.Of((m, a) => Task.CompletedTask));

            job.Execute(new JobExecutionResultEventArgs());

            Assert.Equal(false, Scalar("SELECT ScanNow FROM dbo.tsysAirWatchScanningTarget WHERE ScanningTargetId = @id", ("@id", target)));
            Assert.NotNull(Scalar("SELECT Lastscanned FROM dbo.tsysAirWatchScanningTarget WHERE ScanningTargetId = @id", ("@id", target)));
            Assert.Equal("No valid credentials found", Scalar("SELECT ErrorText FROM dbo.tsysAirWatchScanningTarget WHERE ScanningTargetId = @id", ("@id", target)));
        }
        finally
        {
            Execute("DELETE FROM dbo.tsysAirWatchScanningTarget WHERE ScanningTargetId = @id", ("@id", target));
            Execute("DELETE FROM lsweservice.ScanSchedules WHERE ScanScheduleID = @id", ("@id", schedule));
        }
    }
}
