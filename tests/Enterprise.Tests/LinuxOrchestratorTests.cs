extern alias LinuxOrchestrators;
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Linux.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.DateSources;
using Rebex.Net;
using Xunit;
using LinuxOrchestrators::PrineMex.SA.Linux;
using LinuxOrchestrators::Ralvorix.Scanning.Linux.Commands;
using LinuxOrchestrators::Ralvorix.Scanning.Linux.Commands.Common;
using LinuxOrchestrators::Ralvorix.Scanning.Linux.Orchestrators;
using LinuxOrchestrators::Ralvorix.Scanning.Linux.Parsers;
using LinuxOrchestrators::Ralvorix.Scanning.Linux.Parsers.Common;
using LinuxOrchestrators::Ralvorix.Scanning.Linux.Validators;
using LinuxOrchestrators::Ralvorix.Scanning.Linux.WebCalls;
using LinuxScanning = LinuxOrchestrators::Ralvorix.Scanning.Linux.LinuxScanning;
using ScanLogger = LinuxOrchestrators::Ralvorix.Scanning.ScanLogger;

namespace Enterprise.Tests
{
    /// <summary>
    /// 060's Linux scan (ScanManager.ScanLinux): the orchestrator-based LinuxScanning, wired as the test tool wires it,
    /// scans this machine through the OpenSSH server of tests/ssh/start-sshd.sh.
    /// </summary>
    public class LinuxOrchestratorTests
    {
        internal static LinuxScanningClient Client()
        {
            var common = new CommonCommandsValidator();
            var pci = new PciCardParsersCommon();
            var hal = new HalCommandParsersCommon();
            var halCommands = new HalCommandsCommon();
            SmbiosCommandsCommon Smbios() => new SmbiosCommandsCommon(new SmbiosCommandsParsersCommon(), new SmbiosCommandsCommonValidator(common));
            var prtconf = new PrtconfCommandCommon(new ProcessorCommandsValidator(common));
            var machinfo = new MachinfoCommandCommon(new ProcessorCommandsValidator(common));
            var systemParser = new SystemParser();
            var fileInfo = new FileInfoCommands(new FileInfoParser(), new FileInfoCommandsValidator(common));
            return new LinuxScanningClient(new LinuxScanning(
                new PciCardOrchestrator(new PciCardCommands(new PciCardParser(pci), new PciCardCommandsValidator(common))),
                new GraphicsCardOrchestrator(new GraphicsCardCommands(new GraphicsCardParser(pci), new GraphicsCardCommandsValidator(common))),
                new HardDiskOrchestrator(new HardDiskCommands(new HardDiskParser(), new HardDiskCommandsValidator(common))),
                new OpticalDriveOrchestrator(new OpticalDriveCommands(new OpticalDriveParser(hal), halCommands, new OpticalDriveCommandsValidator(common))),
                new SoftwareOrchestrator(new SoftwareCommands(new SoftwareParser(new DummyDateTimeService()), new SoftwareCommandsValidator(common)), fileInfo),
                new VolumeOrchestrator(new VolumeCommands(new VolumeParser(hal), halCommands, new VolumeCommandsValidator(common))),
                new SoundCardOrchestrator(new SoundCardCommands(new SoundCardParser(hal, pci), halCommands, new SoundCardCommandsValidator(common))),
                new SystemOrchestrator(new SystemCommands(systemParser, halCommands, prtconf, machinfo, Smbios(), new SystemCommandsValidator(common)), new SystemWebCalls(systemParser)),
                new NetworkDetectionOrchestrator(new NetworkDetectionCommands(new NetworkDetectionParser())),
                new BaseboardOrchestrator(new BaseboardCommands(Smbios(), new BaseboardParser())),
                new SmbiosCommandsOrchestrator(Smbios()),
                new BiosOrchestrator(new BiosCommands(Smbios(), new BiosParser(new DummyDateTimeService()))),
                new EnclosureOrchestrator(new EnclosureCommands(Smbios(), new EnclosureParser())),
                new MemoryControllerOrchestrator(new MemoryControllerCommands(Smbios(), new MemoryControllerParser())),
                new MemoryDeviceOrchestrator(new MemoryDeviceCommands(Smbios(), new MemoryDeviceParser())),
                new MemoryModuleOrchestrator(new MemoryModuleCommands(Smbios(), new MemoryModuleParser())),
                new ProcessorOrchestrator(new ProcessorCommands(Smbios(), new ProcessorParser(), prtconf, machinfo, new ProcessorCommandsValidator(common))),
                new FileInfoOrchestrator(fileInfo),
                new UserOrchestrator(new UserCommands(new UserParser(), new UserCommandsValidator(common))),
                new GroupOrchestrator(new GroupCommands(new GroupParser(), new GroupCommandsValidator(common))),
                new UserLogonOrchestrator(new UserLogonCommands(new UserLogonParser())),
                new SshOrchestrator(),
                new DnsOrchestrator()), new ScanLogger());
        }

