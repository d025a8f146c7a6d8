using System.Collections.ObjectModel;
using System.Management.Automation;
using PrineMex.Logging;

namespace PrineMex.Utilities.PowerShell
{
    public partial class PowerShell
    {
        private LogSection _logSection = LogSection.Process;

        /// <summary>
        /// A pipeline whose messages (e.g. a timeout) go to the given log section.
        /// </summary>
        public static IPowerShell Create(LogSection logSection)
        {
            return new PowerShell { _logSection = logSection };
        }

        /// <summary>
        /// Runs the scripts added so far and waits at most timeoutSeconds for them; on a timeout the pipeline is stopped,
        /// the message is logged and what it returned until then is given. The added scripts are cleared afterwards,
        /// so the next AddScript starts a new command on the same runspace.
        /// </summary>
        public Collection<PSObject> InvokeAsync(int timeoutSeconds, string timeoutMessage)
        {
            var output = new PSDataCollection<PSObject>();
            var asyncResult = _powerShell.BeginInvoke<PSObject, PSObject>(null, output);
            if (!asyncResult.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(timeoutSeconds)))
            {
                _powerShell.Stop();
                Logger.LogSection(_logSection, LogLevel.Error, timeoutMessage);
            }
            else
            {
                _powerShell.EndInvoke(asyncResult);
            }

            _powerShell.Commands.Clear();
            return new Collection<PSObject>(output.ReadAll());
        }
    }
}
