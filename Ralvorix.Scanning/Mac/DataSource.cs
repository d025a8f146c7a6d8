/*
 * Base for running shell commands on a target: RunCommand can prefix the command so that sudo
 * reads a stored password, then passes it to the subclass's ExecuteCommand.
 */
using PrineMex.Utilities.Strings;

namespace Ralvorix.Scanning.Mac
{
    public abstract class DataSource
    {
        protected abstract string ExecuteCommand(string command);
        public readonly string Sudo;
        public readonly string UserName;
        public readonly string ServerName;


        protected DataSource(string sudo, string username, string serverName)
        {
            this.Sudo = sudo;
            this.UserName = username;
            this.ServerName = serverName;
        }

        public string RunCommand(string command, bool useSudo = false)
        {
            // Sudo is used only when the caller asks for it and the password is not blank; with
            // useSudo true and an empty Sudo, the command runs unchanged.
            bool sudoRequired = useSudo && !string.IsNullOrWhiteSpace(Sudo);
            if (sudoRequired)
            {
                // sudo -S reads the password from standard input, so the escaped password is piped
                // into it.
                var sudoWithPasswrd = "echo \"" + StringHelpers.EscapeBashString(Sudo) + "\" | sudo -S ";
                command = sudoWithPasswrd + command;
            }

            string commandResult = ExecuteCommand(command);
            return commandResult;
        }
    }
}
