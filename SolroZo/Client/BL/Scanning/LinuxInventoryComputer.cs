/*
 * Runs a local Linux inventory scan through LinuxScanning with a new asset and a console
 * ScanLogger, then tags the result as a Linux scan; the debugLogging argument is not read.
 */
using Ralvorix.Echo.Client.BL.Scanning.Model.Linux;
using Ralvorix.Scanning;
using Ralvorix.Scanning.Linux;
using Ralvorix.Scanning.Mac;

namespace Ralvorix.Echo.Client.BL.Scanning
{
    public class LinuxInventoryComputer : IInventoryComputer
    {
        public IComputerScanResult ScanComputer(DataSource dataSource, bool debugLogging = false)
        {
            var asset = new LinuxAsset();
            var logger = new ScanLogger();

            var scanner = new LinuxScanning(dataSource, logger);
            var result = scanner.ScanLinuxLocal(asset);
            result.ScanType = ScanType.Linux;
            return result;
        }
    }
}
