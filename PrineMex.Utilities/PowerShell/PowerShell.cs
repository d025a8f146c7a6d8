/*
 * Wraps a System.Management.Automation.PowerShell instance behind IPowerShell. Scripts are added
 * first, then Invoke runs them and returns their output objects. Streams, Commands and Runspace
 * expose the wrapped instance directly. The wrapper creates that instance in its constructor and
 * releases it in Dispose.
 */
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace PrineMex.Utilities.PowerShell
{
    public partial class PowerShell : IPowerShell
    {
        private readonly System.Management.Automation.PowerShell _powerShell;

        public PowerShell()
        {
            _powerShell = System.Management.Automation.PowerShell.Create();
        }

        public Collection<PSObject> Invoke()
        {
            var results = _powerShell.Invoke();
            return results;
        }

        public void AddScript(string script)
        {
            _powerShell.AddScript(script);
        }

        public PSDataStreams Streams => _powerShell.Streams;
        public PSCommand Commands => _powerShell.Commands;
        public Runspace Runspace => _powerShell.Runspace;

        /// <summary>
        /// This calls the static factory and discards the new wrapper, so it leaves this instance
        /// unchanged.
        /// </summary>
        void IPowerShell.Create()
        {
            Create();
        }

        /// <summary>
        /// Each call builds a new wrapper with its own PowerShell instance, which the caller has to
        /// dispose.
        /// </summary>
        public static IPowerShell Create()
        {
            IPowerShell powerShell = new PowerShell();
            return powerShell;
        }

        public void Dispose()
        {
            _powerShell.Dispose();
        }
    }
}
