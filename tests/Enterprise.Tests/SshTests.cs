using System;
using Rebex.Net;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Runs a command through Rebex.Net.Ssh against the OpenSSH server that tests/ssh/start-sshd.sh starts.
    /// </summary>
    public class SshTests
    {
        private static string Setting(string name)
        {
            string value = Environment.GetEnvironmentVariable(name);
            Assert.False(string.IsNullOrEmpty(value), name + " is not set (run tests/ssh/start-sshd.sh first).");
            return value;
        }

        [Fact]
        public void RunCommand_ReturnsCommandOutput()
        {
            int port = int.Parse(Setting("ENTERPRISE_SSH_PORT"));
            string user = Setting("ENTERPRISE_SSH_USER");
            string password = Setting("ENTERPRISE_SSH_PASSWORD");
            string marker = "marker-" + Guid.NewGuid().ToString("N");

            using (var ssh = new Ssh())
            {
                ssh.Timeout = 30000;
                ssh.Connect("127.0.0.1", port);
                ssh.Login(user, password);

                string output = ssh.RunCommand("echo " + marker);

                Assert.Equal(marker, output.TrimEnd('\r', '\n'));
                ssh.Disconnect();
            }
        }
    }
}
