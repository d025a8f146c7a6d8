/*
 * Picks the inventory implementation for the host by asking OperatingSystemDetector for the OS
 * family on every call and branching on it. On Windows it first runs a ComputerScanReader scan and
 * hands that scan and the config settings to WindowsInventoryComputer, while Linux and Mac get
 * parameterless instances.
 */
using Ralvorix.Echo.Client.BL.OsDetection;
using Ralvorix.Echo.Client.BL.Scanning;
using Ralvorix.Echo.Client.Tools;
using Ralvorix.Echo.Server.Domain;
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Client.BL
{
    public class InventoryFactory
    {
        public IInventoryComputer GetInventoryComputer(IConfigSettings configSettings, bool debugLogging)
        {

            var operatingSystemDetector = new OperatingSystemDetector();
            OperatingSystemVersion result = operatingSystemDetector.GetOperatingSystem();            
            if (result.Os == OperatingSystemFamily.Windows)
            {
                var computerScanReader = new ComputerScanReader();
                // The "as" cast yields null instead of throwing, so a scan of any other type
                // reaches the constructor as null.
                return new WindowsInventoryComputer(computerScanReader.ScanComputer() as WindowsScan, configSettings);
            }
            else if (result.Os == OperatingSystemFamily.Linux)
            {
                var linuxInventoryComputer = new LinuxInventoryComputer();
                return linuxInventoryComputer ;
            }
            else if (result.Os == OperatingSystemFamily.Mac)
            {
                return new MacInventoryComputer();
            }
            else
            {
                // Any family besides the three above ends with a logged error and a null return.
                Log.Error("Operating System not detected");
                return null;
            }
        }
    }
}
