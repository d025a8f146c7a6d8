using Ralvorix.Scanning.Mac;

namespace Ralvorix.Echo.Client.BL.Scanning
{
    /// <summary>
    /// Scans this computer (Windows, Linux or Mac, as InventoryFactory picks); Linux and Mac read
    /// through the data source.
    /// </summary>
    public interface IInventoryComputer
    {
        IComputerScanResult ScanComputer(DataSource dataSource, bool debugLogging = false);
    }
}
