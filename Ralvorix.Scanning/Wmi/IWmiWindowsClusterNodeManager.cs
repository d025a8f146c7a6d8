/*
 * Defines a contract for reading a WindowsCluster through a given WMI scope and connection
 * options.
 */
using System.Management;
using PrineMex.Domain.WindowsCluster;

namespace Ralvorix.Scanning.Wmi
{
    public interface IWmiWindowsClusterNodeManager
    {
        WindowsCluster GetWindowsCluster(ManagementScope scope, ConnectionOptions connectionOptions);
    }
}
