/*
 * Holds one optical drive as strings: vendor, device path, product, bus and mount point.
 */
namespace Ralvorix.Scanning.Linux.Model
{
    public class LinuxOpticalDrive
    {
        public string Vendor { get; set; }
        public string Path { get; set; }
        public string Product { get; set; }
        public string Bus { get; set; }
        public string Mount { get; set; }
    }
}
