/*
 * Describes one PCI device as strings; LinuxScanResult uses this same type for graphics cards and
 * for other PCI cards.
 */
using System;

namespace Ralvorix.Scanning.Linux.Model
{
    public class LinuxPciCard
    {
        public string DeviceId { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public string Manufacturer { get; set; }
        public string SubsystemName { get; set; }
        public string SubsystemManufacturer { get; set; }
    }
}
