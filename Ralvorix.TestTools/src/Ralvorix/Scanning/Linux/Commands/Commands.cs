using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.Strings;
using Ralvorix.Scanning.Linux.Commands.Common;
using Ralvorix.Scanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.Parsers.Common;
using Ralvorix.Scanning.Linux.Validators;
using Ralvorix.Scanning.Mac;

namespace Ralvorix.Scanning.Linux.Commands
{
    internal static class Run
    {
        /// <summary>The output when the validator takes it, else null.</summary>
        public static string Valid(DataSource source, string command, Func<string, bool> isValid, bool sudo = false)
        {
            string output = source.RunCommand(command, sudo);
            return isValid(output) ? output : null;
        }

        /// <summary>Quoted for bash.</summary>
        public static string Quote(string value) => "\"" + StringHelpers.EscapeBashString(value) + "\"";

        public const string Lspci = "lspci -vmm -nn 2>&1";
    }

    public class PciCardCommands
    {
        private readonly PciCardParser _parser;
        private readonly PciCardCommandsValidator _validator;

        public PciCardCommands(PciCardParser parser, PciCardCommandsValidator validator)
        {
            _parser = parser;
            _validator = validator;
        }

        public List<LinuxPciCard> GetPciCards(DataSource source)
        {
            string output = Run.Valid(source, Run.Lspci, _validator.IsValid);
            return output == null ? null : _parser.Parse(output);
        }
    }

    public class GraphicsCardCommands
    {
        private readonly GraphicsCardParser _parser;
        private readonly GraphicsCardCommandsValidator _validator;

        public GraphicsCardCommands(GraphicsCardParser parser, GraphicsCardCommandsValidator validator)
        {
            _parser = parser;
            _validator = validator;
        }

        public List<LinuxGraphicsCard> GetGraphicsCards(DataSource source)
        {
            string output = Run.Valid(source, Run.Lspci, _validator.IsValid);
            return output == null ? null : _parser.Parse(output);
        }
    }

    public class SoundCardCommands
    {
        private readonly SoundCardParser _parser;
        private readonly HalCommandsCommon _hal;
        private readonly SoundCardCommandsValidator _validator;

        public SoundCardCommands(SoundCardParser parser, HalCommandsCommon hal, SoundCardCommandsValidator validator)
        {
            _parser = parser;
            _hal = hal;
            _validator = validator;
        }

        public List<LinuxSoundCard> GetSoundCards(DataSource source)
        {
            string pci = Run.Valid(source, Run.Lspci, _validator.IsValid);
            if (pci != null) return _parser.ParsePci(pci);
            string hal = _hal.GetDevices(source);
            return hal == null ? null : _parser.ParseHal(hal);
        }
    }

    public class HardDiskCommands
    {
        private readonly HardDiskParser _parser;
        private readonly HardDiskCommandsValidator _validator;

        public HardDiskCommands(HardDiskParser parser, HardDiskCommandsValidator validator)
        {
            _parser = parser;
            _validator = validator;
        }

        public List<LinuxHardDisk> GetHardDisks(DataSource source)
        {
            string output = Run.Valid(source, "LC_ALL=C df -PT 2>/dev/null", _validator.IsValid);
            return output == null ? null : _parser.Parse(output);
        }
    }

    public class OpticalDriveCommands
    {
        private readonly OpticalDriveParser _parser;
        private readonly HalCommandsCommon _hal;
        private readonly OpticalDriveCommandsValidator _validator;

        public OpticalDriveCommands(OpticalDriveParser parser, HalCommandsCommon hal, OpticalDriveCommandsValidator validator)
        {
            _parser = parser;
            _hal = hal;
            _validator = validator;
        }

        public List<LinuxOpticalDrive> GetOpticalDrives(DataSource source)
        {
            string hal = _hal.GetDevices(source);
            if (hal != null) return _parser.ParseHal(hal);
            string output = Run.Valid(source, "lsblk -P -d -o NAME,TYPE,VENDOR,MODEL,TRAN,SUBSYSTEMS,MOUNTPOINT 2>&1", _validator.IsValid);
            return output == null ? null : _parser.ParseLsblk(output);
        }
    }

