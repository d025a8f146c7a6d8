/*
 * Collects a Windows machine's inventory in one pass, and separately reports for each section
 * whether a freshly built XML payload differs from the copy saved on disk. ScanComputer runs
 * dozens of independent collectors through Parallel.Invoke. Registry, file and a few WMI helpers
 * fill named properties of a WindowsScanResult, while the private Get* methods each run one WQL
 * query and add their rows to a shared concurrent dictionary keyed by Section. Most Get* methods
 * choose a column list from the OS flags on the WindowsScan given to the constructor, or by first
 * probing whether a query is accepted, so older systems get shorter rows. DateToWmiDateEventlog
 * builds the WMI timestamp that bounds the event-log queries, and the static SectionNeedsUpdate
 * keeps a compressed copy of the last XML per section in an Inventory folder beside the
 * executable.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using Ralvorix.Echo.Client.BL.Scanning.Windows;
using Ralvorix.Echo.Client.Tools;
using Ralvorix.Echo.Server.Domain;
using Ralvorix.Echo.Shared.Tools;
using Ralvorix.Scanning;
using Ralvorix.Scanning.Mac;
using DataSource = Ralvorix.Scanning.Mac.DataSource;

namespace Ralvorix.Echo.Client.BL.Scanning
{
    /// <summary>
    /// Windows implementation of IInventoryComputer. An instance holds only the scan descriptor and
    /// configuration it was built with, and both fields are readonly, so repeated ScanComputer
    /// calls on one instance read the same inputs.
    /// </summary>
    public class WindowsInventoryComputer : IInventoryComputer
    {
        /// <summary>
        /// Basic scan data for the target machine. Its OS flags (IsWin2000, IsVistaOrHigher,
        /// IsWin7OrHigher, IsWin10OrHigher), domain-controller flag, computer name, version fields
        /// and bias decide which queries run, and it is passed into every WMI and registry call.
        /// </summary>
        private readonly WindowsScan _computerScan;
        /// <summary>
        /// Configuration handed on to the software, file, registry, serial-number, monitor,
        /// mapped-drive and browser collectors; none of the WMI Get* methods in this class read it.
        /// </summary>
        private readonly IConfigSettings _configSettings;

        /// <summary>
        /// One static instance shared by all threads and calls; only SectionNeedsUpdate uses it, to
        /// compress the XML it writes to a section's cache file.
        /// </summary>
        private static readonly IFileSystem FileSystem = new FileSystem();

        #region Class methods

        /// <summary>
        /// Stores both dependencies exactly as given, with no null checks, so a missing argument
        /// only shows up once ScanComputer or a Get* method reads it.
        /// </summary>
        public WindowsInventoryComputer(WindowsScan computerScan, IConfigSettings assetconfig)
        {
            _computerScan = computerScan;
            _configSettings = assetconfig;
        }

        /// <summary>
        /// Returns true when the section should be treated as changed and, as a side effect, makes
        /// currentXml the new saved baseline; it returns false only when a saved copy exists and
        /// decodes to exactly the same string. Example: the first call for section "BIOS" finds no
        /// file, writes Inventory\BIOS.db and returns true; a second call with identical XML
        /// returns false; a third call with different XML rewrites the file and returns true.
        /// </summary>
        public static bool SectionNeedsUpdate(string currentXml, string section)
        {
            try
            {
                // The cache folder is named relative to the application base directory, and the
                // file path is built by plain string concatenation, so the section text becomes
                // the file name followed by a .db extension.
                string lastScan = AppDomain.CurrentDomain.BaseDirectory + @"Inventory\";
                string lastScanFile = lastScan + section + ".db";
                if (File.Exists(lastScanFile))
                {
                    // The stored bytes are a compressed stream and are decoded back to text, so
                    // the comparison below is ordinal equality on the whole XML string rather than
                    // on a hash or length.
                    string lastXml = MyStrings.DecodeCompressedStream(new MemoryStream(File.ReadAllBytes(lastScanFile)));
                    if (lastXml == currentXml)
                    {
                        // Nothing has changed since the last save: the file is left untouched and
                        // the caller can skip this section.
                        return false;
                    }
                    else
                    {
                        // The baseline is overwritten before returning true, so the next call
                        // compares against this payload; it moves forward whether or not the
                        // caller goes on to use the data.
                        File.WriteAllBytes(lastScanFile, FileSystem.Zip(currentXml));
                        return true;
                    }
                }
                else
                {
                    // CreateDirectory also succeeds when the folder already exists, so it runs
                    // unconditionally on the first save of any section.
                    Directory.CreateDirectory(lastScan);
                    File.WriteAllBytes(lastScanFile, FileSystem.Zip(currentXml));
                    return true;
                }
            }
            catch (Exception)
            {
                // Any failure to read, decode, create the folder or write is reported as changed,
                // so the section is still processed; in that case the baseline may not have been
                // updated and the next call may report true again.
                return true;
            }
        }

        #endregion

        #region Interface methods

        /// <summary>
        /// Runs every collector and returns one WindowsScanResult. Exceptions from collectors are
        /// caught and logged, so a result object is always returned, but some properties may be
        /// unset or null and some sections may be missing from WmiData. debugLogging reaches only
        /// the software collector.
        /// </summary>
        public IComputerScanResult ScanComputer(DataSource dataSource = null, bool debugLogging = false)
        {
            // BasicScan is set before any collector runs, so it is present even if every collector
            // fails.
            WindowsScanResult scanResult = new WindowsScanResult { BasicScan = _computerScan };

            // Collectors add to this from several threads at once, hence a ConcurrentDictionary.
            // It is used through IDictionary.Add, which throws on a key that is already present,
            // so each Section key must be added by exactly one delegate, including the keys
            // GetHyperV returns.
            IDictionary<Section, List<ScanCollection>> wmiData = new ConcurrentDictionary<Section, List<ScanCollection>>(

            );

            try
            {
                // At most four delegates run at a time. Each delegate writes either its own
                // property of scanResult or its own dictionary key, so no two share a target.
                // Parallel.Invoke returns only after every delegate has finished, normally or by
                // throwing, and gathers failures into one AggregateException, so a single failing
                // collector does not stop the rest and their results are kept.
                Parallel.Invoke(
                new ParallelOptions { MaxDegreeOfParallelism = 4 },
                () => { scanResult.SoftwareList = RegistryConfigManager.GetAllSoftware(_configSettings, _computerScan, debugLogging); },
                () => { scanResult.ScanFileInfo = LSFile.GetFiles(_configSettings); },
                () => { scanResult.RegistryInfo = RegistryConfigManager.GetRegistry(_configSettings, _computerScan); },
                () => { scanResult.SerialNumbers = RegistryConfigManager.GetSerialNumbers(_configSettings, _computerScan); },
                () => { scanResult.Monitors = RegistryConfigManager.GetMonitorSerial(_configSettings, _computerScan); },
                () => { scanResult.MappedDrives = RegistryConfigManager.Getmappeddrives(_configSettings, _computerScan); },
                () => { scanResult.ActiveX = RegistryConfigManager.LSIEActiveX(_configSettings, _computerScan); },
                () => { scanResult.IeExtensions = RegistryConfigManager.LSIEExtensions(_configSettings, _computerScan); },
                () => { scanResult.IeBars = RegistryConfigManager.LSIEBars(_configSettings, _computerScan); },
                () => { scanResult.IeBrowserObjectHelpers = RegistryConfigManager.LSIEBHO(_configSettings, _computerScan); },
                () => { scanResult.UsersInGroup = _computerScan.IsDomainController ? null : WMI.GetTheUsersAndGroups(_computerScan); }, 
                () => { scanResult.SqlServerDatabases = WMI.GetSQLServerDatabases(); },
                () => { scanResult.SharePermissions = WMI.GetSharePermissions(); },
                () => { scanResult.UsbDevices = WMI.GetUSBDevices(); },

                () => { wmiData.Add(Section.PROCESS, GetProcess()); },
                () => { wmiData.Add(Section.MEMORY, GetMemory()); },
                () => { wmiData.Add(Section.MEMORYARRAY, GetMemoryarray()); },
                () => { wmiData.Add(Section.SYSTEMENCLOSURE, GetSystemenClosure()); },
                () => { wmiData.Add(Section.SERVICES, GetServices()); },
                () => { wmiData.Add(Section.DESKTOPMON, GetDesktopMon()); },
                () => { wmiData.Add(Section.DESKTOP, GetDesktop()); },
                () => { wmiData.Add(Section.BASEBOARD, GetBaseBoard()); },
                () => { wmiData.Add(Section.BATTERY, GetBattery()); },
                () => { wmiData.Add(Section.CDROM, GetCdRom()); },
                () => { wmiData.Add(Section.COMPSYSPROD, GetCompSysProd()); },
                () => { wmiData.Add(Section.BIOS, GetBios()); },
                () => { wmiData.Add(Section.BOOTCONFIG, GetBootConfig()); },
                () => { wmiData.Add(Section.BUS, GetBus()); },
                () => { wmiData.Add(Section.NETWORK, GetNetwork()); },
                () => { wmiData.Add(Section.NETWORKADAPTER, GetNetworkAdapter()); },
                () => { wmiData.Add(Section.COMPSYSTEM, GetCompSysteem()); },
                () => {
                    // Group enumeration is skipped on a domain controller, as UsersInGroup is
                    // above; here the GROUPS key is left out of WmiData entirely rather than
                    // stored as null.
                    if (!_computerScan.IsDomainController)
                    {
                        wmiData.Add(Section.GROUPS, GetGroups());
                    }
                },
                () => { wmiData.Add(Section.OS, GetOs()); },
                () => { wmiData.Add(Section.USERS, GetUsers()); },
                () => { wmiData.Add(Section.FLOPPY, GetFloppy()); },
                () => { wmiData.Add(Section.VOLUME, GetVolumes()); },
                () => { wmiData.Add(Section.SHARES, GetShares()); },
                () => {
                    // AUTORUN is added only when the registry check returns true; otherwise the
                    // key is absent from WmiData.
                    if (RegistryConfigManager.CheckAutorun())
                    {
                        wmiData.Add(Section.AUTORUN, GetAutorun());
                    }
                },
                () => { wmiData.Add(Section.HARDDISK, GetHardDisk()); },
                () => { wmiData.Add(Section.PRINTERS, GetPrinters()); },
                () => { wmiData.Add(Section.VIDEOCONTROLLER, GetVideoController()); },
                () => { wmiData.Add(Section.USBCONTROLLER, GetUsbController()); },
                () => { wmiData.Add(Section.TAPE, GetTape()); },
                () => { wmiData.Add(Section.SOUND, GetSound()); },
                () => { wmiData.Add(Section.SERIALPORT, GetSerialPort()); },
                () => { wmiData.Add(Section.SCSI, GetScsi()); },
                () => { wmiData.Add(Section.QUICKFIX, GetQuickFix()); },
                () => { wmiData.Add(Section.POTSMODEM, GetPostModem()); },
                () => { wmiData.Add(Section.PROCESSOR, GetProcessor()); },
                () => { wmiData.Add(Section.PORTCONNECTOR, GetPortConnector()); },
                () => { wmiData.Add(Section.PORTABLEBATTERY, GetPortableBattery()); },
                () => { wmiData.Add(Section.POINTING, GetPointing()); },
                () => { wmiData.Add(Section.PCMCIA, GetPcmCia()); },
                () => { wmiData.Add(Section.PARALLELPORT, GetParallelPort()); },
                () => { wmiData.Add(Section.PAGEFILE, GetPageFile()); },
                () => { wmiData.Add(Section.OSRECOVERY, GetOsRecovery()); },
                () => { wmiData.Add(Section.ONBOARDDEVICE, GetOnboardDevice()); },
                () => { wmiData.Add(Section.NETWORKCLIENT, GetNetworkClient()); },
                () => { wmiData.Add(Section.KEYBOARD, GetKeyboard()); },
                () => { wmiData.Add(Section.INFRARED, GetInfrared()); },
                () => { wmiData.Add(Section.IDECONTROLLER, GetIdeController()); },
                () => { wmiData.Add(Section.DISPLAYCONTRCONF, GetDisplayContrConfig()); },
                () => { wmiData.Add(Section.DISPLAYCONF, GetDisplayConfig()); },
                () => { wmiData.Add(Section.DISKPARTITION, GetDiskPartition()); },
                () => { wmiData.Add(Section.MSSYSTEMINFORMATION, GetSystemInfo()); },
                () => { wmiData.Add(Section.ANTIVIRUS, GetAntivirus()); },
                () => { wmiData.Add(Section.TPM, GetTpm()); },
                () => { wmiData.Add(Section.ENCRYPTABLEVOLUME, GetEncryptableVolum()); },
                () => { wmiData.Add(Section.WINSAT, GetWinSat()); },
                () => { GetHyperV().ToList().ForEach(x => wmiData.Add(x.Key, x.Value)); },
                () => { wmiData.Add(Section.UPTIME, GetUptime()); },
                () => { wmiData.Add(Section.FEATURES, GetFeatures()); },
                () => { wmiData.Add(Section.EVENTLOG, GetEventLogs()); }
                );
            }
            catch (Exception ex)
            {
                // Logs the full exception text, which for Parallel.Invoke is the aggregate of
                // every collector failure; everything the other collectors stored is still
                // returned below.
                Log.Error($"Scanning error: {ex}");
            }

            // Copied into a plain Dictionary only after Parallel.Invoke has returned, so no
            // collector is still writing. Values can be null for sections whose Get* method
            // returns null on this OS, which differs from a key being absent.
            scanResult.WmiData = new Dictionary<Section, List<ScanCollection>>(wmiData);

            return scanResult;
        }
        #endregion Interface Methods
        #region WMI retrieval methods
        /// <summary>
        /// Reads Win32_NTLogEvent entries with eventtype = 1 generated after a cutoff three days
        /// before now. Machines flagged IsWin2000 get null, which is then stored under the EVENTLOG
        /// key.
        /// </summary>
        private List<ScanCollection> GetEventLogs()
        {
            if (!_computerScan.IsWin2000)
            {
                DateTime dt = DateTime.Now;
                // The cutoff is three days back from the local clock time; the machine's bias
                // string supplies the offset suffix when it is formatted.
                DateTime dtPreviousDay = dt.AddDays(-3);
                // The timestamp is placed inside double quotes here, while GetUptime uses single
                // quotes; WQL accepts either delimiter for a string literal.
                return WMI.GetWMI(_computerScan, Section.EVENTLOG, @"root\cimv2", "select Eventcode,Eventtype,Logfile,Message,RecordNumber,Sourcename,TimeGenerated,user from Win32_NTLogEvent where eventtype = 1 and TimeGenerated > \"" + DateToWmiDateEventlog(dtPreviousDay, _computerScan.bias) + "\"");
            }
            return null;
        }

        /// <summary>
        /// Optional features with installstate = 1, queried only when IsWin7OrHigher is set;
        /// otherwise FEATURES is stored as null.
        /// </summary>
        private List<ScanCollection> GetFeatures()
        {
            if (_computerScan.IsWin7OrHigher)
            {
                return WMI.GetWMI(_computerScan, Section.FEATURES, @"root\cimv2", "select caption, name from win32_optionalfeature where installstate = 1");
            }
            return null;
        }

        /// <summary>
        /// Reads System-log entries from the last three days whose event code and source name match
        /// one of the listed pairs, including the Data column. The rows are returned as WMI gives
        /// them, with no further processing here.
        /// </summary>
        private List<ScanCollection> GetUptime()
        {
            DateTime dt = DateTime.Now;
            DateTime dtPreviousDay = dt.AddDays(-3);

            // The runs of spaces inside the literals are only layout within the WQL text. The OR
            // groups sit inside one outer pair of parentheses so the Logfile and TimeGenerated
            // conditions apply to every group.
            return WMI.GetWMI(_computerScan, Section.UPTIME, @"root\cimv2", "select EventCode, Logfile, RecordNumber, TimeGenerated, Data from Win32_NTLogEvent where (((eventcode = '42')" +
                                                                                                      "                                                    and sourcename = 'Microsoft-Windows-Kernel-Power') or " +
                                                                                                      "((eventcode = '1')" +
                                                                                                      "                                                     and sourcename = 'Microsoft-Windows-Power-Troubleshooter') or" +
                                                                                                      " ((eventcode = '6005' or eventcode = '6006' or eventcode = '6008' ) and sourcename = 'eventlog') or" +
                                                                                                      " ((eventcode = '13' or eventcode = '12')" +
                                                                                                      "                              and sourcename = 'Microsoft-Windows-Kernel-General')) and Logfile='System' and TimeGenerated > '" + DateToWmiDateEventlog(dtPreviousDay, _computerScan.bias) + "'");
        }

        /// <summary>
        /// Returns a dictionary rather than a list because it can fill three sections. When the
        /// machine is older than Vista or the probe query is rejected it returns an empty
        /// dictionary, so ScanComputer adds no Hyper-V keys at all.
        /// </summary>
        private Dictionary<Section, List<ScanCollection>> GetHyperV()
        {
            var dictionary = new Dictionary<Section, List<ScanCollection>>();
            // The probe uses the same text as the first query, and its result alone decides
            // whether any of the three root\virtualization queries run.
            if (_computerScan.IsVistaOrHigher && WMI.WMIQueryValid("SELECT elementname,enabledstate,healthstate,name FROM Msvm_ComputerSystem where elementname <> name", @"root\virtualization"))
            {
                // Only Msvm_ComputerSystem rows whose elementname differs from name are kept.
                var resultList = WMI.GetWMI(_computerScan, Section.HyperV, @"root\virtualization", "SELECT elementname,enabledstate,healthstate,name FROM Msvm_ComputerSystem where elementname <> name");
                dictionary.Add(Section.HyperV, resultList);
                // resultList is reassigned for each query, but each Add has already stored the
                // list reference returned by its own query, so earlier entries are not affected.
                resultList = WMI.GetWMI(_computerScan, Section.Msvm_MemorySettingData, @"root\virtualization", "SELECT VirtualQuantity, InstanceID FROM Msvm_MemorySettingData");
                dictionary.Add(Section.Msvm_MemorySettingData, resultList);
                resultList = WMI.GetWMI(_computerScan, Section.Msvm_SyntheticEthernetPortSettingData, @"root\virtualization", "SELECT Address, InstanceID FROM Msvm_SyntheticEthernetPortSettingData");
                dictionary.Add(Section.Msvm_SyntheticEthernetPortSettingData, resultList);
            }
            return dictionary;
        }

        /// <summary>
        /// Only rows with timetaken = 'MostRecentAssessment'; WINSAT is null before Vista.
        /// </summary>
        private List<ScanCollection> GetWinSat()
        {
            if (_computerScan.IsVistaOrHigher)
            {
                return WMI.GetWMI(_computerScan, Section.WINSAT, @"root\cimv2", "select * from win32_winsat where timetaken='MostRecentAssessment'");
            }
            return null;
        }

        /// <summary>
        /// Reads volumes from the MicrosoftVolumeEncryption namespace; null before Vista.
        /// </summary>
        private List<ScanCollection> GetEncryptableVolum()
        {
            if (_computerScan.IsVistaOrHigher)
            {
                return WMI.GetWMI(_computerScan, Section.ENCRYPTABLEVOLUME, @"root\cimv2\Security\MicrosoftVolumeEncryption", "select DeviceID, DriveLetter, ProtectionStatus from Win32_EncryptableVolume");
            }
            return null;
        }

        /// <summary>
        /// Every Win32_TPM column from the MicrosoftTPM namespace; null before Vista.
        /// </summary>
        private List<ScanCollection> GetTpm()
        {
            if (_computerScan.IsVistaOrHigher)
            {
                return WMI.GetWMI(_computerScan, Section.TPM, @"root\cimv2\Security\MicrosoftTPM", "select * from Win32_TPM");
            }
            return null;
        }

        /// <summary>
        /// Both branches fill the same ANTIVIRUS key from different namespaces: from Vista on,
        /// securitycenter2 with displayname, instanceGuid and productstate; before that,
        /// securitycenter with displayname only. Anything reading this section has to allow for the
        /// extra columns being absent.
        /// </summary>
        private List<ScanCollection> GetAntivirus()
        {
            List<ScanCollection> resultList;
            if (_computerScan.IsVistaOrHigher)
            {
                resultList = WMI.GetWMI(_computerScan, Section.ANTIVIRUS, @"root\securitycenter2", "select displayname,instanceGuid, productstate from AntiVirusProduct");
            }
            else
            {
                resultList = WMI.GetWMI(_computerScan, Section.ANTIVIRUS, @"root\securitycenter", "select displayname from AntiVirusProduct");
            }
            return resultList;
        }

        /// <summary>
        /// The only query here against root\wmi rather than root\cimv2.
        /// </summary>
        private List<ScanCollection> GetSystemInfo()
        {
            return WMI.GetWMI(_computerScan, Section.MSSYSTEMINFORMATION, @"root\wmi", "select InstanceName,SystemSKU from MS_SystemInformation");
        }

        private List<ScanCollection> GetDiskPartition()
        {
            return WMI.GetWMI(_computerScan, Section.DISKPARTITION, @"root\cimv2", "select BlockSize,Bootable,BootPartition,DeviceID,DiskIndex,Index,NumberOfBlocks,PrimaryPartition,Size,StartingOffset,Type FROM Win32_DiskPartition");
        }

        private List<ScanCollection> GetDisplayConfig()
        {
            return WMI.GetWMI(_computerScan, Section.DISPLAYCONF, @"root\cimv2", "select BitsPerPel,Caption,DeviceName,DisplayFlags,DisplayFrequency,DriverVersion,LogPixels,PelsHeight,PelsWidth,SpecificationVersion FROM Win32_DisplayConfiguration");
        }

        private List<ScanCollection> GetDisplayContrConfig()
        {
            return WMI.GetWMI(_computerScan, Section.DISPLAYCONTRCONF, @"root\cimv2", "select BitsPerPixel,Caption,ColorPlanes,DeviceEntriesInAColorTable,DeviceSpecificPens,HorizontalResolution,Name,RefreshRate,VerticalResolution,VideoMode FROM Win32_DisplayControllerConfiguration");
        }

        private List<ScanCollection> GetIdeController()
        {
            return WMI.GetWMI(_computerScan, Section.IDECONTROLLER, @"root\cimv2", "select Caption,DeviceID,Manufacturer,ProtocolSupported FROM Win32_IDEController");
        }

        private List<ScanCollection> GetInfrared()
        {
            return WMI.GetWMI(_computerScan, Section.INFRARED, @"root\cimv2", "select Availability,Caption,ConfigManagerErrorCode,ConfigManagerUserConfig,DeviceID,Manufacturer,ProtocolSupported FROM Win32_InfraredDevice");
        }

        private List<ScanCollection> GetKeyboard()
        {
            return WMI.GetWMI(_computerScan, Section.KEYBOARD, @"root\cimv2", "select ConfigManagerErrorCode,ConfigManagerUserConfig,Description,DeviceID,Layout,NumberOfFunctionKeys FROM Win32_Keyboard");
        }

        private List<ScanCollection> GetNetworkClient()
        {
            return WMI.GetWMI(_computerScan, Section.NETWORKCLIENT, @"root\cimv2", "select Caption,Description,Manufacturer,Name FROM Win32_NetworkClient");
        }

        /// <summary>
        /// Onboard devices from Win32_OnBoardDevice, including whether each is Enabled.
        /// </summary>
        private List<ScanCollection> GetOnboardDevice()
        {
            return WMI.GetWMI(_computerScan, Section.ONBOARDDEVICE, @"root\cimv2", "select Description,DeviceType,Enabled,Tag FROM Win32_OnBoardDevice");
        }

        /// <summary>
        /// DebugInfoType and MiniDumpDirectory are requested only on systems not flagged IsWin2000.
        /// </summary>
        private List<ScanCollection> GetOsRecovery()
        {
            List<ScanCollection> resultList;
            if (_computerScan.IsWin2000)
            {
                resultList = WMI.GetWMI(_computerScan, Section.OSRECOVERY, @"root\cimv2", "select AutoReboot,DebugFilePath,KernelDumpOnly,Name,OverwriteExistingDebugFile,SendAdminAlert,WriteDebugInfo,WriteToSystemLog FROM Win32_OSRecoveryConfiguration");
            }
            else
            {
                resultList = WMI.GetWMI(_computerScan, Section.OSRECOVERY, @"root\cimv2", "select AutoReboot,DebugFilePath,DebugInfoType,KernelDumpOnly,MiniDumpDirectory,Name,OverwriteExistingDebugFile,SendAdminAlert,WriteDebugInfo,WriteToSystemLog FROM Win32_OSRecoveryConfiguration");
            }
            return resultList;
        }

        /// <summary>
        /// Page file details from Win32_PageFile, including initial and maximum size.
        /// </summary>
        private List<ScanCollection> GetPageFile()
        {
            return WMI.GetWMI(_computerScan, Section.PAGEFILE, @"root\cimv2", "select Archive,Caption,CreationDate,FileSize,Hidden,InitialSize,InstallDate,LastAccessed,LastModified,MaximumSize,Name,Path,Readable,System,Writeable FROM Win32_PageFile");
        }

        private List<ScanCollection> GetParallelPort()
        {
            return WMI.GetWMI(_computerScan, Section.PARALLELPORT, @"root\cimv2", "select Availability,Caption,ConfigManagerErrorCode,ConfigManagerUserConfig,OSAutoDiscovered,PNPDeviceID,PowerManagementSupported,ProtocolSupported FROM Win32_ParallelPort");
        }

        private List<ScanCollection> GetPcmCia()
        {
            return WMI.GetWMI(_computerScan, Section.PCMCIA, @"root\cimv2", "select Caption,ConfigManagerErrorCode,ConfigManagerUserConfig,DeviceID,Manufacturer,ProtocolSupported FROM Win32_PCMCIAController");
        }

        private List<ScanCollection> GetPointing()
        {
            return WMI.GetWMI(_computerScan, Section.POINTING, @"root\cimv2", "select Caption,DeviceID,DeviceInterface,DoubleSpeedThreshold,Handedness,InfFileName,InfSection,Manufacturer,NumberOfButtons,PointingType,QuadSpeedThreshold FROM Win32_PointingDevice");
        }

        private List<ScanCollection> GetPortableBattery()
        {
            return WMI.GetWMI(_computerScan, Section.PORTABLEBATTERY, @"root\cimv2", "select CapacityMultiplier,Chemistry,DesignCapacity,DesignVoltage,DeviceID,Location,ManufactureDate,Manufacturer,MaxBatteryError,Name,SmartBatteryVersion FROM Win32_PortableBattery");
        }

        private List<ScanCollection> GetPortConnector()
        {
            return WMI.GetWMI(_computerScan, Section.PORTCONNECTOR, @"root\cimv2", "select ConnectorType,ExternalReferenceDesignator,InternalReferenceDesignator,PortType,Tag FROM Win32_PortConnector");
        }

        /// <summary>
        /// Probes whether Win32_Processor accepts NumberOfLogicalProcessors and NumberOfCores. If
        /// it does, both are added to the column list; otherwise the same query runs without them.
        /// Both results go under PROCESSOR, so the row shape depends on the machine.
        /// </summary>
        private List<ScanCollection> GetProcessor()
        {
            if (WMI.WMIQueryValid("select NumberOfLogicalProcessors,NumberOfCores from Win32_Processor", @"root\cimv2"))
            {
                return WMI.GetWMI(_computerScan, Section.PROCESSOR, @"root\cimv2", "select AddressWidth,Architecture,Availability,Caption,CpuStatus,DataWidth,DeviceID,ExtClock,Family,L2CacheSize,L2CacheSpeed,Level,Manufacturer,MaxClockSpeed,Name,NumberOfLogicalProcessors,NumberOfCores,ProcessorId,ProcessorType,Revision,SocketDesignation,Stepping,UniqueId,UpgradeMethod,Version,VoltageCaps FROM Win32_Processor");
            }
            return WMI.GetWMI(_computerScan, Section.PROCESSOR, @"root\cimv2", "select AddressWidth,Architecture,Availability,Caption,CpuStatus,DataWidth,DeviceID,ExtClock,Family,L2CacheSize,L2CacheSpeed,Level,Manufacturer,MaxClockSpeed,Name,ProcessorId,ProcessorType,Revision,SocketDesignation,Stepping,UniqueId,UpgradeMethod,Version,VoltageCaps FROM Win32_Processor");
        }

        private List<ScanCollection> GetPostModem()
        {
            return WMI.GetWMI(_computerScan, Section.POTSMODEM, @"root\cimv2", "select AttachedTo,Caption,CountrySelected,DeviceID,DeviceType,MaxBaudRateToPhone,MaxBaudRateToSerialPort,ModemInfPath,ModemInfSection,ProviderName FROM Win32_POTSModem");
        }

        /// <summary>
        /// Installed updates from Win32_QuickFixEngineering, each with HotFixID and InstalledOn as
        /// WMI reports them.
        /// </summary>
        private List<ScanCollection> GetQuickFix()
        {
            return WMI.GetWMI(_computerScan, Section.QUICKFIX, @"root\cimv2", "select Description,FixComments,HotFixID,InstalledBy,InstalledOn,ServicePackInEffect FROM Win32_QuickFixEngineering");
        }

        private List<ScanCollection> GetScsi()
        {
            return WMI.GetWMI(_computerScan, Section.SCSI, @"root\cimv2", "select Availability,Caption,DeviceID,DriverName,Manufacturer,ProtocolSupported FROM Win32_SCSIController");
        }

        private List<ScanCollection> GetSerialPort()
        {
            return WMI.GetWMI(_computerScan, Section.SERIALPORT, @"root\cimv2", "select Availability,Binary,Caption,DeviceID,MaxBaudRate,MaximumInputBufferSize,MaximumOutputBufferSize,OSAutoDiscovered,PNPDeviceID,ProviderType FROM Win32_SerialPort");
        }

        private List<ScanCollection> GetSound()
        {
            return WMI.GetWMI(_computerScan, Section.SOUND, @"root\cimv2", "select Caption,DeviceID,Manufacturer FROM Win32_SoundDevice");
        }

        private List<ScanCollection> GetTape()
        {
            return WMI.GetWMI(_computerScan, Section.TAPE, @"root\cimv2", "select Availability,Capabilities,Caption,Compression,DefaultBlockSize,DeviceID,Manufacturer,MaxBlockSize,MaxMediaSize,MaxPartitionCount,MediaType,MinBlockSize,NeedsCleaning,NumberOfMediaSupported,Padding FROM Win32_TapeDrive");
        }

        private List<ScanCollection> GetUsbController()
        {
            return WMI.GetWMI(_computerScan, Section.USBCONTROLLER, @"root\cimv2", "select Caption,DeviceID,Manufacturer,ProtocolSupported FROM Win32_USBController");
        }

        private List<ScanCollection> GetVideoController()
        {
            return WMI.GetWMI(_computerScan, Section.VIDEOCONTROLLER, @"root\cimv2", "select AdapterCompatibility,AdapterRAM,Availability,Caption,CurrentBitsPerPixel,CurrentHorizontalResolution,CurrentNumberOfColors,CurrentRefreshRate,CurrentScanMode,CurrentVerticalResolution,DeviceID,DeviceSpecificPens,DriverVersion,InfFilename,InfSection,InstalledDisplayDrivers,MaxRefreshRate,MinRefreshRate,Monochrome,NumberOfColorPlanes,PNPDeviceID,VideoArchitecture,VideoMemoryType,VideoModeDescription,VideoProcessor FROM Win32_VideoController");
        }

        /// <summary>
        /// When IsWin2000 is set, Comment, EnableBIDI, Local and NETWORK are left out of the column
        /// list.
        /// </summary>
        private List<ScanCollection> GetPrinters()
        {
            List<ScanCollection> resultList;
            if (_computerScan.IsWin2000)
            {
                resultList = WMI.GetWMI(_computerScan, Section.PRINTERS, @"root\cimv2", "select Capabilitydescriptions,Caption,DeviceID,Horizontalresolution,Location,Portname,Printjobdatatype,Printprocessor,Sharename,Status,verticalresolution FROM Win32_Printer");
            }
            else
            {
                resultList = WMI.GetWMI(_computerScan, Section.PRINTERS, @"root\cimv2", "select Capabilitydescriptions,Caption,Comment,DeviceID,EnableBIDI,Horizontalresolution,Local,Location,NETWORK,Portname,Printjobdatatype,Printprocessor,Sharename,Status,verticalresolution FROM Win32_Printer");
            }
            return resultList;
        }

        /// <summary>
        /// Logical disks from Win32_LogicalDisk are stored under HARDDISK; physical drives are read
        /// by GetFloppy.
        /// </summary>
        private List<ScanCollection> GetHardDisk()
        {
            return WMI.GetWMI(_computerScan, Section.HARDDISK, @"root\cimv2", "select Caption,Compressed,Description,DeviceID,DriveType,FileSystem,Freespace,Size,Volumename,Volumeserialnumber FROM Win32_LogicalDisk");
        }

        /// <summary>
        /// Startup commands, excluding any whose command is exactly desktop.ini.
        /// </summary>
        private List<ScanCollection> GetAutorun()
        {
            return WMI.GetWMI(_computerScan, Section.AUTORUN, @"root\cimv2", "select Caption,Command,Location,Name,User FROM Win32_StartupCommand where command <> \"desktop.ini\"");
        }

        /// <summary>
        /// Every row Win32_Share returns, with no filter.
        /// </summary>
        private List<ScanCollection> GetShares()
        {
            return WMI.GetWMI(_computerScan, Section.SHARES, @"root\cimv2", "select Caption,Name,Path,Type FROM Win32_Share");
        }

        /// <summary>
        /// Stores every Win32_DiskDrive row under the FLOPPY key. From Vista on, FirmwareRevision
        /// and SerialNumber are added to the columns.
        /// </summary>
        private List<ScanCollection> GetFloppy()
        {
            if (_computerScan.IsVistaOrHigher)
            {
                return WMI.GetWMI(_computerScan, Section.FLOPPY, @"root\cimv2", "select bytespersector,Description,InterfaceType,Manufacturer,Model,Name,Partitions,PNPDeviceID,Sectorspertrack,Size,Totalcylinders,Totalheads,Totalsectors,Totaltracks,TracksperCylinder,DeviceID,FirmwareRevision,SerialNumber,status FROM Win32_DiskDrive");
            }
            return WMI.GetWMI(_computerScan, Section.FLOPPY, @"root\cimv2", "select bytespersector,Description,InterfaceType,Manufacturer,Model,Name,Partitions,PNPDeviceID,Sectorspertrack,Size,Totalcylinders,Totalheads,Totalsectors,Totaltracks,TracksperCylinder,DeviceID,status FROM Win32_DiskDrive");
        }

        /// <summary>
        /// Before Vista the VOLUME value is an empty list rather than null, unlike most
        /// version-gated sections here.
        /// </summary>
        private List<ScanCollection> GetVolumes()
        {
            if (_computerScan.IsVistaOrHigher)
            {
                return WMI.GetWMI(_computerScan, Section.VOLUME, @"root\cimv2", "select Automount,BlockSize,Capacity ,Compressed ,DeviceID,DirtyBitSet ,DriveLetter ,DriveType,ErrorCleared,ErrorDescription,ErrorMethodology,FileSystem,FreeSpace,IndexingEnabled,Label,Name,PageFilePresent,SupportsDiskQuotas,SupportsFileBasedCompression from win32_volume");
            }
            return new List<ScanCollection>();
        }

        /// <summary>
        /// Both branches keep only accounts whose Domain equals the computer name, which is
        /// inserted inside double quotes; only the non-Win2000 branch also reads LocalAccount.
        /// </summary>
        private List<ScanCollection> GetUsers()
        {
            if (_computerScan.IsWin2000)
            {
                return WMI.GetWMI(_computerScan, Section.USERS, @"root\cimv2",
                    "SELECT AccountType,Caption,Description,Disabled,Domain,Fullname,Lockout,Name,PasswordChangeable,PasswordExpires,PasswordRequired,SID,SIDType,Status from Win32_UserAccount where domain = \"" +
                    _computerScan.Computername + "\"");
            }
            return WMI.GetWMI(_computerScan, Section.USERS, @"root\cimv2",
                "SELECT AccountType,Caption,Description,Disabled,Domain,Fullname,LocalAccount,Lockout,Name,PasswordChangeable,PasswordExpires,PasswordRequired,SID,SIDType,Status from Win32_UserAccount where domain = \"" +
                _computerScan.Computername + "\"");
        }

        /// <summary>
        /// Three column sets for Win32_OperatingSystem: the shortest when IsWin2000 is set, a
        /// middle set without the DataExecutionPrevention columns for the version combinations
        /// matched below, and the full set for everything else.
        /// </summary>
        private List<ScanCollection> GetOs()
        {
            if (_computerScan.IsWin2000)
            {
                return WMI.GetWMI(_computerScan, Section.OS, @"root\cimv2", "SELECT Bootdevice,BuildNumber,BuildType,Caption,Codeset,Countrycode,CSDVersion,Currenttimezone,Debug,Description,ForegroundApplicationBoost,InstallDate,MaxProcessMemorySize,NumberOfLicensedUsers,Organization,OSLanguage,OSProductSuite,OSType,PlusProductID,PlusVersionNumber,RegisteredUser,SerialNumber,ServicePackMajorVersion,ServicePackMinorVersion,SizeStoredInPagingFiles,Status,SystemDevice,SystemDirectory,TotalSwapSpaceSize,TotalVirtualMemorysize,TotalVisibleMemorySize,Version,WindowsDirectory FROM Win32_OperatingSystem");
            }
            // && binds tighter than ||, so this is three alternatives: version "5.2.3790" with
            // product type under 2 and service pack under 2; the same version with product type
            // over 1 and service pack under 1; or "5.1.2600" with product type under 2 and service
            // pack under 2. Example: "5.2.3790", product type 3, service pack 0 matches the second
            // case; with service pack 1 nothing matches and the full query runs.
            if (_computerScan.Windowsversion == "5.2.3790" && _computerScan.WindowsProducttype < 2 && _computerScan.WindowsServicepack < 2 || (_computerScan.Windowsversion == "5.2.3790" && _computerScan.WindowsProducttype > 1 && _computerScan.WindowsServicepack < 1 || _computerScan.Windowsversion == "5.1.2600" && _computerScan.WindowsProducttype < 2 && _computerScan.WindowsServicepack < 2))
            {
                return WMI.GetWMI(_computerScan, Section.OS, @"root\cimv2", "SELECT Bootdevice,BuildNumber,BuildType,Caption,Codeset,Countrycode,CSDVersion,Currenttimezone,Debug,Description,EncryptionLevel,ForegroundApplicationBoost,InstallDate,LargeSystemCache,MaxProcessMemorySize,NumberOfLicensedUsers,Organization,OSLanguage,OSProductSuite,OSType,OtherTypeDescription,PlusProductID,PlusVersionNumber,ProductType,RegisteredUser,SerialNumber,ServicePackMajorVersion,ServicePackMinorVersion,SizeStoredInPagingFiles,Status,Suitemask,SystemDevice,SystemDirectory,SystemDrive,TotalVirtualMemorysize,TotalVisibleMemorySize,Version,WindowsDirectory FROM Win32_OperatingSystem");
            }
            return WMI.GetWMI(_computerScan, Section.OS, @"root\cimv2", "SELECT Bootdevice,BuildNumber,BuildType,Caption,Codeset,Countrycode,CSDVersion,Currenttimezone,DataExecutionPrevention_32BitApplications,DataExecutionPrevention_Available,DataExecutionPrevention_Drivers,DataExecutionPrevention_Supportpolicy,Debug,Description,EncryptionLevel,ForegroundApplicationBoost,InstallDate,LargeSystemCache,MaxProcessMemorySize,NumberOfLicensedUsers,Organization,OSLanguage,OSProductSuite,OSType,OtherTypeDescription,PlusProductID,PlusVersionNumber,ProductType,RegisteredUser,SerialNumber,ServicePackMajorVersion,ServicePackMinorVersion,SizeStoredInPagingFiles,Status,Suitemask,SystemDevice,SystemDirectory,SystemDrive,TotalVirtualMemorysize,TotalVisibleMemorySize,Version,WindowsDirectory FROM Win32_OperatingSystem");
        }

        /// <summary>
        /// Groups whose Domain equals the computer name; LocalAccount is requested only when
        /// IsWin2000 is not set. ScanComputer never calls this on a domain controller.
        /// </summary>
        private List<ScanCollection> GetGroups()
        {
            if (_computerScan.IsWin2000)
            {
                return WMI.GetWMI(_computerScan, Section.GROUPS, @"root\cimv2",
                    "SELECT Caption,Description,Domain,Name,SID from Win32_Group where domain = \"" +
                    _computerScan.Computername + "\"");
            }
            return WMI.GetWMI(_computerScan, Section.GROUPS, @"root\cimv2",
                "SELECT Caption,Description,LocalAccount,Domain,Name,SID from Win32_Group where domain = \"" +
                _computerScan.Computername + "\"");
        }

        /// <summary>
        /// Chooses one of three Win32_ComputerSystem column sets: the IsWin2000 check comes first,
        /// then a probe for NumberOfLogicalProcessors. The fallback still has
        /// EnableDaylightSavingsTime and PartOfDomain but lacks the probed column.
        /// </summary>
        private List<ScanCollection> GetCompSysteem()
        {
            if (_computerScan.IsWin2000)
            {

                return WMI.GetWMI(_computerScan, Section.COMPSYSTEM, @"root\cimv2", "SELECT AdminPasswordStatus,AutomaticResetBootOption,AutomaticResetCapability,BootOptionOnLimit,BootoptionOnWatchDog,BootRomSupported,BootupState,ChassisBootupState,CurrentTimeZone,DaylightInEffect,Description,Domain,Domainrole,FrontPanelResetStatus,Infraredsupported,KeyboardPasswordStatus,Manufacturer,Name,Model,NetworkServerModeEnabled,NumberOfProcessors,PauseAfterReset,PowerOnPasswordStatus,Powerstate,PowerSupplyState,PrimaryOwnerName,ResetCapability,ResetCount,Resetlimit,Roles,Status,SystemStartupDelay,SystemStartupOptions,SystemStartupSetting,SystemType,ThermalState,TotalPhysicalMemory,Wakeuptype FROM Win32_ComputerSystem");
            }
            // The probe result only decides which column list the query below uses; both outcomes
            // store rows under COMPSYSTEM.
            if (WMI.WMIQueryValid("select NumberOfLogicalProcessors from Win32_ComputerSystem", @"root\cimv2"))
            {
                return WMI.GetWMI(_computerScan, Section.COMPSYSTEM, @"root\cimv2", "SELECT AdminPasswordStatus,AutomaticResetBootOption,AutomaticResetCapability,BootOptionOnLimit,BootoptionOnWatchDog,BootRomSupported,BootupState,ChassisBootupState,CurrentTimeZone,DaylightInEffect,Description,Domain,Domainrole,EnableDaylightSavingsTime,FrontPanelResetStatus,Infraredsupported,KeyboardPasswordStatus,Manufacturer,Name,Model,NetworkServerModeEnabled,NumberOfProcessors,NumberOfLogicalProcessors,PartOfDomain,PauseAfterReset,PowerOnPasswordStatus,Powerstate,PowerSupplyState,PrimaryOwnerName,ResetCapability,ResetCount,Resetlimit,Roles,Status,SystemStartupDelay,SystemStartupOptions,SystemStartupSetting,SystemType,ThermalState,TotalPhysicalMemory,Wakeuptype FROM Win32_ComputerSystem");
            }
            return WMI.GetWMI(_computerScan, Section.COMPSYSTEM, @"root\cimv2", "SELECT AdminPasswordStatus,AutomaticResetBootOption,AutomaticResetCapability,BootOptionOnLimit,BootoptionOnWatchDog,BootRomSupported,BootupState,ChassisBootupState,CurrentTimeZone,DaylightInEffect,Description,Domain,Domainrole,EnableDaylightSavingsTime,FrontPanelResetStatus,Infraredsupported,KeyboardPasswordStatus,Manufacturer,Name,Model,NetworkServerModeEnabled,NumberOfProcessors,PartOfDomain,PauseAfterReset,PowerOnPasswordStatus,Powerstate,PowerSupplyState,PrimaryOwnerName,ResetCapability,ResetCount,Resetlimit,Roles,Status,SystemStartupDelay,SystemStartupOptions,SystemStartupSetting,SystemType,ThermalState,TotalPhysicalMemory,Wakeuptype FROM Win32_ComputerSystem");
        }

        /// <summary>
        /// Three tiers, checked newest first. From Vista on, only physical adapters are read,
        /// excluding Microsoft-made ones unless their PNPDeviceID starts with VMBUS\. On older
        /// systems not flagged IsWin2000, adapters made by Microsoft or with a ROOT\ PNPDeviceID
        /// are dropped. IsWin2000 machines get null.
        /// </summary>
        private List<ScanCollection> GetNetworkAdapter()
        {
            if (_computerScan.IsVistaOrHigher)
            {
                // Each \\\\ in the C# literal becomes \\ in the query text, which WQL reads as a
                // single backslash inside the LIKE pattern.
                return WMI.GetWMI(_computerScan, Section.NETWORKADAPTER, @"root\cimv2", "select DeviceID,MACAddress,Manufacturer,Name,NetConnectionID,NetEnabled,Speed from Win32_NetworkAdapter where physicaladapter=true and (Manufacturer != 'Microsoft' or PNPdeviceID like 'VMBUS\\\\%')");
            }
            if (!_computerScan.IsWin2000)
            {
                return WMI.GetWMI(_computerScan, Section.NETWORKADAPTER, @"root\cimv2", "select DeviceID,MACAddress,Manufacturer,Name,NetConnectionID,Speed FROM Win32_NetworkAdapter WHERE Manufacturer != 'Microsoft' AND NOT PNPDeviceID LIKE 'ROOT\\\\%'");
            }
            return null;
        }

        /// <summary>
        /// Configuration for every adapter, with no filter. The non-Win2000 list adds
        /// DomainDNSRegistrationEnabled, FullDNSRegistrationEnabled, IPConnectionMetric and
        /// TcpipNetbiosOptions.
        /// </summary>
        private List<ScanCollection> GetNetwork()
        {
            List<ScanCollection> resultList;
            if (_computerScan.IsWin2000)
            {
                resultList = WMI.GetWMI(_computerScan, Section.NETWORK, @"root\cimv2", "select Databasepath,DefaultIPGateway,Description,DHCPenabled,DHCPserver,DNSDomain,DNSDomainSuffixSearchOrder,DNSEnabledForWinsResolution,DNSHostname,DNSServerSearchOrder,Index,GatewayCostMetric,IPAddress,IPEnabled,IPFiltersecurityEnabled,IPPortSecurityEnabled,IPSecPermitIPProtocols,IPSecPermitTCPPorts,IPSubnet,MACaddress,ServiceName,SettingID,WINSEnableLMHostsLookup,WINSPrimaryserver,WINSScopeID,WINSSecondaryserver from Win32_NetworkAdapterConfiguration");
            }
            else
            {
                resultList = WMI.GetWMI(_computerScan, Section.NETWORK, @"root\cimv2", "select Databasepath,DefaultIPGateway,Description,DHCPenabled,DHCPserver,DNSDomain,DNSDomainSuffixSearchOrder,DNSEnabledForWinsResolution,DNSHostname,DNSServerSearchOrder,DomainDNSRegistrationEnabled,FullDNSRegistrationEnabled,Index,GatewayCostMetric,IPAddress,IPConnectionMetric,IPEnabled,IPFiltersecurityEnabled,IPPortSecurityEnabled,IPSecPermitIPProtocols,IPSecPermitTCPPorts,IPSubnet,MACaddress,ServiceName,SettingID,TcpipNetbiosOptions,WINSEnableLMHostsLookup,WINSPrimaryserver,WINSScopeID,WINSSecondaryserver from Win32_NetworkAdapterConfiguration");
            }
            return resultList;
        }

        private List<ScanCollection> GetBus()
        {
            return WMI.GetWMI(_computerScan, Section.BUS, @"root\cimv2", "select BusNum,BusType,DeviceID,PNPDeviceID FROM Win32_Bus");
        }

        private List<ScanCollection> GetBootConfig()
        {
            return WMI.GetWMI(_computerScan, Section.BOOTCONFIG, @"root\cimv2", "select BootDirectory,Caption,Name,ConfigurationPath,ScratchDirectory,TempDirectory FROM Win32_BootConfiguration");
        }

        /// <summary>
        /// The non-Win2000 branch adds BIOSVersion to the column list; both branches store their
        /// rows under BIOS.
        /// </summary>
        private List<ScanCollection> GetBios()
        {
            List<ScanCollection> resultList;
            if (_computerScan.IsWin2000)
            {
                resultList = WMI.GetWMI(_computerScan, Section.BIOS, @"root\cimv2", "select BiosCharacteristics,Caption,CurrentLanguage,InstallableLanguages,Manufacturer,Name,PrimaryBIOS,ReleaseDate,SerialNumber,SMBIOSBIOSVersion,SMBIOSMajorVersion,SMBIOSMinorVersion,SMBIOSPresent,SoftwareElementID,SoftwareElementState,Status,TargetOperatingSystem,Version FROM Win32_Bios");
            }
            else
            {
                resultList = WMI.GetWMI(_computerScan, Section.BIOS, @"root\cimv2", "select BiosCharacteristics,BIOSVersion,Caption,CurrentLanguage,InstallableLanguages,Name,Manufacturer,PrimaryBIOS,ReleaseDate,SerialNumber,SMBIOSBIOSVersion,SMBIOSMajorVersion,SMBIOSMinorVersion,SMBIOSPresent,SoftwareElementID,SoftwareElementState,Status,TargetOperatingSystem,Version FROM Win32_Bios");
            }
            return resultList;
        }

        private List<ScanCollection> GetCompSysProd()
        {
            return WMI.GetWMI(_computerScan, Section.COMPSYSPROD, @"root\cimv2", "select IdentifyingNumber,Name,UUID,Vendor,Version FROM Win32_ComputerSystemProduct");
        }

        private List<ScanCollection> GetCdRom()
        {
            return WMI.GetWMI(_computerScan, Section.CDROM, @"root\cimv2", "select Capabilities,Caption,DeviceID,Drive,Manufacturer,SCSIBus,SCSILogicalUnit,SCSIPort,SCSITargetId,Status FROM Win32_CDROMDrive");
        }

        private List<ScanCollection> GetBattery()
        {
            return WMI.GetWMI(_computerScan, Section.BATTERY, @"root\cimv2", "select Availability,BatteryStatus,Chemistry,DesignCapacity,DeviceID,Name,PowerManagementCapabilities,PowerManagementSupported,SmartBatteryVersion,Status FROM Win32_Battery");
        }

        private List<ScanCollection> GetBaseBoard()
        {
            return WMI.GetWMI(_computerScan, Section.BASEBOARD, @"root\cimv2", "select ConfigOptions,HostingBoard,Manufacturer,PoweredOn,Product,SerialNumber,Tag,Version FROM Win32_BaseBoard");
        }

        private List<ScanCollection> GetDesktop()
        {
            return WMI.GetWMI(_computerScan, Section.DESKTOP, @"root\cimv2", "select BorderWidth,CoolSwitch,CursorBlinkRate,DragFullWindows,GridGranularity,IconSpacing,IconTitleFaceName,IconTitleSize,IconTitleWrap,Name,Pattern,ScreenSaverActive,ScreenSaverExecutable,ScreenSaverSecure,ScreenSaverTimeout,Wallpaper,WallpaperStretched,WallpaperTiled FROM Win32_Desktop");
        }

        private List<ScanCollection> GetDesktopMon()
        {
            return WMI.GetWMI(_computerScan, Section.DESKTOPMON, @"root\cimv2", "select Availability,Caption,DeviceID,MonitorManufacturer,PixelsPerXLogicalInch,PixelsPerYLogicalInch,PNPDeviceID,ScreenHeight,ScreenWidth FROM Win32_DesktopMonitor");
        }

        /// <summary>
        /// All services regardless of state; both State and Startmode are read for each service.
        /// </summary>
        private List<ScanCollection> GetServices()
        {
            return WMI.GetWMI(_computerScan, Section.SERVICES, @"root\cimv2", "select Acceptpause,Acceptstop,Caption,Desktopinteract,Name,Pathname,Started,Startmode,Startname,State from Win32_Service");
        }

        private List<ScanCollection> GetSystemenClosure()
        {
            return WMI.GetWMI(_computerScan, Section.SYSTEMENCLOSURE, @"root\cimv2", "select ChassisTypes,LockPresent,Manufacturer,SecurityStatus,SerialNumber,SMBIOSAssetTag,Tag,Version from Win32_SystemEnclosure");
        }

        private List<ScanCollection> GetMemoryarray()
        {
            return WMI.GetWMI(_computerScan, Section.MEMORYARRAY, @"root\cimv2", "select Location,MaxCapacity,MemoryDevices,MemoryErrorCorrection,Tag,Use FROM Win32_PhysicalMemoryArray");
        }

        /// <summary>
        /// Windows 10 or later adds ConfiguredClockSpeed and ConfiguredVoltage to the
        /// physical-memory columns.
        /// </summary>
        private List<ScanCollection> GetMemory()
        {
            if (_computerScan.IsWin10OrHigher)
            {
                return WMI.GetWMI(_computerScan, Section.MEMORY, @"root\cimv2", "select Capacity,DataWidth,DeviceLocator,FormFactor,InterleaveDataDepth,InterleavePosition,MemoryType,PositionInRow,Speed,TotalWidth,TypeDetail,Manufacturer,PartNumber,SerialNumber,SKU,ConfiguredClockSpeed,ConfiguredVoltage FROM Win32_PhysicalMemory");
            }
            return WMI.GetWMI(_computerScan, Section.MEMORY, @"root\cimv2", "select Capacity,DataWidth,DeviceLocator,FormFactor,InterleaveDataDepth,InterleavePosition,MemoryType,PositionInRow,Speed,TotalWidth,TypeDetail,Manufacturer,PartNumber,SerialNumber,SKU FROM Win32_PhysicalMemory");
        }

        /// <summary>
        /// Handle is requested only when IsWin2000 is not set.
        /// </summary>
        private List<ScanCollection> GetProcess()
        {
            if (_computerScan.IsWin2000)
            {
                return WMI.GetWMI(_computerScan, Section.PROCESS, @"root\cimv2", "select Caption,ExecutablePath,Threadcount,Priority FROM Win32_Process");

            }
            return WMI.GetWMI(_computerScan, Section.PROCESS, @"root\cimv2", "select Caption,ExecutablePath,Threadcount,Handle,Priority FROM Win32_Process");
        }
        #endregion WMI retrieval methods

        /// <summary>
        /// Convert a datetime and a timezone-offset into a WMI datetime-string
        /// </summary>
        /// <param name="localTime">The local time to convert</param>
        /// <param name="offset">The timediffference in minutes from GMT or other reference-time</param>
        /// <returns>a WMI-time-date string</returns>
        public static string DateToWmiDateEventlog(DateTime localTime, string offset)
        {
            // Formats the local clock time as fourteen digits plus a zero six-digit fraction. The
            // time is not converted to UTC; the offset suffix added below states which zone it
            // belongs to.
            string wmiTime = localTime.ToString("yyyyMMddHHmmss") + ".000000";
            // An empty offset counts as zero. Any other text, including a leading + or -, is kept
            // as is and must parse as an Int32 on the next line.
            string relOffset = offset != ""
                ? offset
                : "000";

            // The sign comes from the parsed value: positive gives +, while zero or negative gives
            // -. Example: "60" gives +, "-120" gives -, and "000" gives -.
            if (Int32.Parse(relOffset) > 0) wmiTime = wmiTime + "+";
            else wmiTime = wmiTime + "-";
            // An explicit sign is stripped so that only digits are padded; the sign has already
            // been written from the parsed value.
            if (relOffset.Substring(0, 1) == "+" || relOffset.Substring(0, 1) == "-") relOffset = relOffset.Substring(1);
            // Left-pads with zeros to three characters: "60" (length 2) gets one 0, "5" gets two,
            // and "120" gets none. Values longer than three digits are appended unpadded.
            for (int i = relOffset.Length; i <= 2; i++)
            {
                wmiTime = wmiTime + "0";
            }
            wmiTime = wmiTime + relOffset;
            relOffset = null;

            // Example results: offset "60" gives yyyyMMddHHmmss.000000+060, offset "-120" gives
            // yyyyMMddHHmmss.000000-120, and an empty offset gives yyyyMMddHHmmss.000000-000.
            return wmiTime;
        }
    }
}
