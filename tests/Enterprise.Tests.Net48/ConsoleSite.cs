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
    /// The console on the SQL Server stand-in (tests/run.sh starts it and sets ENTERPRISE_SQLSERVER_CONNECTION): the site
    /// started once as the README does, signing its user in from the database; the tests write the rows the pages read.
    /// </summary>
    public sealed class ConsoleSite : IDisposable
    {
        public const string Collection = "console site";
        /// <summary>18195, or CONSOLE_SITE_PORT (a second run of the tests beside the first).</summary>
        public static readonly int Port = int.TryParse(Environment.GetEnvironmentVariable("CONSOLE_SITE_PORT"), out int port) ? port : 18195;
        public readonly string Connection = Environment.GetEnvironmentVariable("ENTERPRISE_SQLSERVER_CONNECTION");
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "site-console-test-" + Guid.NewGuid().ToString("N"));
        private readonly int _port;
        private readonly string _user;

        public ConsoleSite() : this(Port, null)
        {
        }

        /// <summary>A site on another port; user is its SITE_USER ("": requests stay anonymous), null the default.</summary>
        internal ConsoleSite(int port, string user)
        {
            _port = port;
            _user = user;
            Assert.False(string.IsNullOrEmpty(Connection), "ENTERPRISE_SQLSERVER_CONNECTION: start stubs/SqlServer/start.sh first");
            Run("");
        }

        private static string Script([CallerFilePath] string testFile = "") =>
            Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(testFile))), "Ralvorix.Website", "start-site.sh");

        private void Run(string argument)
        {
            var start = new ProcessStartInfo("bash", "\"" + Script() + "\" " + argument)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            };
            start.EnvironmentVariables["SITE_PORT"] = _port.ToString();
            if (_user != null) start.EnvironmentVariables["SITE_USER"] = _user;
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

        /// <summary>The page's body (a form posts it); a failing page shows its logged error as the message.</summary>
        public string Fetch(string path, string form = null, CookieContainer session = null)
        {
            var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + _port + path);
            request.CookieContainer = session;
            request.Timeout = 120000;
            request.AllowAutoRedirect = false;
            request.UserAgent = "Mozilla/5.0"; // as a browser sends it (the helpdesk's styles read it)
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

    [CollectionDefinition(ConsoleSite.Collection)]
    public class ConsoleSiteCollection : ICollectionFixture<ConsoleSite>
    {
    }
}
