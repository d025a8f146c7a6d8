using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The console's pages against the SQL Server stand-in (tests/run.sh starts it and sets ENTERPRISE_SQLSERVER_CONNECTION):
    /// the site is started as the README does, signs its user in from the database, and the tests write the rows the
    /// pages read.
    /// </summary>
    public class ConsolePageTests : IClassFixture<ConsolePageTests.Site>
    {
        private readonly Site _site;

        public ConsolePageTests(Site site)
        {
            _site = site;
        }

        public sealed class Site : IDisposable
        {
            public const int Port = 18195;
            public readonly string Connection = Environment.GetEnvironmentVariable("ENTERPRISE_SQLSERVER_CONNECTION");
            private readonly string _dir = Path.Combine(Path.GetTempPath(), "site-console-test-" + Guid.NewGuid().ToString("N"));

            public Site()
            {
                Assert.False(string.IsNullOrEmpty(Connection), "ENTERPRISE_SQLSERVER_CONNECTION: start stubs/SqlServer/start.sh first");
                Run("");
            }

            private static string Script([CallerFilePath] string testFile = "") =>
                Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(testFile))), "104_ASP", "start-site.sh");

            private void Run(string argument)
            {
                var start = new ProcessStartInfo("bash", "\"" + Script() + "\" " + argument)
                {
                    UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
                };
                start.EnvironmentVariables["SITE_PORT"] = Port.ToString();
                start.EnvironmentVariables["SITE_DIR"] = _dir;
                start.EnvironmentVariables["SITE_CONNECTION"] = Connection;
                foreach (var name in new[] { "MSBuildExtensionsPath", "MSBuildSDKsPath", "MSBUILD_EXE_PATH", "MSBuildLoadMicrosoftTargetsReadOnly" })
                    start.EnvironmentVariables.Remove(name);
                using (var process = Process.Start(start))
                {
                    var error = process.StandardError.ReadToEndAsync();
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    Assert.True(process.ExitCode == 0, output + error.Result);
                }
            }

            /// <summary>The page's body; a page that fails shows the console's error page, so its logged error is the message.</summary>
            public string Get(string path)
            {
                var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + Port + path);
                request.Timeout = 120000;
                request.AllowAutoRedirect = false;
                HttpWebResponse response;
                try { response = (HttpWebResponse)request.GetResponse(); }
                catch (WebException ex) when (ex.Response != null) { response = (HttpWebResponse)ex.Response; }
                using (response)
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    string body = reader.ReadToEnd();
                    string log = Path.Combine(_dir, "App_Data", "web_errorlog.txt");
                    Assert.True(response.StatusCode == HttpStatusCode.OK, path + ": " + response.StatusCode + " " + (File.Exists(log) ? File.ReadAllText(log) : body));
                    return body;
                }
            }

            public object Sql(string sql, params object[] values)
            {
                using (var connection = new SqlConnection(Connection))
                using (var command = new SqlCommand(sql, connection))
                {
                    for (int i = 0; i < values.Length; i++)
                        command.Parameters.AddWithValue("@p" + i, values[i]);
                    connection.Open();
                    return command.ExecuteScalar();
                }
            }

            public void Dispose()
            {
                Run("stop");
                if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
            }
        }

        [Fact]
        public void TheDashboardAtTheRootShowsTheWidgetsOfTheUsersTab()
        {
            // The first request signs the user in, which gives a new user the default tabs; the nav bar links them.
            string first = _site.Get("/");
            var link = System.Text.RegularExpressions.Regex.Match(first, @"Default\.aspx\?tabid=(\d+)");
            Assert.True(link.Success, first);
            int tabId = int.Parse(link.Groups[1].Value);
            string name = "Console test widget " + Guid.NewGuid().ToString("N").Substring(0, 8);
            int controlId = new Random().Next(100000, 1000000);
            _site.Sql("INSERT INTO tsysWebControls (ControlID, ControlName, Path, Icon, CanEdit, Preload, IsDefault) VALUES (@p0, @p1, '', 'images/widget.png', 0, 0, 0)", controlId, name);
            _site.Sql("INSERT INTO tsysWebTabControls (TabID, ControlID, RowID, ColumnID, State) VALUES (@p0, @p1, 1, 1, '')", tabId, controlId);

            string page = _site.Get("/?tabid=" + tabId);
            Assert.Contains(name, page);
            Assert.Contains("_column1\"", page);
        }

        [Fact]
        public void TheWarningsMenuListsTheGatedFeaturesTheMissingLicenceDisables()
        {
            string name = "Console test feature " + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Sql("INSERT INTO dbo.NewFeature (Name, Icon, Link, Version, IsGated) VALUES (@p0, 'feature.png', 'https://vendor.example/feature', '1.0', 1)", name);

            // The menu the main master runs on every page.
            string menu = _site.Get("/MainMaster/WarningsFeaturesInfo.aspx");
            Assert.Contains("Features disabled", menu);
            Assert.Contains(name, menu);
        }

        [Fact]
        public void TheAssetPageSummarisesTheAssetAndOffersTheTabsOfItsKind()
        {
            int assetId = new Random().Next(100000, 1000000);
            string model = "Model " + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Sql("INSERT INTO tblAssets (AssetID, AssetName, Assettype, Domain, IPAddress, Firstseen, Lastseen) VALUES (@p0, 'PC-CONSOLE', -1, 'RALVORIX', '10.0.0.9', GETDATE(), GETDATE())", assetId);
            _site.Sql("INSERT INTO tblAssetCustom (AssetID, State, Lastchanged, DmiDecodeError, Manufacturer, Model) VALUES (@p0, 1, GETDATE(), 0, 'Dell Inc.', @p1)", assetId, model);

            string page = _site.Get("/asset.aspx?AssetID=" + assetId);
            string summary = page.Substring(page.IndexOf("id=\"assetsummary\"", StringComparison.Ordinal));
            Assert.Contains(model, summary);
            // A Windows asset's tabs: its software and performance pages.
            Assert.Contains("softcomp.aspx?AssetID=" + assetId, page);
            Assert.Contains("Asset/Performance/cpu.aspx?AssetID=" + assetId, page);
        }

        [Fact]
        public void TheLdapListShowsTheStatusTheChosenScanServerFound()
        {
            string description = "Console test domain " + Guid.NewGuid().ToString("N").Substring(0, 8);
            int ldapId = Convert.ToInt32(_site.Sql("INSERT INTO tblADLDAPConfiguration (Description, Dns, Netbios, LdapPort, LdapsPort, LastChanged) VALUES (@p0, 'test.example', 'TEST', 389, NULL, GETDATE()); SELECT SCOPE_IDENTITY()", description));
            _site.Sql("INSERT INTO tblADLDAPConfigurationServer (LdapId, ServerName, LdapStatus, LdapError, LdapsStatus) VALUES (@p0, 'SCANNER1', 2, 'connection refused', 0)", ldapId);

            string list = _site.Get("/Scanning/ScanningMethods/LdapConfigurations.aspx?Server=SCANNER1");
            string row = list.Substring(list.IndexOf("data-ldapid=\"" + ldapId + "\"", StringComparison.Ordinal));
            row = row.Substring(0, row.IndexOf("</tr>", StringComparison.Ordinal));
            Assert.Contains(description, row);
            Assert.Contains("images/nok.png", row);
            Assert.Contains("connection refused", row);
            Assert.Contains("LDAPS disabled", row);

            // Another scan server has not tested it.
            string other = _site.Get("/Scanning/ScanningMethods/LdapConfigurations.aspx?Server=SCANNER2");
            Assert.DoesNotContain("connection refused", other);
        }
    }
}
