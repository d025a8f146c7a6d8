using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Softwares;
using PrineMex.Utilities;
using Ralvorix.Scanning.Linux.Parsers.Common;

namespace Ralvorix.Scanning.Linux.Parsers
{
    /// <summary>Every PCI device of <c>lspci -vmm -nn</c>.</summary>
    public class PciCardParser
    {
        private readonly PciCardParsersCommon _pci;

        public PciCardParser(PciCardParsersCommon pci) { _pci = pci; }

        public List<LinuxPciCard> Parse(string output)
        {
            return _pci.ParseRecords(output).Select(r => new LinuxPciCard
            {
                Name = _pci.Name(_pci.Get(r, "Device")),
                Manufacturer = _pci.Name(_pci.Get(r, "Vendor")),
                Type = _pci.Name(_pci.Get(r, "Class")),
                DeviceId = _pci.DeviceId(r),
                SubsystemName = _pci.Name(_pci.Get(r, "SDevice")),
                SubsystemManufacturer = _pci.Name(_pci.Get(r, "SVendor"))
            }).ToList();
        }
    }

    /// <summary>The display controllers (VGA, 3D, Display classes) of <c>lspci -vmm -nn</c>.</summary>
    public class GraphicsCardParser
    {
        private readonly PciCardParsersCommon _pci;

        public GraphicsCardParser(PciCardParsersCommon pci) { _pci = pci; }

        public List<LinuxGraphicsCard> Parse(string output)
        {
            return _pci.ParseRecords(output)
                .Where(r => IsDisplay(_pci.Get(r, "Class")))
                .Select(r => new LinuxGraphicsCard
                {
                    Name = _pci.Name(_pci.Get(r, "Device")),
                    Manufacturer = _pci.Name(_pci.Get(r, "Vendor")),
                    Type = _pci.Name(_pci.Get(r, "Class")),
                    DeviceId = _pci.DeviceId(r),
                    SubsystemName = _pci.Name(_pci.Get(r, "SDevice")),
                    SubsystemManufacturer = _pci.Name(_pci.Get(r, "SVendor")),
                    PciSlot = _pci.Get(r, "Slot")
                }).ToList();
        }

