using System;
using System.IO;
using Xunit;

namespace Enterprise.Tests
{
    public class DatabaseDetectorTests : IDisposable
    {
        private readonly string _installPath = Path.Combine(Path.GetTempPath(), "dbdetector-" + Guid.NewGuid().ToString("N"));

        private void WriteConfig(string folder, string file, string provider, string connectionString)
        {
            Directory.CreateDirectory(Path.Combine(_installPath, folder));
            File.WriteAllText(Path.Combine(_installPath, folder, file),
                "<?xml version=\"1.0\"?><configuration><connectionStrings>" +
                $"<add name=\"Ralvorix\" providerName=\"{provider}\" connectionString=\"{connectionString}\" />" +
                "</connectionStrings></configuration>");
        }

        public void Dispose()
        {
            if (Directory.Exists(_installPath)) Directory.Delete(_installPath, true);
        }

        [Fact]
        public void ReportsTheKindAndConnectionStringOfTheConfiguredDatabase()
        {
            const string connectionString = "Data Source=dbserver;Initial Catalog=ralvorixdb;Integrated Security=True";
            WriteConfig("Service", "PrineMex.dll.config", "System.Data.SqlClient", connectionString);

            Assert.Equal(0, DatabaseDetector.DatabaseDetector.GetDatabaseDetails(_installPath, out var kind));
            Assert.Equal("SQLServer", kind);
            Assert.Equal(0, DatabaseDetector.DatabaseDetector.GetDatabaseConnectionstring(_installPath, out var found));
            Assert.Equal(connectionString, found);
        }

        [Fact]
        public void TheWebsiteConfigWinsAndACompactDatabaseIsNamed()
        {
            WriteConfig("Service", "PrineMex.exe.config", "System.Data.SqlClient", "Data Source=(localdb)\\Ralvorix");
            WriteConfig("Website", "Web.config", "System.Data.SqlServerCe.4.0", "Data Source=|DataDirectory|\\ralvorix.sdf;");

            Assert.Equal(0, DatabaseDetector.DatabaseDetector.GetDatabaseDetails(_installPath, out var kind));
            Assert.Equal("Compact;ralvorix.sdf", kind);
        }

        [Fact]
        public void AConfigWithoutTheRalvorixEntryFailsTheConnectionStringCall()
        {
            Directory.CreateDirectory(Path.Combine(_installPath, "Website"));
            File.WriteAllText(Path.Combine(_installPath, "Website", "Web.config"),
                "<?xml version=\"1.0\"?><configuration><connectionStrings /></configuration>");

            Assert.Equal(0, DatabaseDetector.DatabaseDetector.GetDatabaseDetails(_installPath, out var kind));
            Assert.Equal("Unknown", kind);
            Assert.Equal(1, DatabaseDetector.DatabaseDetector.GetDatabaseConnectionstring(_installPath, out var found));
            Assert.Equal(string.Empty, found);
        }
    }
}
