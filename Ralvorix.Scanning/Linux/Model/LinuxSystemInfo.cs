/*
 * A flat set of host facts grouped as computer, processor, operating system and other hardware
 * details; every property is text except CpuCount.
 */
using System;

namespace Ralvorix.Scanning.Linux.Model
{
    public class LinuxSystemInfo
    {
        //Computer
        public string PCManufacturer { get; set; }
        public string TotalMemory { get; set; }

        //Processor
        public int CpuCount { get; set; }
        public string CpuName { get; set; }

        //OperatingSystem
        public string NetworkNodeHostname { get; set; }
        public string KernelName { get; set; }
        public string KernelRelease { get; set; }
        public string KernelVersion { get; set; }
        public string MachineHardwareName { get; set; }
        public string ProcessorType { get; set; }
        public string HardwarePlatform { get; set; }
        public string OperatingSystem { get; set; }
        public string OSRelease { get; set; }

        //NonWindowsDetails
        public string Model { get; set; }
        public string Serial { get; set; }
        public string SystemSku { get; set; }
        public string Firmware { get; set; }
    }
}