    public class VolumeCommands
    {
        private readonly VolumeParser _parser;
        private readonly HalCommandsCommon _hal;
        private readonly VolumeCommandsValidator _validator;

        public VolumeCommands(VolumeParser parser, HalCommandsCommon hal, VolumeCommandsValidator validator)
        {
            _parser = parser;
            _hal = hal;
            _validator = validator;
        }

        public List<LinuxVolume> GetVolumes(DataSource source)
        {
            string hal = _hal.GetDevices(source);
            if (hal != null) return _parser.ParseHal(hal);
            string output = Run.Valid(source, "lsblk -P -o NAME,FSTYPE,SIZE,MOUNTPOINT,LABEL 2>&1", _validator.IsValid);
            return output == null ? null : _parser.ParseLsblk(output);
        }
    }

    /// <summary>The installed packages: dpkg's, else rpm's.</summary>
    public class SoftwareCommands
    {
        private readonly SoftwareParser _parser;
        private readonly SoftwareCommandsValidator _validator;

        public SoftwareCommands(SoftwareParser parser, SoftwareCommandsValidator validator)
        {
            _parser = parser;
            _validator = validator;
        }

        /// <summary>The packages and whether they came from dpkg (whose install dates are its .list files' times).</summary>
        public List<LinuxSoftware> GetSoftware(DataSource source, out bool fromDpkg)
        {
            string dpkg = Run.Valid(source,
                "dpkg-query -W -f='${Package}\\t${Version}\\t${Architecture}\\t${Status}\\t${Installed-Size}\\t${binary:Summary}\\n' 2>&1",
                _validator.IsValid);
            fromDpkg = dpkg != null;
            if (dpkg != null) return _parser.ParseDpkg(dpkg);
            string rpm = Run.Valid(source,
                "rpm -qa --queryformat '%{NAME}\\t%{VERSION}\\t%{RELEASE}\\t%{ARCH}\\t%{INSTALLTIME}\\t%{SIZE}\\t%{SUMMARY}\\n' 2>&1",
                _validator.IsValid);
            return rpm == null ? null : _parser.ParseRpm(rpm);
        }
    }

    public class FileInfoCommands
    {
        private const string Stat = "stat -c '%n|%U|%F|%s|%X|%Y' ";
        private readonly FileInfoParser _parser;
        private readonly FileInfoCommandsValidator _validator;

        public FileInfoCommands(FileInfoParser parser, FileInfoCommandsValidator validator)
        {
            _parser = parser;
            _validator = validator;
        }

        /// <summary>The file's details; Found is false when it doesn't exist.</summary>
        public LinuxFileInfo GetFileInfo(DataSource source, string path)
        {
            return _parser.Parse(path, source.RunCommand(Stat + Run.Quote(path) + " 2>&1", true));
        }

        /// <summary>The files a shell pattern (left unquoted) names, in one command.</summary>
        public List<LinuxFileInfo> GetFileInfos(DataSource source, string pattern)
        {
            string output = Run.Valid(source, Stat + pattern + " 2>/dev/null", _validator.IsValid);
            if (output == null) return new List<LinuxFileInfo>();
            return output.Replace("\r", string.Empty).Split('\n').Where(l => l.Contains("|"))
                .Select(l => _parser.Parse(l.Split('|')[0], l)).Where(f => f.Found).ToList();
        }
    }

    /// <summary>
    /// The system: uname, /etc/os-release and the SMBIOS system structure; where SMBIOS is missing, lshal's system
    /// keys, prtconf (AIX/Solaris) or machinfo (HP-UX) name the model and serial.
    /// </summary>
    public class SystemCommands
    {
        private readonly SystemParser _parser;
        private readonly HalCommandsCommon _hal;
        private readonly PrtconfCommandCommon _prtconf;
        private readonly MachinfoCommandCommon _machinfo;
        private readonly SmbiosCommandsCommon _smbios;
        private readonly SystemCommandsValidator _validator;

        public SystemCommands(SystemParser parser, HalCommandsCommon hal, PrtconfCommandCommon prtconf,
            MachinfoCommandCommon machinfo, SmbiosCommandsCommon smbios, SystemCommandsValidator validator)
        {
            _parser = parser;
            _hal = hal;
            _prtconf = prtconf;
            _machinfo = machinfo;
            _smbios = smbios;
            _validator = validator;
        }

