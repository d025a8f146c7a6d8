namespace PrineMex.Utilities.IpScanning
{
    /// <summary>
    /// A device that answered an SSDP search on the local network; the scan configuration keeps the
    /// answers by device, and the discovery uses one to enrich the scanned asset at its address.
    /// </summary>
    public class SsdpDevice
    {
    }
}
