using System;
using System.Collections.Generic;
using System.Net;
using Ralvorix.Scanning;
using Ralvorix.Scanning.Linux;
using Ralvorix.Scanning.Linux.Model;
using Ralvorix.Scanning.Mac;
using Rebex.Net;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Scans the local machine through the OpenSSH server that tests/ssh/start-sshd.sh starts, with
    /// LinuxScanning over an SshDataSource (Rebex.Net.Ssh).
    /// </summary>
    public class LinuxScanningTests
    {
        private class LinuxTarget : ILinux
        {
            public string IpAddress { get; set; }
            public string Mac { get; set; }
            public bool isSolaris { get; set; }
        }

        /// <summary>
        /// Keeps the log lines, which a failing assertion shows.
        /// </summary>
        private class ListLog : IScanLogging
        {
            public readonly List<string> Lines = new List<string>();
            public void LogToFile(Exception exception, string section = null) => Lines.Add(section + ": " + exception);
            public void LogToFile(IAsset asset, Exception e, string message) => Lines.Add(message + ": " + e);
            public void LogDebug(string sectionName, IAsset asset, string message) => Lines.Add(sectionName + ": " + message);
            public void LogSection(string sectionName, string message) => Lines.Add(sectionName + ": " + message);
            public void LogSection(string sectionName, IAsset asset, Exception ex) => Lines.Add(sectionName + ": " + ex);
            public void DBG(IAsset asset, string message) => Lines.Add(message);
            public void DBG(IAsset asset, Exception ex, string message) => Lines.Add(message + ": " + ex);
        }

        private static string Setting(string name)
        {
            string value = Environment.GetEnvironmentVariable(name);
            Assert.False(string.IsNullOrEmpty(value), name + " is not set (run tests/ssh/start-sshd.sh first).");
            return value;
        }

        [Fact]
        public void ScanLinux_OverSsh_ReadsHostNameKernelAndPackages()
        {
            int port = int.Parse(Setting("ENTERPRISE_SSH_PORT"));
            string user = Setting("ENTERPRISE_SSH_USER");
            string password = Setting("ENTERPRISE_SSH_PASSWORD");

            using (var ssh = new Ssh())
            {
                ssh.Timeout = 30000;
                ssh.Connect("127.0.0.1", port);
                ssh.Login(user, password);

                var log = new ListLog();
                var scanner = new LinuxScanning(new SshDataSource(password, user, "127.0.0.1", ssh), log);
                LinuxScanResult result = scanner.ScanLinux(new LinuxTarget { IpAddress = "127.0.0.1" });

                Assert.Equal(Dns.GetHostName(), result.AssetName.Trim());
                Assert.Equal("127.0.0.1", result.IpAddress);
                Assert.True(result.SystemInfo.KernelName == "Linux", string.Join(Environment.NewLine, log.Lines));
                Assert.Contains(result.Software, s => s.Name == "openssh-server");
                ssh.Disconnect();
            }
        }
    }
}
