/*
 * Holds one disk entry as unparsed text: filesystem, size, used, available, percentage and mount
 * point.
 */
namespace Ralvorix.Scanning.Linux.Model
{
    public class LinuxHardDisk
    {
        public string Filesystem { get; set; }
        public string Size { get; set; }
        public string Used { get; set; }
        public string Available { get; set; }
        public string Percentage { get; set; }
        public string MountedOn { get; set; }
    }
}
