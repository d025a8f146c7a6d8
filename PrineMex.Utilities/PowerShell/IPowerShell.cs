using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace PrineMex.Utilities.PowerShell
{
    public interface IPowerShell : IDisposable
    {
        Collection<PSObject> Invoke();
        void AddScript(string script);
        PSDataStreams Streams { get; }
        PSCommand Commands { get; }
        Runspace Runspace { get; }
        void Create();
        Collection<PSObject> InvokeAsync(int timeoutSeconds, string timeoutMessage);
    }
}
