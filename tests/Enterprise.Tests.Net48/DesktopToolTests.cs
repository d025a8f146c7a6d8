using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>The desktop tools (036, 076, 086, 087) through their own code, without a window.</summary>
    public class DesktopToolTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "desktop-tools-" + Guid.NewGuid().ToString("N"));

        /// <summary>The SQL Server stand-in (tests/run.sh starts it and sets ENTERPRISE_SQLSERVER_CONNECTION).</summary>
        private static string Connection()
        {
            string connection = Environment.GetEnvironmentVariable("ENTERPRISE_SQLSERVER_CONNECTION");
            Assert.False(string.IsNullOrEmpty(connection), "ENTERPRISE_SQLSERVER_CONNECTION: start stubs/SqlServer/start.sh first");
            return connection;
        }

        private static string RepoFile(string path, [CallerFilePath] string testFile = "")
        {
            return Path.Combine(Path.GetDirectoryName(testFile), "..", "..", path);
        }

        private static void Execute(SqlConnection connection, string sql)
        {
            using (var command = new SqlCommand(sql, connection))
                command.ExecuteNonQuery();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("RALVORIX_INSTALLPATH", null);
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
        }

        private static object Call(Type type, object target, string method, params object[] args)
        {
            return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>
        /// 036 decides SQL Server or Compact the way the installer does (DatabaseDetector on the installation's configs):
        /// a Web.config naming a Compact file makes the connection test go to SQL Server Compact (which this host lacks)
        /// and the backup a copy of the .sdf.
        /// </summary>
        [Fact]
        public void DatabaseMaintenanceFollowsTheInstallationsCompactDatabase()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "Website"));
            File.WriteAllText(Path.Combine(_dir, "Website", "Web.config"),
                "<?xml version=\"1.0\"?><configuration><connectionStrings><add name=\"Ralvorix\" providerName=\"System.Data.SqlServerCe.4.0\" " +
                "connectionString=\"Data Source=|DataDirectory|\\ralvorix.sdf;\" /></connectionStrings></configuration>");
            Environment.SetEnvironmentVariable("RALVORIX_INSTALLPATH", _dir);

            var helper = new DbHelper();
            ResultInfo result = helper.TestDbConnection();

            Assert.False(result.Success);
            Assert.Contains("SQL Server Compact", result.Message);
            Assert.Equal("|*.sdf", helper.GetBackupExtension());
            Assert.IsType<System.Data.SqlServerCe.SqlCeParameter>(helper.CreateParameter("@id", 1));
        }

        /// <summary>
        /// 036 on a SQL Server installation: the maintenance tab's check reaches the server the Service config names and
        /// finds the data file in its default folder; the DB-info tab lists the database's tables.
        /// </summary>
        [Fact]
        public void DatabaseMaintenanceChecksTheInstallationsSqlServer()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "Service"));
            File.WriteAllText(Path.Combine(_dir, "Service", "PrineMex.exe.config"),
                "<?xml version=\"1.0\"?><configuration><connectionStrings><add name=\"Ralvorix\" providerName=\"System.Data.SqlClient\" " +
                "connectionString=\"" + Connection() + "\" /></connectionStrings></configuration>");
            Environment.SetEnvironmentVariable("RALVORIX_INSTALLPATH", _dir);

            var helper = new DbHelper();
            ResultInfo result = helper.TestDbConnection();
            Assert.True(result.Success, result.Message);
            Assert.Equal(new SqlConnectionStringBuilder(Connection()).InitialCatalog, result.Database);
            Assert.True(helper.CheckDatabaseDefaultDir());
            using (var connection = new SqlConnection(Connection()))
            {
                DataTable tables = helper.GetAllDBInfoFromServer(connection);
                Assert.NotEmpty(tables.Rows);
                Assert.All(tables.Rows.Cast<DataRow>(), row => Assert.False(string.IsNullOrEmpty(row["TABLE_NAME"] as string)));
            }
        }

        /// <summary>
        /// 076 reads its switches from its CostosWeb table (CostosWebRoles/CostosWeb.sql): the report button, and the dark mode
        /// from State, where its mode button stores 'Dark' (the start reads it back with HasState, on which the
        /// delete-column button depends too).
        /// </summary>
        [Fact]
        public void RolesToolReadsItsSwitchesFromItsTable()
        {
            using (var connection = new SqlConnection(Connection()))
            {
                connection.Open();
                Execute(connection, "DROP TABLE IF EXISTS AspNetRolesWebApplications, AspNetCostosWebUserInRoles");
                foreach (string batch in File.ReadAllText(RepoFile("CostosWebRoles/CostosWeb.sql")).Split(new[] { "\nGO" }, StringSplitOptions.RemoveEmptyEntries).Where(b => b.Trim().Length > 0))
                    Execute(connection, batch);
                Execute(connection, "UPDATE AspNetRolesWebApplications SET State = 'Dark'");
            }
            var form = (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm));
            form.ConnectionString = Connection();

            Assert.True((bool)Call(typeof(MainForm), form, "IsReportEnabled"));
            Assert.True((bool)Call(typeof(MainForm), form, "HasState"));
        }

        /// <summary>076's password rules: ten characters or more with a digit, an upper- and a lower-case letter.</summary>
        [Fact]
        public void RolesToolChecksThePasswordRules()
        {
            object form = FormatterServices.GetUninitializedObject(typeof(RegistrationForm));

            Assert.True((bool)Call(typeof(RegistrationForm), form, "ValidatePassword", "Costos2024x"));
            Assert.False((bool)Call(typeof(RegistrationForm), form, "ValidatePassword", "costos2024x"));
            Assert.False((bool)Call(typeof(RegistrationForm), form, "ValidatePassword", "Costos2x"));
            Assert.False((bool)Call(typeof(RegistrationForm), form, "ValidateUserName", "ana lopez"));
        }

        /// <summary>
        /// 086 takes the password of the product's Data\*.config for its Lsadmin login and drops the server and
        /// database from it, so that the instance's own name is used.
        /// </summary>
        [Fact]
        public void LocalDbServiceTakesItsLoginFromTheDataConfig()
        {
            Type manager = typeof(WelraRex.LocalDbManager);
            string data = Path.GetDirectoryName(manager.Assembly.Location) + @"\Data";
            Directory.CreateDirectory(data);
            string config = Path.Combine(data, "A-test.exe.config");
            File.WriteAllText(config, "<?xml version=\"1.0\"?><configuration><connectionStrings><add name=\"Ralvorix\" " +
                "connectionString=\"Data Source=(localdb)\\Ralvorix;Initial Catalog=ralvorix;User ID=Lsadmin;Password=Ls-secret-9\" /></connectionStrings></configuration>");
            try
            {
                Call(manager, new WelraRex.LocalDbManager(log4net.LogManager.GetLogger("test")), "SetConnectionString");

                var built = new SqlConnectionStringBuilder((string)manager.GetField("ConnectionString", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
                Assert.Equal("", built.DataSource);
                Assert.False(built.IntegratedSecurity);
                Assert.Equal("Lsadmin", built.UserID);
                Assert.Equal("Ls-secret-9", built.Password);
            }
            finally
            {
                File.Delete(config);
            }
        }

        /// <summary>087 deletes a destination row from the file's XML by the key its add wrote.</summary>
        [Fact]
        public void ConfigEditorRemovesTheEntryItAdded()
        {
            var document = new XmlDocument();
            document.LoadXml("<configuration><Destination><add key=\"Keep\" value=\"1\" /></Destination></configuration>");
            XmlNode destinations = document.SelectSingleNode("//Destination");

            Call(typeof(ConfigEditorForm), null, "AppendXmlEntry", document, "Primary", "https://127.0.0.1/", destinations);
            Assert.Equal(2, destinations.ChildNodes.Count);
            Call(typeof(ConfigEditorForm), null, "RemoveXmlChildByAttribute", destinations, "Primary");

            Assert.Equal("<Destination><add key=\"Keep\" value=\"1\" /></Destination>", destinations.OuterXml);
        }

        /// <summary>
        /// 087 opens the README's sample config (ConfigEditorForm/example/Agent.exe.config) as its load and Reload do: its sections
        /// are declared, so the connection string that Reload lists in the grid is read.
        /// </summary>
        [Fact]
        public void ConfigEditorOpensTheSampleConfig()
        {
            var config = (System.Configuration.Configuration)Call(typeof(ConfigEditorForm), null, "OpenConfiguration", RepoFile("ConfigEditorForm/example/Agent.exe.config"));

            Assert.Equal("Agent", new SqlConnectionStringBuilder(config.ConnectionStrings.ConnectionStrings["[string -572536254]"].ConnectionString).InitialCatalog);
        }
    }
}
