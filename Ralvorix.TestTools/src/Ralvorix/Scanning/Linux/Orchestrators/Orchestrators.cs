using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Linux.Enums;
using PrineMex.Domain.Scanning;
using Ralvorix.Scanning.Linux.Commands;
using Ralvorix.Scanning.Linux.Commands.Common;
using Ralvorix.Scanning.Linux.Orchestrators.Common;
using Ralvorix.Scanning.Linux.WebCalls;

namespace Ralvorix.Scanning.Linux.Orchestrators
{
    public class PciCardOrchestrator : LinuxOrchestrator
    {
        private readonly PciCardCommands _commands;
        public PciCardOrchestrator(PciCardCommands commands) { _commands = commands; }
        public override LinuxSection? Section => LinuxSection.PciCards;
        protected override bool Run(LinuxScanContext c) => Fill(_commands.GetPciCards(c.Source), c.Result.PciCards);
    }

    public class GraphicsCardOrchestrator : LinuxOrchestrator
    {
        private readonly GraphicsCardCommands _commands;
        public GraphicsCardOrchestrator(GraphicsCardCommands commands) { _commands = commands; }
        public override LinuxSection? Section => LinuxSection.GraphicsCard;
        protected override bool Run(LinuxScanContext c) => Fill(_commands.GetGraphicsCards(c.Source), c.Result.GraphicsCards);
    }

    public class HardDiskOrchestrator : LinuxOrchestrator
    {
        private readonly HardDiskCommands _commands;
        public HardDiskOrchestrator(HardDiskCommands commands) { _commands = commands; }
        public override LinuxSection? Section => LinuxSection.HardDisk;
        protected override bool Run(LinuxScanContext c) => Fill(_commands.GetHardDisks(c.Source), c.Result.HardDisks);
    }

    public class OpticalDriveOrchestrator : LinuxOrchestrator
    {
        private readonly OpticalDriveCommands _commands;
        public OpticalDriveOrchestrator(OpticalDriveCommands commands) { _commands = commands; }
        public override LinuxSection? Section => LinuxSection.ls_OpticalDrive;
        protected override bool Run(LinuxScanContext c) => Fill(_commands.GetOpticalDrives(c.Source), c.Result.OpticalDrives);
    }

    /// <summary>
    /// The packages. dpkg keeps no install date: a package's file list (/var/lib/dpkg/info/name[:arch].list) is
    /// written when it is installed, so its modification time stands for it.
    /// </summary>
    public class SoftwareOrchestrator : LinuxOrchestrator
    {
        private readonly SoftwareCommands _software;
        private readonly FileInfoCommands _fileInfo;

        public SoftwareOrchestrator(SoftwareCommands software, FileInfoCommands fileInfo)
        {
            _software = software;
            _fileInfo = fileInfo;
        }

        public override LinuxSection? Section => LinuxSection.Software;

        protected override bool Run(LinuxScanContext c)
        {
            List<LinuxSoftware> software = _software.GetSoftware(c.Source, out bool fromDpkg);
            if (software == null) return false;
            if (fromDpkg)
            {
                Dictionary<string, DateTime?> installed = _fileInfo.GetFileInfos(c.Source, "/var/lib/dpkg/info/*.list")
                    .GroupBy(f => Path.GetFileNameWithoutExtension(f.FilePath))
                    .ToDictionary(g => g.Key, g => g.First().LastModified);
                foreach (LinuxSoftware package in software)
                {
                    string name = package.SoftwareUni.SoftwareName;
                    if (installed.TryGetValue(name, out DateTime? at) || installed.TryGetValue(name + ":" + package.Architecture, out at))
                    {
                        package.InstallDateUtc = at;
                        package.InstallDate = at?.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                }
            }

            c.Result.Software.AddRange(software);
            return true;
        }
    }

    public class VolumeOrchestrator : LinuxOrchestrator
    {
        private readonly VolumeCommands _commands;
        public VolumeOrchestrator(VolumeCommands commands) { _commands = commands; }
        public override LinuxSection? Section => LinuxSection.Volumes;
        protected override bool Run(LinuxScanContext c) => Fill(_commands.GetVolumes(c.Source), c.Result.Volumes);
    }

    public class SoundCardOrchestrator : LinuxOrchestrator
    {
        private readonly SoundCardCommands _commands;
        public SoundCardOrchestrator(SoundCardCommands commands) { _commands = commands; }
        public override LinuxSection? Section => LinuxSection.SoundCard;
        protected override bool Run(LinuxScanContext c) => Fill(_commands.GetSoundCards(c.Source), c.Result.SoundCards);
    }

    /// <summary>The system; it also names the device (host name, manufacturer, model, serial).</summary>
    public class SystemOrchestrator : LinuxOrchestrator
    {
        private readonly SystemCommands _commands;
        private readonly SystemWebCalls _webCalls;