        public LinuxSystem GetSystem(DataSource source)
        {
            string uname = Run.Valid(source,
                "uname -s; uname -n; uname -r; uname -v; uname -m; uname -p 2>/dev/null || echo; uname -i 2>/dev/null || echo; uname -o 2>/dev/null || echo",
                _validator.IsValid);
            if (uname == null) return null;
            LinuxSystem system = _parser.ParseUname(uname);
            string osRelease = Run.Valid(source, "cat /etc/os-release 2>&1", _validator.IsValid);
            if (osRelease != null) _parser.ParseOsRelease(osRelease, system);
            _parser.ParseSmbios(_smbios.GetStructure(source, 1), system);
            if (system.Model == null) FillFromOtherSources(source, system);
            return system;
        }

        private void FillFromOtherSources(DataSource source, LinuxSystem system)
        {
            string hal = _hal.GetDevices(source);
            if (hal != null)
            {
                var halParser = new HalCommandParsersCommon();
                Dictionary<string, string> computer = halParser.ParseDevices(hal)
                    .FirstOrDefault(d => halParser.Get(d, "udi") == "/org/freedesktop/Hal/devices/computer");
                if (computer != null)
                {
                    system.Manufacturer = halParser.Get(computer, "system.hardware.vendor");
                    system.Model = halParser.Get(computer, "system.hardware.product");
                    system.Serial = halParser.Get(computer, "system.hardware.serial");
                    system.Uuid = halParser.Get(computer, "system.hardware.uuid");
                    return;
                }
            }

            string prtconf = _prtconf.Run(source);
            if (prtconf != null)
            {
                system.Model = Value(prtconf, "System Model:");
                system.Serial = Value(prtconf, "Machine Serial Number:");
                return;
            }

            string machinfo = _machinfo.Run(source);
            if (machinfo != null)
            {
                system.Model = Value(machinfo, "Model:");
                system.Serial = Value(machinfo, "Machine serial number:");
            }
        }

        private static string Value(string output, string key)
        {
            return output.Replace("\r", string.Empty).Split('\n').Select(l => l.Trim())
                .Where(l => l.StartsWith(key, StringComparison.OrdinalIgnoreCase))
                .Select(l => l.Substring(key.Length).Trim()).FirstOrDefault();
        }
    }

    public class NetworkDetectionCommands
    {
        private readonly NetworkDetectionParser _parser;

        public NetworkDetectionCommands(NetworkDetectionParser parser) { _parser = parser; }

        public List<LinuxNetworkDetection> GetNetworkDetections(DataSource source)
        {
            string links = source.RunCommand("ip -o link show 2>/dev/null");
            if (string.IsNullOrWhiteSpace(links)) return null;
            return _parser.Parse(links, source.RunCommand("ip -o addr show 2>/dev/null"),
                source.RunCommand("ip route show default 2>/dev/null"));
        }
    }

    /// <summary>A section read from one SMBIOS structure type.</summary>
    public abstract class SmbiosSectionCommands
    {
        protected readonly SmbiosCommandsCommon Smbios;

        protected SmbiosSectionCommands(SmbiosCommandsCommon smbios) { Smbios = smbios; }
    }

    public class BaseboardCommands : SmbiosSectionCommands
    {
        private readonly BaseboardParser _parser;

        public BaseboardCommands(SmbiosCommandsCommon smbios, BaseboardParser parser) : base(smbios) { _parser = parser; }

        public LinuxBaseboard GetBaseboard(DataSource source) => _parser.Parse(Smbios.GetStructure(source, 2));
    }

    public class BiosCommands : SmbiosSectionCommands
    {
        private readonly BiosParser _parser;

        public BiosCommands(SmbiosCommandsCommon smbios, BiosParser parser) : base(smbios) { _parser = parser; }

        public LinuxBios GetBios(DataSource source) => _parser.Parse(Smbios.GetStructure(source, 0));
    }

    public class EnclosureCommands : SmbiosSectionCommands
    {
        private readonly EnclosureParser _parser;

        public EnclosureCommands(SmbiosCommandsCommon smbios, EnclosureParser parser) : base(smbios) { _parser = parser; }

        public LinuxEnclosure GetEnclosure(DataSource source) => _parser.Parse(Smbios.GetStructure(source, 3));
    }

