namespace Ralvorix.Scanning.Mac
{
    /// <summary>
    /// Runs the scan's commands on this computer (bash), as SshDataSource runs them over SSH.
    /// </summary>
    public class ShellDataSource : DataSource
    {
        private readonly ShellHelper _shell = new ShellHelper();

        public ShellDataSource(string sudoPass, string username, string serverName) :
            base(sudoPass, username, serverName)
        {
        }

        protected override string ExecuteCommand(string command)
        {
            return _shell.RunCommand(command);
        }
    }
}
