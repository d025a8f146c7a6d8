using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using Ralvorix.Echo.Server.Domain;
using static Ralvorix.Echo.Client.BL.Scanning.Regconvertor;

namespace Ralvorix.Echo.Client.BL.Scanning
{
    /// <summary>
    /// The agent's registry reads (Windows only: elsewhere Microsoft.Win32.Registry throws
    /// PlatformNotSupportedException): installed software, the configured registry values and serials,
    /// monitors (EDID), mapped drives and Internet Explorer add-ons.
    /// </summary>
    public static class RegistryConfigManager
    {
        private const string NotFound = "not found";
        private const string Uninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private const string Uninstall32 = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall";

        /// <summary>The value as text, or "not found".</summary>
        public static string GetRegistryValue(RegHive hive, string key, string valueName)
        {
            using (var subKey = Open(hive, key))
                return subKey?.GetValue(valueName)?.ToString() ?? NotFound;
        }

        /// <summary>A DWORD value as its decimal text, or null.</summary>
        public static string GetRegistryValueDWord(RegHive hive, string key, string valueName)
        {
            using (var subKey = Open(hive, key))
                return subKey?.GetValue(valueName) is int value ? value.ToString() : null;
        }

        /// <summary>
        /// The Uninstall entries with a display name: the machine's (64- and 32-bit) and the current user's.
        /// </summary>
        public static List<SoftwareInfo> GetAllSoftware(IConfigSettings configSettings, WindowsScan computerScan, bool debugLogging)
        {
            var result = new List<SoftwareInfo>();
            AddSoftware(result, RegHive.HKEY_LOCAL_MACHINE, Uninstall, false);
            AddSoftware(result, RegHive.HKEY_LOCAL_MACHINE, Uninstall32, false);
            AddSoftware(result, RegHive.HKEY_CURRENT_USER, Uninstall, true);
            if (debugLogging)
                Tools.Log.Verbose($"{result.Count} software entries read.");
            return result;
        }

        /// <summary>The registry values the configuration names (RegistryKey items).</summary>
        public static List<RegistryInfo> GetRegistry(IConfigSettings configSettings, WindowsScan computerScan)
        {
            return configSettings.RegistryList.Select(item => new RegistryInfo
            {
                RootKey = item.Rootkey,
                Key = item.KeyName,
                SubKey = item.ValueName,
                Value = GetRegistryValue((RegHive)ConvertRoot(item.Rootkey), item.KeyName, item.ValueName)
            }).ToList();
        }

