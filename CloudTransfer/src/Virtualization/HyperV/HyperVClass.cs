using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Virtualization.HyperV
{
    /// <summary>
    /// The Hyper-V host this program runs on, read through WMI (root\virtualization\v2).
    /// </summary>
    public class HyperVClass
    {
        private const string Scope = @"root\virtualization\v2";

        public static bool IsHyperVInstalled()
        {
            try
            {
                new ManagementScope(Scope).Connect();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The machines of the host with their settings (paths, generation, state).
        /// </summary>
        public List<VirtualMachine> ListVMs()
        {
            var machines = new List<VirtualMachine>();
            var scope = new ManagementScope(Scope);
            using (var systems = new ManagementObjectSearcher(scope, new ObjectQuery("SELECT * FROM Msvm_ComputerSystem WHERE Caption = 'Virtual Machine'")))
            {
                foreach (ManagementObject system in systems.Get())
                {
                    var vm = new VirtualMachine
                    {
                        GUID = (string) system["Name"],
                        Name = (string) system["ElementName"],
                        Description = (string) system["Description"],
                        PowerState = Convert.ToString(system["EnabledState"]),
                        usedWMI = true
                    };
                    foreach (ManagementObject settings in system.GetRelated("Msvm_VirtualSystemSettingData"))
                    {
                        if ((string) settings["VirtualSystemType"] != "Microsoft:Hyper-V:System:Realized")
                        {
                            continue;
                        }
                        vm.settingsPath = (string) settings["ConfigurationDataRoot"];
                        vm.snapshotPath = (string) settings["SnapshotDataRoot"];
                        vm.generation = ((string) settings["VirtualSystemSubType"])?.EndsWith("2") == true ? 2 : 1;
                        vm.XmlPath = Path.Combine(vm.settingsPath ?? string.Empty, (string) settings["ConfigurationFile"] ?? string.Empty);
                    }
                    machines.Add(vm);
                }
            }
            return machines;
        }

        /// <summary>
        /// Reads the machine's drives from its configuration file: each controller element
        /// (ide_controllerN, scsiN) lists driveM elements with the file (pathname) and the kind (type).
        /// </summary>
        public void LoadHDsFromFile(VirtualMachine vm)
        {
            vm.hdList = new List<VirtualHD>();
            if (string.IsNullOrEmpty(vm.XmlPath) || !File.Exists(vm.XmlPath))
            {
                return;
            }
            foreach (XElement controller in XDocument.Load(vm.XmlPath).Descendants().Where(e => Regex.IsMatch(e.Name.LocalName, @"^(ide_controller|scsi)\d+$")))
            {
                bool ide = controller.Name.LocalName.StartsWith("ide");
                int controllerNumber = int.Parse(Regex.Match(controller.Name.LocalName, @"\d+$").Value);
                foreach (XElement drive in controller.Elements().Where(e => Regex.IsMatch(e.Name.LocalName, @"^drive\d+$")))
                {
                    string path = (string) drive.Element("pathname");
                    if (string.IsNullOrEmpty(path))
                    {
                        continue;
                    }
                    vm.hdList.Add(new VirtualHD
                    {
                        type = ide ? VirtualHD.ControllerType.IDE : VirtualHD.ControllerType.SCSI,
                        controllerNumber = controllerNumber,
                        driveNumber = int.Parse(Regex.Match(drive.Name.LocalName, @"\d+$").Value),
                        driveType = string.Equals((string) drive.Element("type"), "ISO", StringComparison.OrdinalIgnoreCase) ? VirtualHD.DriveType.DVD : VirtualHD.DriveType.HardDisk,
                        path = path,
                        parent = (string) drive.Element("parent"),
                        istanceID = vm.GUID + "\\" + controller.Name.LocalName + "\\" + drive.Name.LocalName,
                        enabledForBackup = true
                    });
                }
            }
        }
    }
}
