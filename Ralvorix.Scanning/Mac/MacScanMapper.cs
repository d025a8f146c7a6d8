/*
 * Copies a Mac scan result onto an asset. It keeps any name and IP the asset already has, but
 * always overwrites description and uptime, and overwrites model and serial whenever a hardware
 * overview exists.
 */
using System.Linq;
using Ralvorix.Scanning.Mac.Model;

namespace Ralvorix.Scanning.Mac
{
    public class MacScanMapper
    {
        public IAsset MapMacScanResultToAsset(MacScanResult result, IAsset asset)
        {
            asset.MacScanResult = result;
            asset.Description = "";
            asset.Uptime = result.Uptime;


            // The name falls back from the OS computer name to the hardware machine name, and is
            // filled in only when the asset has none.
            if (string.IsNullOrWhiteSpace(asset.AssetName))
            {
                if (result.MacOSInfo != null && !string.IsNullOrWhiteSpace(result.MacOSInfo.ComputerName))
                {
                    asset.AssetName = result.MacOSInfo.ComputerName;
                }
                else if (result.MacHwOverview != null && !string.IsNullOrWhiteSpace(result.MacHwOverview.MachineName))
                {
                    asset.AssetName = result.MacHwOverview.MachineName;
                }
            }

            if (string.IsNullOrWhiteSpace(asset.IpAddress))
            {
                if (!string.IsNullOrWhiteSpace(result.IpAddress))
                {
                    asset.IpAddress = result.IpAddress;
                }
            }

            // These are overwritten whenever an overview exists, even when its values are null.
            if (result.MacHwOverview != null)
            {
                asset.Model = result.MacHwOverview.MachineModel;
                asset.SerialNumber = result.MacHwOverview.SerialNumber;
            }

            foreach (var item in result.AssetErrors)
            {
                asset.AssetErrors.Add(item);
            }

            // Walking the addresses backwards and adding each one at the front keeps the scan's
            // order ahead of existing entries: [A,B] added onto [X] gives [A,B,X]. Duplicates are
            // not removed.
            foreach (var item in result.MacAddresses.Reverse())
                asset.MacAddresses.AddFirst(item);

            return asset;
        }
    }
}