        public SystemOrchestrator(SystemCommands commands, SystemWebCalls webCalls)
        {
            _commands = commands;
            _webCalls = webCalls;
        }

        public override LinuxSection? Section => LinuxSection.System;

        protected override bool Run(LinuxScanContext c)
        {
            LinuxSystem system = _commands.GetSystem(c.Source);
            if (system == null) return false;
            _webCalls.Complete(c.Source, system);
            c.Result.System = system;
            c.Device.AssetName = system.NetworkNodeHostname?.Split('.')[0] ?? c.Device.AssetName;
            c.Device.Manufacturer = system.Manufacturer ?? c.Device.Manufacturer;
            c.Device.Model = system.Model ?? c.Device.Model;
            c.Device.SerialNumber = system.Serial ?? c.Device.SerialNumber;
            return true;
        }
    }

    /// <summary>The network interfaces; the first interface with an address and a MAC gives the device's MAC.</summary>
    public class NetworkDetectionOrchestrator : LinuxOrchestrator
    {
        private readonly NetworkDetectionCommands _commands;
        public NetworkDetectionOrchestrator(NetworkDetectionCommands commands) { _commands = commands; }
        public override LinuxSection? Section => LinuxSection.ls_NetworkDetection;

        protected override bool Run(LinuxScanContext c)
        {
            if (!Fill(_commands.GetNetworkDetections(c.Source), c.Result.NetworkDetections)) return false;
            // The default route is read with the interfaces: their gateways are told.
            c.Result.DefaultGatewayScanned = true;
            LinuxNetworkDetection main = c.Result.NetworkDetections.FirstOrDefault(n => n.Ip4 == c.Device.IpAddress && n.Mac != null)
                                         ?? c.Result.NetworkDetections.FirstOrDefault(n => n.Ip4 != null && n.LinkEncap == "ether");
            if (main != null) c.Device.Mac = main.Mac.ToUpperInvariant();
            return true;
        }
    }

    public class BaseboardOrchestrator : LinuxOrchestrator
    {
        private readonly BaseboardCommands _commands;
        public BaseboardOrchestrator(BaseboardCommands commands) { _commands = commands; }
        public override LinuxSection? Section => LinuxSection.BaseBoard;
        protected override bool Run(LinuxScanContext c) => (c.Result.Baseboard = _commands.GetBaseboard(c.Source)) != null;
    }

    /// <summary>Reads the SMBIOS table once (with sudo) for the sections that follow; it reports no section itself.</summary>
    public class SmbiosCommandsOrchestrator : LinuxOrchestrator
    {
        private readonly SmbiosCommandsCommon _smbios;
        public SmbiosCommandsOrchestrator(SmbiosCommandsCommon smbios) { _smbios = smbios; }
        public override LinuxSection? Section => null;

        protected override bool Run(LinuxScanContext c)
        {
            int count = _smbios.GetStructures(c.Source).Count;
            if (count == 0) c.Logging?.LogSection("LinuxScanning", "No SMBIOS table (dmidecode needs root: give a sudo password).");
            return count > 0;
        }
    }

    public class BiosOrchestrator : LinuxOrchestrator
    {
        private readonly BiosCommands _commands;
        public BiosOrchestrator(BiosCommands commands) { _commands = commands; }
        public override LinuxSection? Section => LinuxSection.Bios;
        protected override bool Run(LinuxScanContext c) => (c.Result.Bios = _commands.GetBios(c.Source)) != null;
    }

    public class EnclosureOrchestrator : LinuxOrchestrator
    {
        private readonly EnclosureCommands _commands;
        public EnclosureOrchestrator(EnclosureCommands commands) { _commands = commands; }
        public override LinuxSection? Section => LinuxSection.Enclosure;
        protected override bool Run(LinuxScanContext c) => (c.Result.Enclosure = _commands.GetEnclosure(c.Source)) != null;
    }

    public class MemoryControllerOrchestrator : LinuxOrchestrator
    {
        private readonly MemoryControllerCommands _commands;
        public MemoryControllerOrchestrator(MemoryControllerCommands commands) { _commands = commands; }
        public override LinuxSection? Section => LinuxSection.MemoryController;
        protected override bool Run(LinuxScanContext c) => (c.Result.MemoryController = _commands.GetMemoryController(c.Source)) != null;
    }

    public class MemoryDeviceOrchestrator : LinuxOrchestrator
    {
        private readonly MemoryDeviceCommands _commands;
        public MemoryDeviceOrchestrator(MemoryDeviceCommands commands) { _commands = commands; }
        public override LinuxSection? Section => LinuxSection.ls_MemoryDevice;
        protected override bool Run(LinuxScanContext c) => Fill(_commands.GetMemoryDevices(c.Source), c.Result.MemoryDevices) && c.Result.MemoryDevices.Count > 0;
    }

