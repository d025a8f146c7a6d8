/*
 * Declares SSDP discovery: a settable first-run flag, a one-shot discovery with a 30-second
 * default search time, a wait call, and per-asset checks.
 */
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.IpScanning;

namespace PrineMex.IBL
{
    public interface ISsdpDiscovery
    {
        bool FirstSsdpRun { get; set; }
        void DiscoverOnce(int searchTimeSeconds = 30);
        void WaitForFirstDiscovery();
        void CheckSsdp(IScanningAsset scanningAsset);
        void GetAssetInfo(IScanningAsset scanningAsset, SsdpDevice ssdpInfo);
    }
}