        /// <summary>
        /// The product serials the configuration names (SerialKey items): Path is the key under
        /// HKEY_LOCAL_MACHINE (or starts with its hive), Serial and Value the value names of the product
        /// id and the key; with Variations the 32-bit (WOW6432Node) key is read too.
        /// </summary>
        public static List<SerialInfo> GetSerialNumbers(IConfigSettings configSettings, WindowsScan computerScan)
        {
            var result = new List<SerialInfo>();
            foreach (var serial in configSettings.SerialsList)
            {
                var (hive, path) = SplitHive(serial.Regkey);
                var paths = new List<string> { path };
                if (serial.Variations && path.StartsWith(@"SOFTWARE\", StringComparison.OrdinalIgnoreCase))
                    paths.Add(@"SOFTWARE\WOW6432Node\" + path.Substring(9));
                foreach (var keyPath in paths)
                {
                    using (var key = Open(hive, keyPath))
                    {
                        var value = key?.GetValue(serial.Value);
                        if (value == null)
                            continue;
                        result.Add(new SerialInfo
                        {
                            ProductName = serial.Product,
                            ProductId = key.GetValue(serial.SerialID)?.ToString(),
                            ProductSerial = value is byte[] bytes ? BitConverter.ToString(bytes).Replace("-", "") : value.ToString()
                        });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The monitors Windows has seen (SYSTEM\CurrentControlSet\Enum\DISPLAY), read from their EDID:
        /// manufacturer, model and serial descriptors, manufacture week and year.
        /// </summary>
        public static List<Monitor> GetMonitorSerial(IConfigSettings configSettings, WindowsScan computerScan)
        {
            var result = new List<Monitor>();
            using (var display = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\DISPLAY"))
            {
                foreach (var model in display?.GetSubKeyNames() ?? Array.Empty<string>())
                {
                    using (var modelKey = display.OpenSubKey(model))
                    {
                        foreach (var instance in modelKey.GetSubKeyNames())
                        {
                            using (var parameters = modelKey.OpenSubKey(instance + @"\Device Parameters"))
                            {
                                if (!(parameters?.GetValue("EDID") is byte[] edid) || edid.Length < 128)
                                    continue;
                                result.Add(FromEdid(edid, @"DISPLAY\" + model + @"\" + instance, model));
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>The current user's mapped network drives (HKEY_CURRENT_USER\Network).</summary>
        public static List<MappedDrive> Getmappeddrives(IConfigSettings configSettings, WindowsScan computerScan)
        {
            var result = new List<MappedDrive>();
            using (var network = Registry.CurrentUser.OpenSubKey("Network"))
            {
                foreach (var letter in network?.GetSubKeyNames() ?? Array.Empty<string>())
                {
                    using (var drive = network.OpenSubKey(letter))
                    {
                        result.Add(new MappedDrive
                        {
                            DriveLetter = letter,
                            RemotePath = drive.GetValue("RemotePath")?.ToString(),
                            UserName = computerScan?.Username,
                            UserDomain = computerScan?.Userdomain
                        });
                    }
                }
            }
            return result;
        }

        /// <summary>The downloaded ActiveX controls (Code Store Database\Distribution Units).</summary>
        public static List<ActiveXInfo> LSIEActiveX(IConfigSettings configSettings, WindowsScan computerScan)
        {
            return SubKeysOf(@"SOFTWARE\Microsoft\Code Store Database\Distribution Units", (name, key) =>
            {
                using (var download = key.OpenSubKey("DownloadInformation"))
                    return new ActiveXInfo
                    {
                        Control = name,
                        CodeBase = download?.GetValue("CODEBASE")?.ToString(),
                        Info = download?.GetValue("INF")?.ToString(),
                        Osd = download?.GetValue("OSD")?.ToString()
                    };
            });
        }

        /// <summary>The Internet Explorer extensions (buttons and menu items).</summary>
        public static List<InternetExplorerExtensionInfo> LSIEExtensions(IConfigSettings configSettings, WindowsScan computerScan)
        {
            return SubKeysOf(@"SOFTWARE\Microsoft\Internet Explorer\Extensions", (name, key) => new InternetExplorerExtensionInfo
            {
                Control = name,
                ButtonText = key.GetValue("ButtonText")?.ToString(),
                ClsId = key.GetValue("CLSID")?.ToString(),
                DefaultVisible = key.GetValue("Default Visible")?.ToString(),
                Exec = key.GetValue("Exec")?.ToString(),
                Hoticon = key.GetValue("HotIcon")?.ToString(),
                Icon = key.GetValue("Icon")?.ToString(),
                Menutext = key.GetValue("MenuText")?.ToString(),
                Tooltip = key.GetValue("ToolTip")?.ToString()
            });
        }

        /// <summary>The Internet Explorer toolbars (the value names of its Toolbar key).</summary>
        public static List<InternetExplorerBarInfo> LSIEBars(IConfigSettings configSettings, WindowsScan computerScan)
        {
            using (var toolbar = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Toolbar"))
                return (toolbar?.GetValueNames() ?? Array.Empty<string>())
                    .Select(name => new InternetExplorerBarInfo { Control = name }).ToList();
        }

        /// <summary>The browser helper objects.</summary>
        public static List<InternetExplorerBrowserObjectInfo> LSIEBHO(IConfigSettings configSettings, WindowsScan computerScan)
        {
            return SubKeysOf(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects",
                (name, key) => new InternetExplorerBrowserObjectInfo { Control = name });
        }

        /// <summary>Whether the machine has a Run key, i.e. startup commands to report.</summary>
        public static bool CheckAutorun()
        {
            using (var run = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"))
                return run != null;
        }

        private static void AddSoftware(List<SoftwareInfo> result, RegHive hive, string path, bool currentUser)
        {
            using (var uninstall = Open(hive, path))
            {
                foreach (var name in uninstall?.GetSubKeyNames() ?? Array.Empty<string>())
                {
                    using (var entry = uninstall.OpenSubKey(name))
                    {
                        var displayName = entry?.GetValue("DisplayName")?.ToString();
                        if (string.IsNullOrWhiteSpace(displayName))
                            continue;
                        result.Add(new SoftwareInfo
                        {
                            SoftwareName = displayName,
                            SoftwarePublisher = entry.GetValue("Publisher")?.ToString(),
                            InstallDate = entry.GetValue("InstallDate")?.ToString(),
                            Version = entry.GetValue("DisplayVersion")?.ToString(),
                            IsWindowsInstaller = entry.GetValue("WindowsInstaller") is int installer && installer == 1,
                            IsCurrentUser = currentUser
                        });
                    }
                }
            }
        }

        private static List<T> SubKeysOf<T>(string path, Func<string, RegistryKey, T> read)
        {
            var result = new List<T>();
            using (var parent = Registry.LocalMachine.OpenSubKey(path))
            {
                foreach (var name in parent?.GetSubKeyNames() ?? Array.Empty<string>())
                    using (var key = parent.OpenSubKey(name))
                        if (key != null)
                            result.Add(read(name, key));
            }
            return result;
        }

        /// <summary>
        /// EDID: bytes 8-9 the three-letter PNP manufacturer id, 12-15 the serial number, 16-17 the week
        /// and year (from 1990), and four 18-byte descriptors from byte 54 (0xFC the model name, 0xFF the
        /// serial text).
        /// </summary>
        private static Monitor FromEdid(byte[] edid, string deviceId, string model)
        {
            var id = (edid[8] << 8) | edid[9];
            var monitor = new Monitor
            {
                PNPDEviceID = deviceId,
                DeviceId = deviceId,
                KeyManufacturer = model.Length >= 3 ? model.Substring(0, 3) : model,
                VesaManufacturer = new string(new[] { (char)('A' - 1 + ((id >> 10) & 31)), (char)('A' - 1 + ((id >> 5) & 31)), (char)('A' - 1 + (id & 31)) }),
                SerialHex = BitConverter.ToString(edid, 12, 4).Replace("-", "")
            };
            if (edid[17] > 0)
                monitor.ManufactureDate = new DateTime(1990 + edid[17], 1, 1).AddDays(Math.Max(0, (edid[16] - 1) * 7));
            for (var offset = 54; offset + 18 <= 126; offset += 18)
            {
                if (edid[offset] != 0 || edid[offset + 1] != 0)
                    continue;
                var text = Encoding.ASCII.GetString(edid, offset + 5, 13).Split('\n')[0].Trim();
                if (edid[offset + 3] == 0xFC)
                    monitor.Model = text;
                else if (edid[offset + 3] == 0xFF)
                    monitor.SerialNumber = text;
            }
            return monitor;
        }

        private static (RegHive, string) SplitHive(string path)
        {
            var separator = path.IndexOf('\\');
            var root = separator > 0 ? ConvertRoot(path.Substring(0, separator)) : 0;
            return root == 0 ? (RegHive.HKEY_LOCAL_MACHINE, path) : ((RegHive)root, path.Substring(separator + 1));
        }

        private static RegistryKey Open(RegHive hive, string path)
        {
            var root = hive switch
            {
                RegHive.HKEY_CLASSES_ROOT => Registry.ClassesRoot,
                RegHive.HKEY_CURRENT_USER => Registry.CurrentUser,
                RegHive.HKEY_USERS => Registry.Users,
                RegHive.HKEY_CURRENT_CONFIG => Registry.CurrentConfig,
                _ => Registry.LocalMachine
            };
            return root.OpenSubKey(path);
        }
    }
}
