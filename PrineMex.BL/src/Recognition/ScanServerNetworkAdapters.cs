/*
 * Lists the network interfaces of the scanning host, and the adapter GUIDs reported by WMI with
 * their surrounding braces removed.
 */
using PrineMex.IBL.Recognition;
using PrineMex.Utilities;
using PrineMex.Utilities.Wmi;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace PrineMex.BL.Recognition;

public class ScanServerNetworkAdapters : IScanServerNetworkAdapters
{
    public IReadOnlyList<NetworkInterface> GetAll()
    {
        return NetworkInterface.GetAllNetworkInterfaces();
    }

    public IReadOnlyCollection<string> GetInstalledIds()
    {
        using var disposer = new ManagementObjectDisposer();
        // ToList runs the WMI query inside the method, before the disposer is released when the
        // method returns. Entries whose GUID is null or blank are dropped.
        return disposer.Get("SELECT GUID FROM Win32_NetworkAdapterConfiguration")
            .Select(obj => (obj["GUID"]?.ToString() ?? string.Empty).Trim('{', '}'))
            .Where(guid => !string.IsNullOrWhiteSpace(guid))
            .ToList();
    }
}
