using System;
using Rebex.Net;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Logs in with a private key in the OpenSSH format to the OpenSSH server that tests/ssh/start-sshd.sh starts.
    /// </summary>
    public class SshKeyTests
    {
        private static string Setting(string name)
        {
            string value = Environment.GetEnvironmentVariable(name);
            Assert.False(string.IsNullOrEmpty(value), name + " is not set (run tests/ssh/start-sshd.sh first).");
            return value;
        }

        [Fact]
        public void Login_WithOpenSshPrivateKey_RunsCommand()
        {
            int port = int.Parse(Setting("ENTERPRISE_SSH_PORT"));
            string user = Setting("ENTERPRISE_SSH_USER");
            var key = new SshPrivateKey(Setting("ENTERPRISE_SSH_KEYFILE"), null);

            using (var ssh = new Ssh())
            {
                ssh.Timeout = 30000;
                ssh.Connect("127.0.0.1", port);
                ssh.Login(user, key);

                Assert.Equal(user, ssh.RunCommand("whoami").TrimEnd('\r', '\n'));
                ssh.Disconnect();
            }
        }
    }
}
