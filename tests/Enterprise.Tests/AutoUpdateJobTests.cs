using System;
using System.Collections.Generic;
using PrineMex.BL;
using PrineMex.BL.AutoUpdater;
using PrineMex.BL.Helper;
using PrineMex.BL.Jobs;
using PrineMex.BL.Registry;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;
using PrineMex.DL.Repositories.AutoUpdater;
using PrineMex.DL.Toolkit;
using PrineMex.IBL.AutoUpdater;
using PrineMex.IBL.Configuration;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.Utilities;
using PrineMex.Utilities.HttpClient;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The scanning service's auto-update jobs on the database that stubs/SqlServer/start.sh starts.
/// </summary>
public class AutoUpdateJobTests
{
    public AutoUpdateJobTests() => DB.Instance.ConnectionString = Connection;

    /// <summary>
    /// The prerequisites job finds the organisation's fetcher server and checks that the update service can be
    /// reached: here it can't (no update service address is set), so the fetcher's feedback message names the
    /// addresses it could not reach, as the server options page shows it.
    /// </summary>
    [Fact]
    public void CheckAutoUpdateRequisites_WritesTheUnreachableUpdateServiceToTheFetchersFeedback()
    {
        var server = "srv-" + Guid.NewGuid().ToString("N").Substring(0, 20);
        InsertServerConfig(server);
        try
        {
            var fetcher = Fake<ITsysASServersCachedRow>.Of((m, a) => m switch
            {
                "Id" => server,
                "ASServerType" => ASServerType.AutoUpdater,
                "ServerType" => ASServerDiscoveryType.Server,
                "AutoUpdateType" => AutoUpdateType.Normal,
                _ => null
            });
            var cache = Fake<ITsysASServersCache>.Of((m, a) => m switch
            {
                "AllScanServers" => new List<ITsysASServersCachedRow> { fetcher },
                "CreateAsServerFromCache" => new AsServer { Servername = (string)a[0], AutoUpdateType = AutoUpdateType.Normal },
                _ => null
            });
            var config = Fake<IScanConfig>.Of((m, a) => m switch { "ThisServer" => server, "TsysAsServersCache" => cache, _ => null });
            var factory = new DbContextFactory();
            var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.UtcNow);
            var http = new HttpClientFactory(Fake<IClientProxySettingsProvider>.Of((m, a) => null));
            var manager = new AutoUpdateJobManager(config, new AsServerRepository(factory), Fake<IDatabaseSqlRepository>.Of((m, a) => null),
                new AutoUpdateRepository(factory), factory, new AutoUpdateApiManager(config),
                new AsServerAutoUpdateManager(new AsServerAutoUpdateRepository(factory), factory, clock, config), clock,
                Fake<ILicenseTokenManager>.Of((m, a) => null), new RegistryManager(), Fake<ISystemUpdateRepository>.Of((m, a) => null),
                Fake<IAutoUpdateDownloadManager>.Of((m, a) => null), new InternetAccessHelper(new UrlChecker(http)));

            new CheckAutoUpdateRequisitesJob(clock, new AsServerRepository(factory), manager).Execute(null);

            var feedback = (string)Scalar("SELECT AutoUpdateFeedbackMessage FROM tblAssets_ServerConfig WHERE Servername = @server", ("@server", server));
            Assert.Contains(server, feedback);
            Assert.Contains("checkforupdate", feedback);
        }
        finally
        {
            Execute("DELETE FROM tblAssets_ServerConfig WHERE Servername = @server", ("@server", server));
        }
    }

    /// <summary>
    /// With automatic updates allowed, the pending-update job reads the pending version and this server's row and
    /// pins the update for the server (its glidr.ls_as_autoupdater state); with no installation window set it
    /// installs nothing yet.
    /// </summary>
    [Fact]
    public void CheckForPendingUpdate_PinsThePendingUpdateForThisServer()
    {
        var server = "srv-" + Guid.NewGuid().ToString("N").Substring(0, 20);
        var version = $"99.{new Random().Next(1, 60000)}.0.1";
        InsertServerConfig(server);
        Execute("INSERT INTO glidr.ls_as_autoupdate (autoupdate_version, severity, space_required_mb, manual_installation_required, is_valid, pending) VALUES (@version, 0, 1, 0, 1, 1)",
            ("@version", version));
        var updateId = Convert.ToInt32(Scalar("SELECT autoupdate_id FROM glidr.ls_as_autoupdate WHERE autoupdate_version = @version", ("@version", version)));
        Execute("INSERT INTO glidr.ls_as_autoupdater (autoupdater_status, date_installation, scanservername, autoupdate_id) VALUES (7, GETDATE(), @server, @id)",
            ("@server", server), ("@id", updateId));
        try
        {
            var factory = new DbContextFactory();
            var thisServer = Fake<ITsysASServersCachedRow>.Of((m, a) => m == "Id" ? server : null);
            var cache = Fake<ITsysASServersCache>.Of((m, a) => m switch
            {
                "ThisServer" => thisServer,
                "CreateAsServerFromCache" => new AsServer { Servername = (string)a[0] },
                _ => null
            });
            var config = Fake<IScanConfig>.Of((m, a) => m switch { "ThisServer" => server, "TsysAsServersCache" => cache, _ => null });
            var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);
            var jobManager = Fake<IAutoUpdateJobManager>.Of((m, a) => m == "AreAutomaticUpdatesAllowed" ? true : null);
            var job = new CheckForPendingUpdateJob(config, new AsServerRepository(factory), factory, clock,
                new AsServerAutoUpdateManager(new AsServerAutoUpdateRepository(factory), factory, clock, config), jobManager, new AutoUpdateRepository(factory));

            job.Execute(null);

            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT autoupdater_status FROM glidr.ls_as_autoupdater WHERE scanservername = @server", ("@server", server))));
            Assert.DoesNotContain(Fake<IAutoUpdateJobManager>.CallsOf(jobManager), call => call.Member == "ExtractPendingUpdateSuccessful");
        }
        finally
        {
            Execute("DELETE FROM glidr.ls_as_autoupdater WHERE autoupdate_id = @id", ("@id", updateId));
            Execute("DELETE FROM glidr.ls_as_autoupdate WHERE autoupdate_id = @id", ("@id", updateId));
            Execute("DELETE FROM tblAssets_ServerConfig WHERE Servername = @server", ("@server", server));
        }
    }

    /// <summary>A server's row of tblAssets_ServerConfig: every required column without a default gets its type's zero.</summary>
    private static void InsertServerConfig(string server) =>
        Execute(@"DECLARE @columns nvarchar(max), @values nvarchar(max);
            SELECT @columns = STRING_AGG(', [' + COLUMN_NAME + ']', ''),
                   @values = STRING_AGG(CASE WHEN DATA_TYPE LIKE '%char' THEN ', N''''' WHEN DATA_TYPE LIKE 'datetime%' THEN ', GETDATE()' ELSE ', 0' END, '')
            FROM INFORMATION_SCHEMA.COLUMNS
            WHERE TABLE_NAME = 'tblAssets_ServerConfig' AND IS_NULLABLE = 'NO' AND COLUMN_DEFAULT IS NULL AND COLUMN_NAME <> 'Servername';
            DECLARE @sql nvarchar(max) = 'INSERT INTO tblAssets_ServerConfig (Servername' + @columns + ') VALUES (@server' + @values + ')';
            EXEC sp_executesql @sql, N'@server nvarchar(60)', @server = @server", ("@server", server));
}
