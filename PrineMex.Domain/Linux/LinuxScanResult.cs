namespace PrineMex.Domain.Linux
{
    /// <summary>
    /// Everything one Linux (or Unix) scan read, section by section; SectionInfos tells which
    /// sections completed.
    /// </summary>
    public class LinuxScanResult
    {
        public List<LinuxSectionInfo> SectionInfos { get; set; } = new List<LinuxSectionInfo>();
        public LinuxSystem System { get; set; }
        public LinuxBios Bios { get; set; }
        public LinuxBaseboard Baseboard { get; set; }
        public LinuxEnclosure Enclosure { get; set; }
        public LinuxMemoryController MemoryController { get; set; }
        public List<LinuxMemoryDevice> MemoryDevices { get; set; } = new List<LinuxMemoryDevice>();
        public List<LinuxMemoryModule> MemoryModules { get; set; } = new List<LinuxMemoryModule>();
        public List<LinuxProcessor> Processors { get; set; } = new List<LinuxProcessor>();
        public List<LinuxPhysicalProcessor> PhysicalProcessors { get; set; } = new List<LinuxPhysicalProcessor>();
        public List<LinuxHardDisk> HardDisks { get; set; } = new List<LinuxHardDisk>();
        public List<LinuxPhysicalHardDisk> PhysicalHardDisks { get; set; } = new List<LinuxPhysicalHardDisk>();
        public List<LinuxVolume> Volumes { get; set; } = new List<LinuxVolume>();
        public List<LinuxVolumeGroup> VolumeGroups { get; set; } = new List<LinuxVolumeGroup>();
        public List<LinuxOpticalDrive> OpticalDrives { get; set; } = new List<LinuxOpticalDrive>();
        public List<LinuxGraphicsCard> GraphicsCards { get; set; } = new List<LinuxGraphicsCard>();
        public List<LinuxSoundCard> SoundCards { get; set; } = new List<LinuxSoundCard>();
        public List<LinuxPciCard> PciCards { get; set; } = new List<LinuxPciCard>();
        public List<LinuxNetworkDetection> NetworkDetections { get; set; } = new List<LinuxNetworkDetection>();
        public List<LinuxSoftware> Software { get; set; } = new List<LinuxSoftware>();
        public List<LinuxUser> Users { get; set; } = new List<LinuxUser>();
        public List<LinuxGroup> Groups { get; set; } = new List<LinuxGroup>();
        public List<LinuxUserLogon> UserLogons { get; set; } = new List<LinuxUserLogon>();
        public List<LinuxFileInfo> FileInfos { get; set; } = new List<LinuxFileInfo>();
        /// <summary>The time each wait-time item took (tsysLastscan).</summary>
        public List<LinuxLastScanInfo> LastScanInfos { get; set; } = new List<LinuxLastScanInfo>();
        /// <summary>Whether the default gateway was read: only then is a stored interface's gateway replaced.</summary>
        public bool DefaultGatewayScanned { get; set; }
    }
}
