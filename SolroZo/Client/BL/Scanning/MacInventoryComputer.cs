/*
 * Runs a local Mac inventory scan through MacScanning with a new MacAsset and a console
 * ScanLogger, then tags the result as a Mac scan; debugLogging is not read.
 */
using System;
using Ralvorix.Echo.Client.BL.Scanning.Model.Mac;
using Ralvorix.Scanning;
using Ralvorix.Scanning.Mac;
using Ralvorix.Scanning.Mac.Model;

namespace Ralvorix.Echo.Client.BL.Scanning
{
    public class MacInventoryComputer : IInventoryComputer
    {
        public IComputerScanResult ScanComputer(DataSource dataSource, bool debugLogging = false)
        {
            var asset = new MacAsset();
            var logger = new ScanLogger();

            var scanner = new MacScanning(dataSource, logger);
            MacScanResult result;
            try
            {
                result = scanner.ScanMacintoshLocal(asset);
            }
            catch (Exception e)
            {
                // Prints the exception and rethrows it, so the caller still sees the failure and
                // ScanType is never set.
                Console.WriteLine(e);
                throw;
            }

            result.ScanType = ScanType.Mac;
            return result;
        }
    }
}
