using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>Starts the site as the README does (Ralvorix.Website/start-site.sh) and fetches pages through nginx.</summary>
    [Collection(ConsoleSite.Collection)]
    public class SiteTests : IDisposable
    {
        private const int Port = 18189;
        private readonly string _siteDir = Path.Combine(Path.GetTempPath(), "site-test-" + Guid.NewGuid().ToString("N"));

        private static string Script([CallerFilePath] string testFile = "") =>
            Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(testFile))), "Ralvorix.Website", "start-site.sh");

        private string Run(string argument = "")
        {
            var start = new ProcessStartInfo("bash", "\"" + Script() + "\" " + argument)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            };
            start.EnvironmentVariables["SITE_PORT"] = Port.ToString();
            start.EnvironmentVariables["SITE_DIR"] = _siteDir;
            // No server listens on port 1: the console's database failure path (SiteDatabaseTests has the database).
            start.EnvironmentVariables["SITE_CONNECTION"] = "Data Source=127.0.0.1,1;Initial Catalog=ralvorix;User ID=ralvorix;Password=ralvorix;Encrypt=False";
            // The test host's MSBuild settings are not meant for the script's own build.
            foreach (var name in new[] { "MSBuildExtensionsPath", "MSBuildSDKsPath", "MSBUILD_EXE_PATH", "MSBuildLoadMicrosoftTargetsReadOnly" })
                start.EnvironmentVariables.Remove(name);
            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, output + error.Result);
                return output;
            }
        }

        private static HttpWebResponse Get(string path)
        {
            var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + Port + path);
            request.Timeout = 120000;
            request.AllowAutoRedirect = false;
            try { return (HttpWebResponse)request.GetResponse(); }
            catch (WebException ex) when (ex.Response != null) { return (HttpWebResponse)ex.Response; }
        }

        private static string Body(HttpWebResponse response)
        {
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream())) return reader.ReadToEnd();
        }

        public void Dispose()
        {
            Run("stop");
            if (Directory.Exists(_siteDir)) Directory.Delete(_siteDir, true);
        }

        [Fact]
        public void TheStartedSiteRendersPagesAndShowsTheDatabaseFailureAsTheConsoleDoes()
        {
            Assert.Contains("http://127.0.0.1:" + Port + "/", Run());

            var ping = Get("/ping.aspx");
            Assert.Equal(HttpStatusCode.OK, ping.StatusCode);
            Assert.Contains("no-cache", ping.Headers["Pragma"]);
            Assert.Equal("", Body(ping));

            var css = Get("/css/NewTicket.css.aspx");
            Assert.Equal(HttpStatusCode.OK, css.StatusCode);
            Assert.StartsWith("text/css", css.ContentType);
            string sheet = Body(css);
            Assert.Contains("#newticketfrm", sheet);
            // Written by the page from the site's path prefix.
            Assert.Contains("url(\"/images/delete.png\")", sheet);

            // A folder asked for without its slash: the redirect keeps the site's host and port.
            using (var folder = Get("/configuration/Api"))
                Assert.Equal("http://127.0.0.1:" + Port + "/configuration/Api/", folder.Headers["Location"]);

            // The third-party client libraries at the paths the pages include them from (Ralvorix.Website/client/package.json).
            Assert.Contains("jQuery v1.9.1", Body(Get("/js/jquery-1.9.1.min.js")));
            var validate = Get("/js/jquery.validate_1-11-1.js.aspx");
            Assert.StartsWith("application/javascript", validate.ContentType);
            Assert.Contains("jQuery Validation Plugin", Body(validate));

            // The page signs the user in first, which reads the database: it can't be reached, so the console logs
            // the provider's error and sends the browser to its error page.
            var page = Get("/Scanning/Itemwaittime/ItemwaitTimeActions.aspx");
            Assert.Equal(HttpStatusCode.Found, page.StatusCode);
            Assert.StartsWith("/500.aspx", page.Headers["Location"]);
            var error = Get(page.Headers["Location"]);
            Assert.Equal(HttpStatusCode.InternalServerError, error.StatusCode);
            Assert.Contains("500 Internal error", Body(error));
            string log = File.ReadAllText(Path.Combine(_siteDir, "App_Data", "web_errorlog.txt"));
            string entry = log.Substring(log.IndexOf("/Scanning/Itemwaittime/ItemwaitTimeActions.aspx :", StringComparison.Ordinal));
            Assert.Contains("System.Data.SqlClient.SqlConnection.Open", entry);

            // A page on Config.master inside main.master: the main master signs the user in first.
            using (var onMaster = Get("/configuration/Widgets/Default.aspx"))
                Assert.StartsWith("/500.aspx", onMaster.Headers["Location"]);
            log = File.ReadAllText(Path.Combine(_siteDir, "App_Data", "web_errorlog.txt"));
            Assert.Contains("at main.Page_Init", log.Substring(log.IndexOf("/configuration/Widgets/Default.aspx :", StringComparison.Ordinal)));

            // The asset page (asset.master inside main.master) asked for in another case than its file, as IIS allows.
            using (var asset = Get("/ASSET.aspx?AssetID=1"))
                Assert.StartsWith("/500.aspx", asset.Headers["Location"]);
            log = File.ReadAllText(Path.Combine(_siteDir, "App_Data", "web_errorlog.txt"));
            Assert.Contains("at main.Page_Init", log.Substring(log.IndexOf("/asset.aspx?AssetID=1 :", StringComparison.Ordinal)));
        }
    }
}
