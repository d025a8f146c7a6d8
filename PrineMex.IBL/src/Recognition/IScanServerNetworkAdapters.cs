/*
 * Lists the network interfaces and the ids of installed adapters.
 */
using System.Net.NetworkInformation;

namespace PrineMex.IBL.Recognition;

public interface IScanServerNetworkAdapters
{
    IReadOnlyList<NetworkInterface> GetAll();
    IReadOnlyCollection<string> GetInstalledIds();
}
