// The test tool names two of Ralvorix.Scanning's classes under the namespaces of a later layout (Windows\...): joined to
// the classes that stand in Ralvorix.Scanning.
namespace Ralvorix.Scanning.Windows.HyperVScanning
{
    /// <summary>The Hyper-V log reader WindowsClusterLogClient runs its PowerShell through: Ralvorix.Scanning's PowerShellManager.</summary>
    public class HyperVManager : Ralvorix.Scanning.PowerShell.PowerShellManager
    {
    }
}

namespace Ralvorix.Scanning.Windows.Wmi
{
    /// <summary>Ralvorix.Scanning's WMI cluster reader; the tool calls its GetWindowsCluster ScanWindowsCluster.</summary>
    public class WmiWindowsClusterNodeManager : Ralvorix.Scanning.Wmi.WmiWindowsClusterNodeManager
    {
        public PrineMex.Domain.WindowsCluster.WindowsCluster ScanWindowsCluster(System.Management.ManagementScope scope,
            System.Management.ConnectionOptions connectionOptions) => GetWindowsCluster(scope, connectionOptions);
    }
}
