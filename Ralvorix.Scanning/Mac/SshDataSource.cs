/*
 * A DataSource that runs each command over an SSH session which the caller supplies, and returns
 * that command's output text.
 */
namespace Ralvorix.Scanning.Mac
{
    public class SshDataSource : DataSource
    {
        private readonly Rebex.Net.Ssh _ssh;

        public SshDataSource(string sudoPass, string username, string serverName, Rebex.Net.Ssh ssh) :
            base(sudoPass, username, serverName)
        {
            _ssh = ssh;
        }

        protected override string ExecuteCommand(string command)
        {
            var commandResult = _ssh.RunCommand(command);
            return commandResult;
        }
    }
}