        private static Ssh Connect(out string user)
        {
            string Setting(string name)
            {
                string value = Environment.GetEnvironmentVariable(name);
                Assert.False(string.IsNullOrEmpty(value), name + " is not set (run tests/ssh/start-sshd.sh first).");
                return value;
            }

            user = Setting("ENTERPRISE_SSH_USER");
            var ssh = new Ssh { Timeout = 30000 };
            ssh.Connect("127.0.0.1", int.Parse(Setting("ENTERPRISE_SSH_PORT")));
            ssh.Login(user, Setting("ENTERPRISE_SSH_PASSWORD"));
            return ssh;
        }

        [Fact]
        public void ScanLinux_ReadsTheHostsSectionsAndNamesTheDevice()
        {
            using (Ssh ssh = Connect(out string user))
            {
                var device = new ScanningAsset { IpAddress = "127.0.0.1" };
                LinuxScanResult result = Client().ScanLinux(null, ssh, device, null, new[] { "/etc/passwd", "/no/such/file" });

                Assert.Equal("Linux", result.System.KernelName);
                Assert.Equal(System.Net.Dns.GetHostName(), device.AssetName);
                Assert.StartsWith("OpenSSH", device.SSHServer);
                Assert.Contains(result.NetworkDetections, n => n.Name == "lo" && n.Ip4 == "127.0.0.1" && n.Mask == "255.0.0.0");
                Assert.Contains(result.Users, u => u.UserName == user && u.Type == "Local");
                Assert.Contains(result.Users, u => u.UserName == "root" && u.UserId == 0 && u.Type == "System");
                LinuxSoftware sshd = Assert.Single(result.Software, s => s.SoftwareUni.SoftwareName == "openssh-server");
                Assert.NotNull(sshd.InstallDateUtc);
                Assert.Contains(result.HardDisks, d => d.MountedOn == "/");
                Assert.Equal(new[] { true, false }, result.FileInfos.Select(f => f.Found));
                Assert.Contains(result.SectionInfos, s => s.Section == LinuxSection.Software && s.SectionScanned);
            }
        }

        [Fact]
        public void ScanLinux_SkipsTheSectionsWhoseIntervalIsDisabled()
        {
            using (Ssh ssh = Connect(out _))
            {
                var device = new ScanningAsset { IpAddress = "127.0.0.1" };
                List<string> macsSeen = null;
                LinuxScanResult result = Client().ScanLinux(null, ssh, device, (d, ip, macs) =>
                {
                    macsSeen = macs.ToList();
                    return new Dictionary<int, ScannedItemInterval>
                    {
                        { (int)LinuxSection.Software, new ScannedItemInterval { Mode = ScanItemMode.Disabled } },
                        { (int)LinuxSection.LinuxUserListAndDirectory, new ScannedItemInterval { Mode = ScanItemMode.Enabled } }
                    };
                });

                Assert.NotNull(macsSeen);
                Assert.Empty(result.Software);
                Assert.DoesNotContain(result.SectionInfos, s => s.Section == LinuxSection.Software);
                Assert.NotEmpty(result.Users);
            }
        }
    }
}