    public class MemoryControllerCommands : SmbiosSectionCommands
    {
        private readonly MemoryControllerParser _parser;

        public MemoryControllerCommands(SmbiosCommandsCommon smbios, MemoryControllerParser parser) : base(smbios) { _parser = parser; }

        public LinuxMemoryController GetMemoryController(DataSource source) => _parser.Parse(Smbios.GetStructure(source, 5));
    }

    public class MemoryDeviceCommands : SmbiosSectionCommands
    {
        private readonly MemoryDeviceParser _parser;

        public MemoryDeviceCommands(SmbiosCommandsCommon smbios, MemoryDeviceParser parser) : base(smbios) { _parser = parser; }

        public List<LinuxMemoryDevice> GetMemoryDevices(DataSource source) =>
            Smbios.GetStructures(source, 17).Select(_parser.Parse).ToList();
    }

    public class MemoryModuleCommands : SmbiosSectionCommands
    {
        private readonly MemoryModuleParser _parser;

        public MemoryModuleCommands(SmbiosCommandsCommon smbios, MemoryModuleParser parser) : base(smbios) { _parser = parser; }

        public List<LinuxMemoryModule> GetMemoryModules(DataSource source) =>
            Smbios.GetStructures(source, 6).Select(_parser.Parse).ToList();
    }

    /// <summary>The processor sockets (SMBIOS, else prtconf or machinfo) and the physical processor (lscpu).</summary>
    public class ProcessorCommands : SmbiosSectionCommands
    {
        private readonly ProcessorParser _parser;
        private readonly PrtconfCommandCommon _prtconf;
        private readonly MachinfoCommandCommon _machinfo;
        private readonly ProcessorCommandsValidator _validator;

        public ProcessorCommands(SmbiosCommandsCommon smbios, ProcessorParser parser, PrtconfCommandCommon prtconf,
            MachinfoCommandCommon machinfo, ProcessorCommandsValidator validator) : base(smbios)
        {
            _parser = parser;
            _prtconf = prtconf;
            _machinfo = machinfo;
            _validator = validator;
        }

        public List<LinuxProcessor> GetProcessors(DataSource source)
        {
            List<LinuxProcessor> processors = Smbios.GetStructures(source, 4).Select(_parser.Parse).ToList();
            if (processors.Count > 0) return processors;
            string prtconf = _prtconf.Run(source);
            if (prtconf != null) return _parser.ParsePrtconf(prtconf);
            string machinfo = _machinfo.Run(source);
            return machinfo != null ? _parser.ParseMachinfo(machinfo) : processors;
        }

        public LinuxPhysicalProcessor GetPhysicalProcessor(DataSource source)
        {
            string output = Run.Valid(source, "LC_ALL=C lscpu 2>&1", _validator.IsValid);
            return output == null ? null : _parser.ParseLscpu(output);
        }
    }

    public class UserCommands
    {
        private readonly UserParser _parser;
        private readonly UserCommandsValidator _validator;

        public UserCommands(UserParser parser, UserCommandsValidator validator)
        {
            _parser = parser;
            _validator = validator;
        }

        public List<LinuxUser> GetUsers(DataSource source)
        {
            string output = Run.Valid(source, "getent passwd 2>/dev/null || cat /etc/passwd", _validator.IsValid);
            return output == null ? null : _parser.Parse(output);
        }
    }

    public class GroupCommands
    {
        private readonly GroupParser _parser;
        private readonly GroupCommandsValidator _validator;

        public GroupCommands(GroupParser parser, GroupCommandsValidator validator)
        {
            _parser = parser;
            _validator = validator;
        }

        public List<LinuxGroup> GetGroups(DataSource source)
        {
            string output = Run.Valid(source, "getent group 2>/dev/null || cat /etc/group", _validator.IsValid);
            return output == null ? null : _parser.Parse(output);
        }
    }

    public class UserLogonCommands
    {
        private readonly UserLogonParser _parser;

        public UserLogonCommands(UserLogonParser parser) { _parser = parser; }

        public List<LinuxUserLogon> GetUserLogons(DataSource source)
        {
            return _parser.Parse(source.RunCommand("LC_ALL=C who 2>/dev/null"));
        }
    }
}
