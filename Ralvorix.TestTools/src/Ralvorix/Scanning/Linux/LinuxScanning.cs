using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Linux;
using Ralvorix.Scanning.Linux.Orchestrators;
using Ralvorix.Scanning.Linux.Orchestrators.Common;

namespace Ralvorix.Scanning.Linux
{
    /// <summary>
    /// The orchestrator-based Linux/Unix scanner (the generation after Ralvorix.Scanning's DataSource-based
    /// LinuxScanning): each orchestrator reads one section through its commands, parsers and validators.
    /// </summary>
    public class LinuxScanning
    {
        private readonly LinuxOrchestrator[] _identification;
        private readonly LinuxOrchestrator[] _sections;

        public LinuxScanning(PciCardOrchestrator pciCard, GraphicsCardOrchestrator graphicsCard, HardDiskOrchestrator hardDisk,
            OpticalDriveOrchestrator opticalDrive, SoftwareOrchestrator software, VolumeOrchestrator volume,
            SoundCardOrchestrator soundCard, SystemOrchestrator system, NetworkDetectionOrchestrator networkDetection,
            BaseboardOrchestrator baseboard, SmbiosCommandsOrchestrator smbios, BiosOrchestrator bios,
            EnclosureOrchestrator enclosure, MemoryControllerOrchestrator memoryController,
            MemoryDeviceOrchestrator memoryDevice, MemoryModuleOrchestrator memoryModule, ProcessorOrchestrator processor,
            FileInfoOrchestrator fileInfo, UserOrchestrator user, GroupOrchestrator group, UserLogonOrchestrator userLogon,
            SshOrchestrator ssh, DnsOrchestrator dns)
        {
            // What names the device comes first (SMBIOS before the system, which reads its system structure), so that
            // the asset can be told before its scan intervals are asked for.
            _identification = new LinuxOrchestrator[] { smbios, system, networkDetection, dns, ssh };
            _sections = new LinuxOrchestrator[]
            {
                baseboard, bios, enclosure, memoryController, memoryDevice, memoryModule, processor, pciCard, graphicsCard,
                soundCard, hardDisk, volume, opticalDrive, software, fileInfo, user, group, userLogon
            };
        }

        /// <summary>
        /// Scans the host. With a resolver, it is asked once the device is identified (device, IP address, MAC
        /// addresses) for the sections' intervals, keyed by LinuxSection: a section whose interval is disabled is
        /// not read.
        /// </summary>
        public LinuxScanResult Scan(LinuxScanContext context,
            Func<PrineMex.Domain.Linux.ILinux, string, LinkedList<string>, Dictionary<int, ScannedItemInterval>> getIntervals = null)
        {
            foreach (LinuxOrchestrator orchestrator in _identification)
            {
                orchestrator.Scan(context);
            }

            Dictionary<int, ScannedItemInterval> intervals = getIntervals?.Invoke(context.Device, context.Device.IpAddress,
                new LinkedList<string>(context.Result.NetworkDetections.Where(n => n.Mac != null).Select(n => n.Mac.ToUpperInvariant()).Distinct()));
            foreach (LinuxOrchestrator orchestrator in _sections)
            {
                if (orchestrator.Section.HasValue && intervals != null &&
                    intervals.TryGetValue((int)orchestrator.Section.Value, out ScannedItemInterval interval) &&
                    interval.Mode == ScanItemMode.Disabled)
                {
                    continue;
                }

                orchestrator.Scan(context);
            }

            return context.Result;
        }

        /// <summary>Only what identifies the device (system, network interfaces, DNS names).</summary>
        public LinuxScanResult Identify(LinuxScanContext context)
        {
            foreach (LinuxOrchestrator orchestrator in _identification)
            {
                orchestrator.Scan(context);
            }

            return context.Result;
        }
    }
}
