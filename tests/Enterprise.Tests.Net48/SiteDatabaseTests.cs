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
    /// The console on the database that stubs/SqlServer/start.sh starts (Database/Ralvorix.sql applied): the site is
    /// started as the README does (104_ASP/start-site.sh, SITE_CONNECTION), signs in its user (SITE_USER, seeded
    /// with the role that holds every permission) and shows an asset that the test writes.
    /// </summary>
    public class SiteDatabaseTests : IDisposable
    {
        private const int Port = 18191;
        private static readonly string Connection = Environment.GetEnvironmentVariable("ENTERPRISE_SQLSERVER_CONNECTION")
            ?? "Data Source=127.0.0.1,1433;Initial Catalog=ralvorix;User ID=ralvorix;Password=ralvorix;Encrypt=False";
        private readonly string _siteDir = Path.Combine(Path.GetTempPath(), "site-db-test-" + Guid.NewGuid().ToString("N"));

        private static string Script([CallerFilePath] string testFile = "") =>
            Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(testFile))), "104_ASP", "start-site.sh");

        private void Run(string argument = "")
        {
            var start = new ProcessStartInfo("bash", "\"" + Script() + "\" " + argument)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            };
            start.EnvironmentVariables["SITE_PORT"] = Port.ToString();
            start.EnvironmentVariables["SITE_DIR"] = _siteDir;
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

        public void Dispose()
        {
            Run("stop");
            if (Directory.Exists(_siteDir)) Directory.Delete(_siteDir, true);
        }

        private static int WriteAsset(string name)
        {
            using (var connection = new SqlConnection(Connection))
            {
                connection.Open();
                var insert = new SqlCommand(@"INSERT INTO tblAssets (AssetName, Assettype, Domain, IPAddress, Firstseen, Lastseen)
                    VALUES (@name, -1, 'RALVORIX', '127.0.0.1', GETDATE(), GETDATE()); SELECT CAST(SCOPE_IDENTITY() AS int)", connection);
                insert.Parameters.AddWithValue("@name", name);
                int assetId = (int)insert.ExecuteScalar();
                var custom = new SqlCommand(@"INSERT INTO tblAssetCustom (AssetID, State, Lastchanged, DmidecodeError)
                    VALUES (@id, 1, GETDATE(), 0)", connection);
                custom.Parameters.AddWithValue("@id", assetId);
                custom.ExecuteNonQuery();
                return assetId;
            }
        }

        [Fact]
        public void TheSignedInUserSeesTheAssetTheTestWrote()
        {
            string name = "TESTPC-" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            int assetId = WriteAsset(name);
            Run();

            var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + Port + "/asset.aspx?AssetID=" + assetId);
            request.Timeout = 300000; // the first request starts the application
            request.AllowAutoRedirect = false;
            string page;
            HttpStatusCode status;
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    status = response.StatusCode;
                    page = reader.ReadToEnd();
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                status = ((HttpWebResponse)ex.Response).StatusCode;
                page = ((HttpWebResponse)ex.Response).Headers["Location"];
            }

            string log = Path.Combine(_siteDir, "App_Data", "web_errorlog.txt");
            Assert.True(status == HttpStatusCode.OK, status + " " + page + (File.Exists(log) ? File.ReadAllText(log) : ""));
            Assert.Contains(name, page);
        }
    }
}
