using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The cloud link's pages (configuration/LinkWithCloudSite: the actions page on LS.CF.CloudOptions.LoadActions, the
    /// sync status and the scan servers) and the location map (Map.aspx) on the console site against the SQL Server stand-in.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class CloudLinkActionsTests
    {
        private const string Actions = "/configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx";
        private readonly ConsoleSite _site;

        public CloudLinkActionsTests(ConsoleSite site)
        {
            _site = site;
        }

        private string NewServer(int minutesSincePoll, string version, string prefix = "CLOUD")
        {
            string server = prefix + new Random().Next(100000, 1000000);
            _site.Sql("INSERT INTO tsysASServers (Servername, ServiceLastPolled, Version) VALUES (@p0, DATEADD(minute, -@p1, GETDATE()), @p2)", server, minutesSincePoll, version);
            return server;
        }

        private int NewLink(string server, string installation, int status)
        {
            return Convert.ToInt32(_site.Sql(@"INSERT INTO CloudConfiguration (ClientName, InstallationName, ScanningServerName, Status, IsDeleted, LastSyncedDateTime,
                NumberOfLastSyncedRecords, NumberOfChangesForNextSync) VALUES ('Console site', @p0, @p1, @p2, 0, GETDATE(), 120, 7); SELECT SCOPE_IDENTITY()", installation, server, status.ToString()));
        }

        [Fact]
        public void ThePrerequisiteChecksOfASyncServerAreStartedAndAnswered()
        {
            string server = NewServer(0, "10.5.2.1");
            try
            {
                string dialog = _site.Fetch(Actions + "?action=checkprerequisites");
                Assert.Contains("<option value=\"" + server + "\"", dialog);
                Assert.Contains("id=\"prerequisite11\"", dialog);

                Assert.Contains("\"Error\":false", _site.Fetch(Actions + "?action=retryprerequisitechecks", "servername=" + server + "&switchingsyncer="));
                Assert.Equal(1, Convert.ToInt32(_site.Sql("SELECT COUNT(*) FROM LsData.CloudPrerequisitesCheck WHERE ServerName = @p0 AND HasServiceInternetAccess = 0", server)));

                string results = _site.Fetch(Actions + "?action=checkprerequisiteresults", "servername=" + server);
                // The sync server's own checks wait for the service; the server polled just now; no licence key is entered.
                Assert.Contains("[\"2\",\"-1\"],[\"3\",\"-1\"],[\"4\",\"-1\"]", results);
                Assert.Contains("[\"1\",\"0\"]", results);
                Assert.Contains("[\"7\",\"1\"]", results);
                Assert.Contains("\"ServerVersion\":\"10.5.2.1\"", results);

                // The service's results: internet access failed, so the version check was skipped (a dependency failure).
                _site.Sql("UPDATE LsData.CloudPrerequisitesCheck SET HasServiceTls1Dot2 = 1, HasServiceInternetAccess = 2, HasMinimumRalvorixVersion = 6 WHERE ServerName = @p0", server);
                Assert.Contains("[\"2\",\"0\"],[\"3\",\"1\"],[\"4\",\"2\"]", _site.Fetch(Actions + "?action=checkprerequisiteresults", "servername=" + server));
            }
            finally
            {
                _site.Sql("DELETE FROM LsData.CloudPrerequisitesCheck WHERE ServerName = @p0", server);
                _site.Sql("DELETE FROM tsysASServers WHERE Servername = @p0", server);
            }
        }

        [Fact]
        public void TheSyncStatusShowsTheLinkAndUnlinkingKeepsTheCloudData()
        {
            string server = NewServer(0, "10.5.2.1");
            string installation = "Office " + Guid.NewGuid().ToString("N").Substring(0, 8);
            int id = NewLink(server, installation, 6);
            try
            {
                string sync = _site.Fetch("/configuration/LinkWithCloudSite/Sync.aspx");
                Assert.Contains(installation, sync);
                Assert.Matches("id=\"syncdivStatus\">Setting up relation<", sync);

                Assert.Contains("\"Error\":false", _site.Fetch(Actions + "?action=confirmunlinkinstallation", "keepdata=1"));
                Assert.Equal(3, Convert.ToInt32(_site.Sql("SELECT CloudConfigurationDeleteAction FROM CloudConfiguration WHERE CloudConfigurationID = @p0", id)));
                Assert.Matches("id=\"syncdivStatus\">Unlinking...<", _site.Fetch("/configuration/LinkWithCloudSite/Sync.aspx"));
            }
            finally
            {
                _site.Sql("DELETE FROM CloudConfiguration WHERE CloudConfigurationID = @p0", id);
                _site.Sql("DELETE FROM tsysASServers WHERE Servername = @p0", server);
            }
        }

        [Fact]
        public void TheScanServersListTheSyncServerFirstWithItsBatches()
        {
            string sync = NewServer(0, "10.5.2.1");
            // Named to come first of the other servers (by name), so that it stands on the first page.
            string down = NewServer(120, "9.1.0.0", "AAACLOUD");
            int id = NewLink(sync, "Scan servers", 4);
            try
            {
                string page = _site.Fetch("/configuration/LinkWithCloudSite/Scanservers.aspx");
                var first = System.Text.RegularExpressions.Regex.Match(page.Substring(page.IndexOf("<tbody>", StringComparison.Ordinal)), "images/server(_sync)?.png\"[^>]*/></td>\\s*<td>([^<]*)</td>");
                Assert.Equal(sync, first.Groups[2].Value);
                Assert.Equal("_sync", first.Groups[1].Value);
                Assert.Matches("<td>" + sync + "</td>\\s*<td>\\s*<center>\\s*<img [^>]*images/ok.png", page);
                Assert.Matches("<td>" + down + "</td>\\s*<td>\\s*<center>\\s*<img [^>]*images/nok.png", page);
                Assert.Matches("<td>120</td>\\s*<td>7</td>", page);
            }
            finally
            {
                _site.Sql("DELETE FROM CloudConfiguration WHERE CloudConfigurationID = @p0", id);
                _site.Sql("DELETE FROM tsysASServers WHERE Servername IN (@p0, @p1)", sync, down);
            }
        }

        [Fact]
        public void TheLocationMapOpensALocationAndANewOne()
        {
            int location = new Random().Next(100000, 1000000);
            string name = "Floor " + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Sql("INSERT INTO tblAssets (AssetID, AssetName, Assettype, Domain, Firstseen, Lastseen) VALUES (@p0, @p1, 66, 'RALVORIX', GETDATE(), GETDATE())", location, name);
            try
            {
                Assert.Matches("<title>" + name + "</title>", _site.Fetch("/Map.aspx?AssetID=" + location));
                Assert.Contains("<title>Ralvorix | New location</title>", _site.Fetch("/Map.aspx?new=1"));
            }
            finally
            {
                _site.Sql("DELETE FROM tblAssets WHERE AssetID = @p0", location);
            }
        }

        /// <summary>stubs/Cloud (built with the solution) with its plain HTTP port 5480, the site's cloud settings.</summary>
        private static Process StartCloud([CallerFilePath] string testFile = "")
        {
            string root = Environment.GetEnvironmentVariable("EnterpriseBuildRoot");
            string dll = string.IsNullOrEmpty(root)
                ? Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(testFile))), "stubs", "Cloud", "bin", "Debug", "net10.0", "Cloud.dll")
                : Path.Combine(root, "bin", "Cloud", "Debug", "net10.0", "Cloud.dll");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int httpsPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var cloud = new Process { StartInfo = new ProcessStartInfo("dotnet", "\"" + dll + "\" --Port " + httpsPort + " --HttpPort 5480") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true } };
            var output = new System.Text.StringBuilder();
            cloud.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            cloud.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            cloud.Start();
            cloud.BeginOutputReadLine();
            cloud.BeginErrorReadLine();
            for (DateTime until = DateTime.UtcNow.AddSeconds(60); ; Thread.Sleep(250))
            {
                try
                {
                    using (var client = new WebClient()) client.DownloadString("http://127.0.0.1:5480/graphql");
                    return cloud;
                }
                catch (WebException) when (DateTime.UtcNow < until && !cloud.HasExited) { }
                catch (WebException e) when (cloud.HasExited)
                {
                    cloud.WaitForExit();
                    lock (output) throw new InvalidOperationException("the cloud stand-in exited (" + cloud.ExitCode + "): " + output, e);
                }
            }
        }

        [Fact]
        public void ASignInAtTheCloudLinksTheInstallationToAChosenSite()
        {
            string server = NewServer(0, "10.5.2.1");
            var session = new CookieContainer();
            Process cloud = StartCloud();
            try
            {
                string dialog = _site.Fetch(Actions + "?action=addcloudconfiguration&servername=" + server, null, session);
                string userCode = Regex.Match(dialog, "id=\"cloudUserCode\">([^<]+)<").Groups[1].Value;
                Assert.NotEqual("", userCode);
                // Until the user confirms the code at the cloud, the dialog's poll waits (an error without a message).
                Assert.Contains("\"Error\":true,\"Emsg\":\"\"", _site.Fetch(Actions + "?action=getloginverification", "", session));

                using (var client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    client.UploadString("http://127.0.0.1:5480/activate", "user_code=" + userCode);
                }
                string signedIn = _site.Fetch(Actions + "?action=getloginverification", "", session);
                Match site = Regex.Match(signedIn, "\"Sites\":\\[\\{\"Id\":\"([^\"]+)\",\"Name\":\"([^\"]+)\"");
                Assert.True(site.Success, signedIn);

                string added = _site.Fetch(Actions + "?action=addcloudconfiguration&servername=" + server,
                    "displayName=Head+office&description=Main&sites=" + site.Groups[1].Value, session);
                Assert.Contains("\"Error\":false", added);
                Assert.Equal(site.Groups[2].Value, _site.Sql("SELECT ClientName FROM CloudConfiguration WHERE ScanningServerName = @p0 AND InstallationName = 'Head office'", server));
                Assert.Equal("6", _site.Sql("SELECT Status FROM CloudConfiguration WHERE ScanningServerName = @p0", server)); // SettingUpRelation
            }
            finally
            {
                cloud.Kill();
                _site.Sql("DELETE FROM CloudConfiguration WHERE ScanningServerName = @p0", server);
                _site.Sql("DELETE FROM tsysASServers WHERE Servername = @p0", server);
            }
        }
    }
}