        private static bool IsDisplay(string type)
        {
            return type != null && (type.StartsWith("VGA", StringComparison.OrdinalIgnoreCase) ||
                                    type.StartsWith("3D", StringComparison.OrdinalIgnoreCase) ||
                                    type.StartsWith("Display", StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// The audio devices: from <c>lspci -vmm -nn</c> (Audio/Multimedia classes), else from <c>lshal</c>'s alsa devices.
    /// </summary>
    public class SoundCardParser
    {
        private readonly HalCommandParsersCommon _hal;
        private readonly PciCardParsersCommon _pci;

        public SoundCardParser(HalCommandParsersCommon hal, PciCardParsersCommon pci)
        {
            _hal = hal;
            _pci = pci;
        }

        public List<LinuxSoundCard> ParsePci(string output)
        {
            return _pci.ParseRecords(output)
                .Where(r => (_pci.Get(r, "Class") ?? string.Empty).IndexOf("audio", StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(r => new LinuxSoundCard
                {
                    Name = _pci.Name(_pci.Get(r, "Device")),
                    Manufacturer = _pci.Name(_pci.Get(r, "Vendor")),
                    Type = _pci.Name(_pci.Get(r, "Class")),
                    DeviceId = _pci.DeviceId(r),
                    SubsystemName = _pci.Name(_pci.Get(r, "SDevice")),
                    SubsystemManufacturer = _pci.Name(_pci.Get(r, "SVendor")),
                    Handle = _pci.Get(r, "Slot")
                }).ToList();
        }

        public List<LinuxSoundCard> ParseHal(string output)
        {
            return _hal.ParseDevices(output)
                .Where(d => string.Equals(_hal.Get(d, "info.category"), "alsa", StringComparison.OrdinalIgnoreCase) &&
                            string.Equals(_hal.Get(d, "alsa.type"), "control", StringComparison.OrdinalIgnoreCase))
                .Select(d => new LinuxSoundCard
                {
                    Name = _hal.Get(d, "alsa.card_id") ?? _hal.Get(d, "info.product"),
                    Manufacturer = _hal.Get(d, "info.vendor"),
                    Type = _hal.Get(d, "alsa.type"),
                    Parent = _hal.Get(d, "info.parent"),
                    Handle = _hal.Get(d, "udi")
                }).ToList();
        }
    }

    /// <summary><c>df -PT</c>: Filesystem Type 1024-blocks Used Available Capacity Mounted on.</summary>
    public class HardDiskParser
    {
        public List<LinuxHardDisk> Parse(string output)
        {
            return Lines(output).Skip(1)
                .Select(l => l.Split((char[])null, 7, StringSplitOptions.RemoveEmptyEntries))
                .Where(c => c.Length == 7)
                .Select(c => new LinuxHardDisk
                {
                    Filesystem = c[0], Type = c[1], Size = c[2], Used = c[3], Available = c[4], Percentage = c[5],
                    MountedOn = c[6]
                }).ToList();
        }

        internal static IEnumerable<string> Lines(string output)
        {
            return (output ?? string.Empty).Replace("\r", string.Empty).Split('\n').Where(l => l.Trim().Length > 0);
        }
    }

    /// <summary>
    /// <c>lsblk -P</c> lines (KEY="value" pairs), which the block-device sections read where <c>lshal</c> is gone.
    /// </summary>
    internal static class LsblkPairs
    {
        public static List<Dictionary<string, string>> Parse(string output)
        {
            var rows = new List<Dictionary<string, string>>();
            foreach (string line in HardDiskParser.Lines(output))
            {
                var row = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                int i = 0;
                while (i < line.Length)
                {
                    int eq = line.IndexOf("=\"", i, StringComparison.Ordinal);
                    if (eq < 0) break;
                    int end = line.IndexOf('"', eq + 2);
                    if (end < 0) break;
                    row[line.Substring(i, eq - i).Trim()] = line.Substring(eq + 2, end - eq - 2);
                    i = end + 1;
                }

                if (row.Count > 0) rows.Add(row);
            }

            return rows;
        }

        public static string Get(Dictionary<string, string> row, string key)
        {
            return row.TryGetValue(key, out string value) && value.Length > 0 ? value : null;
        }
    }

    /// <summary>The cd/dvd drives: <c>lshal</c>'s storage devices of drive type cdrom, or <c>lsblk</c>'s rom devices.</summary>
    public class OpticalDriveParser
    {
        private readonly HalCommandParsersCommon _hal;

        public OpticalDriveParser(HalCommandParsersCommon hal) { _hal = hal; }

        public List<LinuxOpticalDrive> ParseHal(string output)
        {
            return _hal.ParseDevices(output)
                .Where(d => string.Equals(_hal.Get(d, "storage.drive_type"), "cdrom", StringComparison.OrdinalIgnoreCase))
                .Select(d => new LinuxOpticalDrive
                {
                    Vendor = _hal.Get(d, "storage.vendor"),
                    Product = _hal.Get(d, "storage.model") ?? _hal.Get(d, "info.product"),
                    Path = _hal.Get(d, "block.device"),
                    Bus = _hal.Get(d, "storage.bus"),
                    BusType = _hal.Get(d, "info.subsystem")
                }).ToList();
        }

        public List<LinuxOpticalDrive> ParseLsblk(string output)
        {
            return LsblkPairs.Parse(output).Where(r => LsblkPairs.Get(r, "TYPE") == "rom")
                .Select(r => new LinuxOpticalDrive
                {
                    Vendor = LsblkPairs.Get(r, "VENDOR")?.Trim(),
                    Product = LsblkPairs.Get(r, "MODEL")?.Trim(),
                    Path = "/dev/" + LsblkPairs.Get(r, "NAME"),
                    Bus = LsblkPairs.Get(r, "TRAN"),
                    BusType = LsblkPairs.Get(r, "SUBSYSTEMS"),
                    Mount = LsblkPairs.Get(r, "MOUNTPOINT")
                }).ToList();
        }
    }

    /// <summary>The volumes (file systems on block devices): <c>lshal</c>'s volume devices, or <c>lsblk</c>'s.</summary>
    public class VolumeParser
    {
        private readonly HalCommandParsersCommon _hal;

        public VolumeParser(HalCommandParsersCommon hal) { _hal = hal; }

        public List<LinuxVolume> ParseHal(string output)
        {
            return _hal.ParseDevices(output)
                .Where(d => _hal.Get(d, "volume.fstype") != null)
                .Select(d => new LinuxVolume
                {
                    Type = _hal.Get(d, "volume.fstype"),
                    Size = _hal.Get(d, "volume.size"),
                    Mounted = _hal.Get(d, "volume.is_mounted"),
                    Path = _hal.Get(d, "block.device"),
                    MountPoint = _hal.Get(d, "volume.mount_point"),
                    Label = _hal.Get(d, "volume.label")
                }).ToList();
        }

        public List<LinuxVolume> ParseLsblk(string output)
        {
            return LsblkPairs.Parse(output).Where(r => LsblkPairs.Get(r, "FSTYPE") != null)
                .Select(r => new LinuxVolume
                {
                    Type = LsblkPairs.Get(r, "FSTYPE"),
                    Size = LsblkPairs.Get(r, "SIZE"),
                    Mounted = LsblkPairs.Get(r, "MOUNTPOINT") != null ? "true" : "false",
                    Path = "/dev/" + LsblkPairs.Get(r, "NAME"),
                    MountPoint = LsblkPairs.Get(r, "MOUNTPOINT"),
                    Label = LsblkPairs.Get(r, "LABEL")
                }).ToList();
        }
    }

    /// <summary>
    /// The packages: dpkg lines "name\tversion\tarchitecture\tstatus\tsize(KiB)\tsummary", rpm lines
    /// "name\tversion\trelease\tarchitecture\tinstall time (epoch)\tsize(bytes)\tsummary".
    /// </summary>
    public class SoftwareParser
    {
        private readonly IDateTimeService _dateTimeService;

        public SoftwareParser(IDateTimeService dateTimeService) { _dateTimeService = dateTimeService; }

        public List<LinuxSoftware> ParseDpkg(string output)
        {
            return HardDiskParser.Lines(output).Select(l => l.Split('\t')).Where(c => c.Length >= 6)
                .Select(c =>
                {
                    string[] status = c[3].Split(' ');
                    return new LinuxSoftware
                    {
                        SoftwareUni = new SoftwareUni { SoftwareName = c[0] },
                        Version = c[1],
                        Architecture = c[2],
                        Desired = status.Length > 0 ? status[0] : null,
                        Error = status.Length > 1 ? status[1] : null,
                        Status = status.Length > 2 ? status[2] : null,
                        Size = long.TryParse(c[4], out long kib) ? kib * 1024 : null,
                        Description = c[5],
                        Type = "dpkg",
                        LastChanged = _dateTimeService.GetUtcDateTime()
                    };
                })
                .Where(s => s.Status == null || s.Status == "installed").ToList();
        }

        public List<LinuxSoftware> ParseRpm(string output)
        {
            return HardDiskParser.Lines(output).Select(l => l.Split('\t')).Where(c => c.Length >= 7)
                .Select(c =>
                {
                    DateTime? installed = long.TryParse(c[4], out long epoch)
                        ? DateTimeOffset.FromUnixTimeSeconds(epoch).UtcDateTime
                        : null;
                    return new LinuxSoftware
                    {
                        SoftwareUni = new SoftwareUni { SoftwareName = c[0] },
                        Version = c[1],
                        Release = c[2],
                        Architecture = c[3],
                        InstallDateUtc = installed,
                        InstallDate = installed?.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                        Size = long.TryParse(c[5], out long size) ? size : null,
                        Description = c[6],
                        Type = "rpm",
                        LastChanged = _dateTimeService.GetUtcDateTime()
                    };
                }).ToList();
        }
    }

    /// <summary><c>stat -c '%n|%U|%F|%s|%X|%Y'</c>: path, owner, type, size, last access and modification (epoch).</summary>
    public class FileInfoParser
    {
        public LinuxFileInfo Parse(string path, string output)
        {
            string[] c = HardDiskParser.Lines(output).FirstOrDefault(l => l.StartsWith(path + "|", StringComparison.Ordinal))?.Split('|');
            if (c == null || c.Length < 6)
            {
                return new LinuxFileInfo { FilePath = path, Found = false };
            }

            return new LinuxFileInfo
            {
                FilePath = c[0],
                Owner = c[1],
                Type = c[2],
                Size = long.TryParse(c[3], out long size) ? size : null,
                LastAccessed = Epoch(c[4]),
                LastModified = Epoch(c[5]),
                Found = true
            };
        }

        private static DateTime? Epoch(string value)
        {
            return long.TryParse(value, out long seconds) ? DateTimeOffset.FromUnixTimeSeconds(seconds).UtcDateTime : null;
        }
    }

    /// <summary>
    /// The system: <c>uname</c>'s fields (one a line, in the order -s -n -r -v -m -p -i -o), /etc/os-release's
    /// PRETTY_NAME and VERSION_ID, and the SMBIOS system structure (type 1).
    /// </summary>
    public class SystemParser
    {
        public LinuxSystem ParseUname(string output)
        {
            string[] f = (output ?? string.Empty).Replace("\r", string.Empty).Split('\n');
            string At(int i) => i < f.Length && f[i].Trim().Length > 0 && f[i].Trim() != "unknown" ? f[i].Trim() : null;
            return new LinuxSystem
            {
                KernelName = At(0), NetworkNodeHostname = At(1), KernelRelease = At(2), KernelVersion = At(3),
                MachineHardwareName = At(4), ProcessorType = At(5), HardwarePlatform = At(6), OperatingSystem = At(7)
            };
        }

        public void ParseOsRelease(string output, LinuxSystem system)
        {
            var values = KeyValueBlocks.Parse(output, '=').SelectMany(b => b)
                .GroupBy(p => p.Key).ToDictionary(g => g.Key, g => g.First().Value.Trim('"'));
            if (values.TryGetValue("PRETTY_NAME", out string name)) system.OperatingSystem = name;
            if (values.TryGetValue("VERSION_ID", out string version)) system.OsRelease = version;
        }

        public void ParseSmbios(SmbiosStructure structure, LinuxSystem system)
        {
            if (structure == null) return;
            system.Manufacturer = structure.Get("Manufacturer");
            system.Model = structure.Get("Product Name");
            system.Version = structure.Get("Version");
            system.Serial = structure.Get("Serial Number");
            system.Uuid = structure.Get("UUID");
            system.WakeupTime = structure.Get("Wake-up Type");
            system.SystemSku = structure.Get("SKU Number");
        }

        /// <summary>The DMI ids the kernel exports (/sys/class/dmi/id), "name:value" a line, for hosts without dmidecode.</summary>
        public void ParseDmiFiles(string output, LinuxSystem system)
        {
            foreach (string line in HardDiskParser.Lines(output))
            {
                int colon = line.IndexOf(':');
                if (colon <= 0) continue;
                string value = line.Substring(colon + 1).Trim();
                if (value.Length == 0) continue;
                switch (line.Substring(0, colon).Trim())
                {
                    case "sys_vendor": system.Manufacturer = system.Manufacturer ?? value; break;
                    case "product_name": system.Model = system.Model ?? value; break;
                    case "product_version": system.Version = system.Version ?? value; break;
                    case "product_serial": system.Serial = system.Serial ?? value; break;
                    case "product_uuid": system.Uuid = system.Uuid ?? value; break;
                }
            }
        }
    }

    /// <summary>
    /// <c>ip -o link</c>, <c>ip -o addr</c> and <c>ip route show default</c>: one LinuxNetworkDetection an interface.
    /// </summary>
    public class NetworkDetectionParser
    {
        public List<LinuxNetworkDetection> Parse(string links, string addresses, string routes)
        {
            var result = new List<LinuxNetworkDetection>();
            foreach (string line in HardDiskParser.Lines(links))
            {
                // "2: eth0@if5: <BROADCAST,...> mtu 1500 qdisc noqueue master br0 state UP mode DEFAULT group default qlen 1000\    link/ether 02:42:.. brd ff:.."
                string[] parts = line.Split(new[] { ':' }, 3);
                if (parts.Length < 3) continue;
                string[] words = parts[2].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                var nic = new LinuxNetworkDetection
                {
                    Name = parts[1].Trim().Split('@')[0],
                    Mtu = int.TryParse(After(words, "mtu"), out int mtu) ? mtu : null,
                    QDisc = After(words, "qdisc"),
                    Master = After(words, "master"),
                    State = After(words, "state"),
                    Group = After(words, "group")
                };
                string link = words.FirstOrDefault(w => w.StartsWith("link/", StringComparison.Ordinal));
                nic.LinkEncap = link?.Substring(5);
                nic.Mac = link != null ? After(words, link) : null;
                result.Add(nic);
            }

            foreach (string line in HardDiskParser.Lines(addresses))
            {
                // "2: eth0    inet 172.17.0.2/16 brd 172.17.255.255 scope global eth0\       valid_lft forever ..."
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length < 4) continue;
                LinuxNetworkDetection nic = result.FirstOrDefault(n => n.Name == words[1].Split('@')[0]);
                if (nic == null) continue;
                if (words[2] == "inet" && nic.Ip4 == null)
                {
                    string[] cidr = words[3].Split('/');
                    nic.Ip4 = cidr[0];
                    nic.Mask = cidr.Length > 1 && int.TryParse(cidr[1], out int bits) ? Mask(bits) : null;
                    nic.Broadcast = After(words, "brd");
                    nic.Scope = After(words, "scope");
                }
                else if (words[2] == "inet6" && nic.Ip6 == null)
                {
                    nic.Ip6 = words[3].Split('/')[0];
                    nic.Scope = nic.Scope ?? After(words, "scope");
                }
            }

            foreach (string line in HardDiskParser.Lines(routes))
            {
                // "default via 172.17.0.1 dev eth0"
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                LinuxNetworkDetection nic = result.FirstOrDefault(n => n.Name == After(words, "dev"));
                if (nic != null && words.Length > 0 && words[0] == "default") nic.Gateway = After(words, "via");
            }

            return result;
        }

        private static string After(string[] words, string key)
        {
            int i = Array.IndexOf(words, key);
            return i >= 0 && i + 1 < words.Length ? words[i + 1] : null;
        }

        private static string Mask(int bits)
        {
            uint mask = bits == 0 ? 0 : uint.MaxValue << (32 - Math.Min(bits, 32));
            return string.Join(".", new[] { 24, 16, 8, 0 }.Select(s => ((mask >> s) & 255).ToString(CultureInfo.InvariantCulture)));
        }
    }

    /// <summary>SMBIOS type 2.</summary>
    public class BaseboardParser
    {
        public LinuxBaseboard Parse(SmbiosStructure s)
        {
            return s == null ? null : new LinuxBaseboard
            {
                Manufacturer = s.Get("Manufacturer"), ProductName = s.Get("Product Name"), Version = s.Get("Version"),
                SerialNumber = s.Get("Serial Number"), LocationInChassis = s.Get("Location In Chassis"), Type = s.Get("Type")
            };
        }
    }

    /// <summary>SMBIOS type 0; the release date (mm/dd/yyyy) also as a date.</summary>
    public class BiosParser
    {
        private readonly IDateTimeService _dateTimeService;

        public BiosParser(IDateTimeService dateTimeService) { _dateTimeService = dateTimeService; }

        public LinuxBios Parse(SmbiosStructure s)
        {
            if (s == null) return null;
            string date = s.Get("Release Date");
            return new LinuxBios
            {
                Vendor = s.Get("Vendor"), Version = s.Get("Version"), ReleaseDate = date, Address = s.Get("Address"),
                RuntimeSize = s.Get("Runtime Size"), RomSize = s.Get("ROM Size"),
                ReleaseDateUtc = DateTime.TryParseExact(date, "MM/dd/yyyy", CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out DateTime released)
                    ? released
                    : null,
                LastChanged = _dateTimeService.GetUtcDateTime()
            };
        }
    }

    /// <summary>SMBIOS type 3. The chassis type and security status are stored as their SMBIOS numbers.</summary>
    public class EnclosureParser
    {
        private static readonly string[] ChassisTypes =
        {
            null, "Other", "Unknown", "Desktop", "Low Profile Desktop", "Pizza Box", "Mini Tower", "Tower", "Portable",
            "Laptop", "Notebook", "Hand Held", "Docking Station", "All In One", "Sub Notebook", "Space-saving",
            "Lunch Box", "Main Server Chassis", "Expansion Chassis", "Sub Chassis", "Bus Expansion Chassis",
            "Peripheral Chassis", "RAID Chassis", "Rack Mount Chassis", "Sealed-case PC", "Multi-system", "CompactPCI",
            "AdvancedTCA", "Blade", "Blade Enclosure", "Tablet", "Convertible", "Detachable", "IoT Gateway",
            "Embedded PC", "Mini PC", "Stick PC"
        };

        private static readonly string[] SecurityStatuses = { null, "Other", "Unknown", "None", "External Interface Locked Out", "External Interface Enabled" };

        public LinuxEnclosure Parse(SmbiosStructure s)
        {
            if (s == null) return null;
            int chassis = Array.IndexOf(ChassisTypes, s.Values.TryGetValue("Type", out string type) ? type : null);
            int security = Array.IndexOf(SecurityStatuses, s.Values.TryGetValue("Security Status", out string status) ? status : null);
            return new LinuxEnclosure
            {
                Manufacturer = s.Get("Manufacturer"), Version = s.Get("Version"), Serial = s.Get("Serial Number"),
                SmBiosAssetTag = s.Get("Asset Tag"),
                ChassisTypes = chassis > 0 ? chassis : null,
                SecurityStatus = security > 0 ? security : null,
                LockPresent = s.Values.TryGetValue("Lock", out string lck) ? lck == "Present" : null
            };
        }
    }

    /// <summary>SMBIOS type 5.</summary>
    public class MemoryControllerParser
    {
        public LinuxMemoryController Parse(SmbiosStructure s)
        {
            return s == null ? null : new LinuxMemoryController
            {
                SupportedInterleave = s.Get("Supported Interleave"), CurrentInterleave = s.Get("Current Interleave"),
                MaxMemoryModuleSize = s.Get("Maximum Memory Module Size"), MaxTotalMemorySize = s.Get("Maximum Total Memory Size"),
                SupportedSpeeds = s.Get("Supported Speeds"), SupportedMemTypes = s.Get("Supported Memory Types"),
                MemoryModuleVoltage = s.Get("Memory Module Voltage"), NumberOfSlots = s.Get("Associated Memory Slots")
            };
        }
    }

    /// <summary>SMBIOS type 17.</summary>
    public class MemoryDeviceParser
    {
        public LinuxMemoryDevice Parse(SmbiosStructure s)
        {
            return new LinuxMemoryDevice
            {
                TotalWidth = s.Get("Total Width"), DataWidth = s.Get("Data Width"), Size = s.Get("Size"),
                FormFactor = s.Get("Form Factor"), Set = s.Get("Set"), Locator = s.Get("Locator"),
                BankLocator = s.Get("Bank Locator"), Type = s.Get("Type"), TypeDetail = s.Get("Type Detail"),
                Speed = s.Get("Speed"), Manufacturer = s.Get("Manufacturer"), SerialNumber = s.Get("Serial Number"),
                DeviceName = s.Title
            };
        }
    }

    /// <summary>SMBIOS type 6.</summary>
    public class MemoryModuleParser
    {
        public LinuxMemoryModule Parse(SmbiosStructure s)
        {
            return new LinuxMemoryModule
            {
                Socket = s.Get("Socket Designation"), BankConnections = s.Get("Bank Connections"),
                CurrentSpeed = s.Get("Current Speed"), Type = s.Get("Type"), InstalledSize = s.Get("Installed Size"),
                EnabledSize = s.Get("Enabled Size"), ErrorStatus = s.Get("Error Status"), Locator = s.Get("Socket Designation")
            };
        }
    }

    /// <summary>
    /// SMBIOS type 4 (the sockets) and <c>lscpu</c> ("Key: value" lines: the physical processor), or, off Linux,
    /// <c>prtconf</c> (AIX: "Processor Type:", "Number Of Processors:", "Processor Clock Speed:") and <c>machinfo</c>
    /// (HP-UX: "processor model:", "Number of CPUs =", "Clock speed =").
    /// </summary>
    public class ProcessorParser
    {
        public LinuxProcessor Parse(SmbiosStructure s)
        {
            return new LinuxProcessor
            {
                Socket = s.Get("Socket Designation"), Type = s.Get("Type"), Family = s.Get("Family"),
                Manufacturer = s.Get("Manufacturer"), ID = s.Get("ID"), Version = s.Get("Version"),
                Voltage = s.Get("Voltage"), ExternalClock = s.Get("External Clock"), MaxSpeed = s.Get("Max Speed"),
                CurrentSpeed = s.Get("Current Speed"), Status = s.Get("Status"), SerialNumber = s.Get("Serial Number")
            };
        }

        public LinuxPhysicalProcessor ParseLscpu(string output)
        {
            Dictionary<string, string> v = KeyValueBlocks.Parse(output, ':').SelectMany(b => b)
                .GroupBy(p => p.Key, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First().Value, StringComparer.OrdinalIgnoreCase);
            if (v.Count == 0) return null;
            string Get(string key) => v.TryGetValue(key, out string value) ? value : null;
            int? Int(string key) => int.TryParse(Get(key), out int n) ? n : null;
            int? cores = Int("Core(s) per socket"), sockets = Int("Socket(s)");
            return new LinuxPhysicalProcessor
            {
                ModelName = Get("Model name"), ModelType = Get("Model"), Stepping = Int("Stepping"),
                Manufacturer = Get("Vendor ID"), Family = Get("CPU family"), Architecture = Get("Architecture"),
                OpModes = Get("CPU op-mode(s)"),
                NumberOfPhysicalCores = cores.HasValue && sockets.HasValue ? cores * sockets : cores,
                ThreadsPerPhysicalCore = Get("Thread(s) per core"), NumberOfLogicalCores = Int("CPU(s)"), Sockets = sockets,
                CurrentClockSpeed = Get("CPU MHz"), MinimumClockSpeed = Get("CPU min MHz"), MaximumClockSpeed = Get("CPU max MHz"),
                BogoMips = Get("BogoMIPS"), L1dCacheSize = Get("L1d cache"), L1iCacheSize = Get("L1i cache"),
                L2CacheSize = Get("L2 cache"), L3CacheSize = Get("L3 cache"), ByteOrder = Get("Byte Order"),
                AddressSizes = Get("Address sizes"), Virtualization = Get("Virtualization"),
                HypervisorVendor = Get("Hypervisor vendor")
            };
        }

        public List<LinuxProcessor> ParsePrtconf(string output)
        {
            Dictionary<string, string> v = KeyValueBlocks.Parse(output, ':').SelectMany(b => b)
                .GroupBy(p => p.Key).ToDictionary(g => g.Key, g => g.First().Value);
            if (!v.TryGetValue("Processor Type", out string type)) return new List<LinuxProcessor>();
            int count = v.TryGetValue("Number Of Processors", out string n) && int.TryParse(n, out int c) ? c : 1;
            v.TryGetValue("Processor Clock Speed", out string speed);
            return Enumerable.Range(0, count)
                .Select(i => new LinuxProcessor { Socket = "proc" + i, Version = type, CurrentSpeed = speed }).ToList();
        }

        public List<LinuxProcessor> ParseMachinfo(string output)
        {
            string Value(string key, char separator) => HardDiskParser.Lines(output)
                .Select(l => l.Trim())
                .Where(l => l.StartsWith(key, StringComparison.OrdinalIgnoreCase))
                .Select(l => l.Substring(l.IndexOf(separator) + 1).Trim()).FirstOrDefault();
            string model = Value("processor model", ':');
            if (model == null) return new List<LinuxProcessor>();
            int count = int.TryParse(Value("Number of CPUs", '='), out int c) ? c : 1;
            string speed = Value("Clock speed", '=');
            return Enumerable.Range(0, count)
                .Select(i => new LinuxProcessor { Socket = "cpu" + i, Version = model, CurrentSpeed = speed }).ToList();
        }
    }

    /// <summary>
    /// <c>getent passwd</c>: name:password:uid:gid:comment:home:shell. Ids below 1000 (and nobody's 65534) are the
    /// system's accounts.
    /// </summary>
    public class UserParser
    {
        public List<LinuxUser> Parse(string output)
        {
            return HardDiskParser.Lines(output).Select(l => l.Split(':')).Where(c => c.Length >= 7 && int.TryParse(c[2], out _))
                .Select(c => new LinuxUser
                {
                    UserName = c[0], UserId = int.Parse(c[2]), GroupId = int.TryParse(c[3], out int gid) ? gid : 0,
                    Comment = c[4], HomeDirectory = c[5], LoginShell = c[6], Type = AccountType.Of(int.Parse(c[2]))
                }).ToList();
        }
    }

    /// <summary><c>getent group</c>: name:password:gid:members (comma separated).</summary>
    public class GroupParser
    {
        public List<LinuxGroup> Parse(string output)
        {
            return HardDiskParser.Lines(output).Select(l => l.Split(':')).Where(c => c.Length >= 4 && int.TryParse(c[2], out _))
                .Select(c => new LinuxGroup
                {
                    Name = c[0], GroupId = int.Parse(c[2]), UserNames = c[3].Trim(), Type = AccountType.Of(int.Parse(c[2]))
                }).ToList();
        }
    }

    internal static class AccountType
    {
        public static string Of(int id) => id < 1000 || id == 65534 ? "System" : "Local";
    }

    /// <summary>
    /// <c>who</c> (the sessions now open): "user  port  yyyy-mm-dd hh:mm (from)"; the logon time is the host's local time.
    /// </summary>
    public class UserLogonParser
    {
        public List<LinuxUserLogon> Parse(string output)
        {
            var logons = new List<LinuxUserLogon>();
            foreach (string line in HardDiskParser.Lines(output))
            {
                string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length < 4 || !DateTime.TryParseExact(w[2] + " " + w[3], "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture,
                        DateTimeStyles.None, out DateTime time))
                {
                    continue;
                }

                string from = w.Length > 4 && w[4].StartsWith("(") ? w[4].Trim('(', ')') : null;
                logons.Add(new LinuxUserLogon { UserName = w[0], Port = w[1], LogonTime = time, IpAddress = from });
            }

            return logons;
        }
    }
}