    public class MemoryModuleOrchestrator : LinuxOrchestrator
    {
        private readonly MemoryModuleCommands _commands;
        public MemoryModuleOrchestrator(MemoryModuleCommands commands) { _commands = commands; }
        public override LinuxSection? Section => LinuxSection.ls_MemoryModule;
        protected override bool Run(LinuxScanContext c) => Fill(_commands.GetMemoryModules(c.Source), c.Result.MemoryModules) && c.Result.MemoryModules.Count > 0;
    }

    /// <summary>The processor sockets and, from lscpu, the physical processor (reported as its own section).</summary>
    public class ProcessorOrchestrator : LinuxOrchestrator
    {
        private readonly ProcessorCommands _commands;
        public ProcessorOrchestrator(ProcessorCommands commands) { _commands = commands; }
        public override LinuxSection? Section => LinuxSection.Processors;

        protected override bool Run(LinuxScanContext c)
        {
            LinuxPhysicalProcessor physical = _commands.GetPhysicalProcessor(c.Source);
            if (physical != null) c.Result.PhysicalProcessors.Add(physical);
            c.Result.SectionInfos.Add(new LinuxSectionInfo { Section = LinuxSection.PhysicalProcessors, SectionScanned = physical != null });
            return Fill(_commands.GetProcessors(c.Source), c.Result.Processors) && c.Result.Processors.Count > 0;
        }
    }

    /// <summary>The files the scanning settings name (file scanning); a missing file is reported as not found.</summary>
    public class FileInfoOrchestrator : LinuxOrchestrator
    {
        private readonly FileInfoCommands _commands;
        public FileInfoOrchestrator(FileInfoCommands commands) { _commands = commands; }
        public override LinuxSection? Section => LinuxSection.FileInfos;

        protected override bool Run(LinuxScanContext c)
        {
            c.Result.FileInfos.AddRange(c.FileScanningPaths.Where(p => !string.IsNullOrWhiteSpace(p))
                .Select(p => _commands.GetFileInfo(c.Source, p)));
            return true;
        }
    }

    public class UserOrchestrator : LinuxOrchestrator
    {
        private readonly UserCommands _commands;
        public UserOrchestrator(UserCommands commands) { _commands = commands; }
        public override LinuxSection? Section => LinuxSection.LinuxUserListAndDirectory;
        protected override bool Run(LinuxScanContext c) => Fill(_commands.GetUsers(c.Source), c.Result.Users);
    }

    public class GroupOrchestrator : LinuxOrchestrator
    {
        private readonly GroupCommands _commands;
        public GroupOrchestrator(GroupCommands commands) { _commands = commands; }
        public override LinuxSection? Section => LinuxSection.LinuxGroupListAndDirectory;
        protected override bool Run(LinuxScanContext c) => Fill(_commands.GetGroups(c.Source), c.Result.Groups);
    }

    /// <summary>The open sessions; each is also hung on its user when the users were read.</summary>
    public class UserLogonOrchestrator : LinuxOrchestrator
    {
        private readonly UserLogonCommands _commands;
        public UserLogonOrchestrator(UserLogonCommands commands) { _commands = commands; }
        public override LinuxSection? Section => LinuxSection.UserLogons;

        protected override bool Run(LinuxScanContext c)
        {
            if (!Fill(_commands.GetUserLogons(c.Source), c.Result.UserLogons)) return false;
            foreach (LinuxUserLogon logon in c.Result.UserLogons.OrderBy(l => l.LogonTime))
            {
                LinuxUser user = c.Result.Users.FirstOrDefault(u => u.UserName == logon.UserName);
                if (user != null)
                {
                    user.UserLogon = logon;
                    logon.User = user;
                }
            }

            return true;
        }
    }

    /// <summary>The SSH server's version (sshd -V isn't there: ssh -V names the OpenSSH release the host runs).</summary>
    public class SshOrchestrator : LinuxOrchestrator
    {
        public override LinuxSection? Section => null;

        protected override bool Run(LinuxScanContext c)
        {
            string version = c.Source.RunCommand("ssh -V 2>&1")?.Trim();
            if (string.IsNullOrEmpty(version) || version.IndexOf("not found", StringComparison.OrdinalIgnoreCase) >= 0) return false;
            if (c.Device is ScanningAsset asset) asset.SSHServer = version.Split('\n')[0];
            return true;
        }
    }

    /// <summary>The device's DNS names: its FQDN and domain from the host's resolver (hostname -f).</summary>
    public class DnsOrchestrator : LinuxOrchestrator
    {
        public override LinuxSection? Section => null;

        protected override bool Run(LinuxScanContext c)
        {
            string fqdn = c.Source.RunCommand("hostname -f 2>/dev/null || hostname")?.Trim();
            if (string.IsNullOrEmpty(fqdn) || fqdn.Contains(" ")) return false;
            c.Device.FQDN = fqdn;
            int dot = fqdn.IndexOf('.');
            if (dot > 0) c.Device.Domain = fqdn.Substring(dot + 1);
            return true;
        }
    }
}
