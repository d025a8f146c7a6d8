using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The website settings (configuration/WebUsers: 100's page on its written code-behind, and the actions its scripts
    /// post) and the server options' auto-update tables against the SQL Server stand-in (tests/run.sh starts it and sets ENTERPRISE_SQLSERVER_CONNECTION), on a
    /// site started as the README does.
    /// </summary>
    public class ConsolePagesTests : IClassFixture<ConsolePagesTests.Site>
    {
        private readonly Site _site;

        public ConsolePagesTests(Site site)
        {
            _site = site;
        }

        public sealed class Site : IDisposable
        {
            private const int Port = 18197;
            private readonly string _connection = Environment.GetEnvironmentVariable("ENTERPRISE_SQLSERVER_CONNECTION");
            private readonly string _dir = Path.Combine(Path.GetTempPath(), "site-console2-test-" + Guid.NewGuid().ToString("N"));

            public Site()
            {
                Assert.False(string.IsNullOrEmpty(_connection), "ENTERPRISE_SQLSERVER_CONNECTION: start stubs/SqlServer/start.sh first");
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
                start.EnvironmentVariables["SITE_CONNECTION"] = _connection;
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

            /// <summary>The page's body (a form posts it); a failing page shows its logged error as the message.</summary>
            public string Fetch(string path, string form = null, CookieContainer session = null)
            {
                var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + Port + path);
                request.CookieContainer = session;
                request.Timeout = 120000;
                request.AllowAutoRedirect = false;
                if (form != null)
                {
                    byte[] body = Encoding.UTF8.GetBytes(form);
                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";
                    using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
                }
                HttpWebResponse response;
                try { response = (HttpWebResponse)request.GetResponse(); }
                catch (WebException ex) when (ex.Response != null) { response = (HttpWebResponse)ex.Response; }
                using (response)
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    string text = reader.ReadToEnd();
                    string log = Path.Combine(_dir, "App_Data", "web_errorlog.txt");
                    Assert.True(response.StatusCode == HttpStatusCode.OK, path + ": " + response.StatusCode + " " + (File.Exists(log) ? File.ReadAllText(log) : text));
                    return text;
                }
            }

            public object Sql(string sql, params object[] values)
            {
                using (var connection = new SqlConnection(_connection))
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
        public void TheWebsiteSettingsListTheWebsiteAccessAndTheSignedInUsers()
        {
            // The site's own user stays on the list, so other pages signing in meanwhile keep their access.
            string member = @"RALVORIX\Console test " + Guid.NewGuid().ToString("N").Substring(0, 8);
            object before = _site.Sql("SELECT TOP 1 WebsiteAccess FROM tsysConfig");
            _site.Sql("UPDATE tsysConfig SET WebsiteAccess = @p0", @"RALVORIX\admin," + member);
            try
            {
                string page = _site.Fetch("/configuration/WebUsers/Default.aspx");
                Assert.Contains("<li title=\"" + WebUtility.HtmlEncode(member) + "\">", page);
                Assert.Contains("id=\"webaccesseveryone\" style=\"float: left; display: none; \"", page);
                // This request's session is among the signed-in users, with its address.
                Assert.Contains("<td class=\"lock\">127.0.0.1</td>", page);
            }
            finally
            {
                _site.Sql("UPDATE tsysConfig SET WebsiteAccess = @p0", before);
            }
        }

        [Fact]
        public void TheSignInLayoutActionStoresTheSettingItNamesAndRefusesOtherNames()
        {
            string text = "Console footer " + Guid.NewGuid().ToString("N").Substring(0, 8);
            string answer = _site.Fetch("/configuration/WebUsers/WebUserActions.aspx?action=loginlayout", "name=loginfootertext&value=" + Uri.EscapeDataString(text));
            Assert.Contains("\"Error\":false", answer);
            // The answered row is the layout in the order the page's script reads it: the footer text is the fifth.
            Assert.Matches("\"AddedRows\":\\[\\[(\"[^\"]*\",){4}\"" + text + "\"", answer);
            Assert.Equal(text, _site.Sql("SELECT TOP 1 loginfootertext FROM TsysCustomLayout"));

            string refused = _site.Fetch("/configuration/WebUsers/WebUserActions.aspx?action=loginlayout", "name=" + Uri.EscapeDataString("loginfootertext = 'x', loginlogo") + "&value=y");
            Assert.Contains("\"Error\":true", refused);
            Assert.Equal(text, _site.Sql("SELECT TOP 1 loginfootertext FROM TsysCustomLayout"));
        }

        [Fact]
        public void TheAutoUpdateTablesShowTheUpdatesOfTheScanServersWithTheServicesStatuses()
        {
            string available = "Console update " + Guid.NewGuid().ToString("N").Substring(0, 8);
            string installed = "Console install " + Guid.NewGuid().ToString("N").Substring(0, 8);
            int updateId = Convert.ToInt32(_site.Sql("INSERT INTO glidr.ls_as_autoupdate (autoupdate_version, severity, space_required_mb, description, manual_installation_required, is_valid) VALUES ('99.1.0.1', 0, 10, @p0, 0, 1); SELECT SCOPE_IDENTITY()", available));
            try
            {
                // The service's PendingUpdate (7) waits for the services to stop; 8 is an installation it reverted.
                _site.Sql("INSERT INTO glidr.ls_as_autoupdater (autoupdater_status, date_installation, scanservername, autoupdate_id) VALUES (7, GETDATE(), 'SCANNER1', @p0)", updateId);
                _site.Sql("INSERT INTO glidr.ls_as_autoupdater_history (date_installation, autoupdater_status, scanservername, description, autoupdate_version, sent_to_api) VALUES (GETDATE(), 8, 'SCANNER1', @p0, '99.0.0.1', 0)", installed);

                string page = _site.Fetch("/configuration/ServerOptions/AutoUpdateTables.aspx?server=SCANNER1");
                string row = page.Substring(page.IndexOf("title=\"" + available + "\"", StringComparison.Ordinal));
                row = row.Substring(0, row.IndexOf("</tr>", StringComparison.Ordinal));
                Assert.Contains("99.1.0.1", row);
                Assert.Contains("infoImageBalloon2", row);
                row = page.Substring(page.IndexOf("title=\"" + installed + "\"", StringComparison.Ordinal));
                row = row.Substring(0, row.IndexOf("</tr>", StringComparison.Ordinal));
                Assert.Contains("style=\"color: red\"", row);
                Assert.Contains("infoImageBalloon2", row);
            }
            finally
            {
                _site.Sql("DELETE FROM glidr.ls_as_autoupdater WHERE autoupdate_id = @p0", updateId);
                _site.Sql("DELETE FROM glidr.ls_as_autoupdater_history WHERE description = @p0", installed);
                _site.Sql("DELETE FROM glidr.ls_as_autoupdate WHERE autoupdate_id = @p0", updateId);
            }
        }

        [Fact]
        public void TheReportEditorShowsTheCatalogAndHoldsAtMostThreeEditorSessionsAUser()
        {
            var session = new CookieContainer();
            string page = _site.Fetch("/Report/editreport.aspx", null, session);
            Assert.Contains("<div class=\"qb-ui-tree-item-name\">tblAssets</div>", page);
            string id = System.Text.RegularExpressions.Regex.Match(page, "freeaqb', \\{ aqbid: '(\\w+)'").Groups[1].Value;
            Assert.NotEmpty(id);
            _site.Fetch("/Report/editreport.aspx", null, session);
            _site.Fetch("/Report/editreport.aspx", null, session);
            Assert.Contains("Too many reports being added or edited", _site.Fetch("/Report/editreport.aspx", null, session));
            Assert.Contains("\"ReturnValue\":\"0\"", _site.Fetch("/Report/EditReportActions.aspx?action=checkaqbavailability", "", session));
            _site.Fetch("/Report/EditReportActions.aspx?action=freeaqb", "aqbid=" + id, session);
            Assert.DoesNotContain("Too many reports", _site.Fetch("/Report/editreport.aspx", null, session));
        }
    }
}
