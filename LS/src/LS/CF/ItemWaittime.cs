/*
 * Fills a caller-supplied dictionary with a fixed catalogue of scan items, then replaces the
 * caller's table with every row of tsysWaittime sorted by CFGname. Each dictionary value is a
 * four-string array holding a display description, a WMI class name, a reference to that class's
 * documentation, and a flag that is always "0" or "1". Items that are not plain WMI class scans
 * leave the class name and reference as empty strings. The dictionary is filled first and the
 * database is read last, so a failure while adding leaves waittime as it was.
 */
using System.Collections.Generic;

namespace LS.CF
{
    /// <summary>
    /// CF ItemWaittime
    /// </summary>
    public static class ItemWaittime
    {
        /// <summary>
        /// ItemWaittime load
        /// </summary>
        /// <param name="waittime">Waittime</param>
        /// <param name="waitinfo">WaitterInfo</param>
        public static void Load(ref System.Data.DataTable waittime, ref Dictionary<string, string[]> waitinfo)
        {

            // Every entry follows the same layout: description, class name, reference, flag.
            // Nothing in this method reads the flag, so its effect is decided by whatever consumes
            // the dictionary.
            waitinfo.Add("PROCESS", new[] { "win32_process class scanning", "Win32_Process", "http://msdn.microsoft.com/en-us/library/aa394372%28v=VS.85%29.aspx", "0" });
            // The class-name prefix is written as both Win32_ and win32_ across entries. WMI class
            // names are case-insensitive, so both spellings name the same class, but an ordinal
            // string comparison on the second element would treat them as different.
            waitinfo.Add("VIDEOCONTROLLER", new[] { "win32_VideoController class scanning", "Win32_VideoController", "http://msdn.microsoft.com/en-us/library/aa394512%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("USERS", new[] { "Win32_UserAccount class scanning", "win32_UserAccount", "http://msdn.microsoft.com/en-us/library/aa394507%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("USBCONTROLLER", new[] { "Win32_USBController class scanning", "win32_USBController", "http://msdn.microsoft.com/en-us/library/aa394504%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("TAPE", new[] { "Win32_TapeDrive class scanning", "win32_TapeDrive", "http://msdn.microsoft.com/en-us/library/aa394491%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("SYSTEMENCLOSURE", new[] { "Win32_SystemEnclosure class scanning", "win32_SystemEnclosure", "http://msdn.microsoft.com/en-us/library/aa394474%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("AUTORUN", new[] { "Win32_StartupCommand class scanning", "win32_StartupCommand", "http://msdn.microsoft.com/en-us/library/aa394464%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("SOUND", new[] { "Win32_SoundDevice class scanning", "win32_SoundDevice", "http://msdn.microsoft.com/en-us/library/aa394463%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("SHARES", new[] { "Win32_Share class scanning", "win32_Share", "http://msdn.microsoft.com/en-us/library/aa394435%28v=VS.85%29.aspx", "1" });
            // Up to NETWORKADAPTER, the entries flagged "0" are PROCESS, SERVICES, PROXY,
            // EVENTLOG, HARDDISK, ENVIRONMENT, DESKTOP and NETWORKADAPTER. Every other entry in
            // that stretch is "1".
            waitinfo.Add("SERVICES", new[] { "Win32_Service class scanning", "win32_Service", "http://msdn.microsoft.com/en-us/library/aa394418%28v=VS.85%29.aspx", "0" });
            waitinfo.Add("SERIALPORT", new[] { "Win32_SerialPort class scanning", "win32_SerialPort", "http://msdn.microsoft.com/en-us/library/aa394413%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("SCSI", new[] { "Win32_SCSIController class scanning", "win32_SCSIController", "http://msdn.microsoft.com/en-us/library/aa394400%28v=VS.85%29.aspx", "1" });
            // Keys are short codes rather than class names; QUICKFIX, for example, maps to
            // Win32_QuickFixEngineering. A lookup must use the key as written here, and whether
            // case matters depends on the comparer the caller built the dictionary with.
            waitinfo.Add("QUICKFIX", new[] { "Win32_QuickFixEngineering class scanning", "win32_QuickfixEngineering", "http://msdn.microsoft.com/en-us/library/aa394391%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("PROXY", new[] { "Win32_Proxy class scanning", "win32_Proxy", "http://msdn.microsoft.com/en-us/library/aa394389%28v=VS.85%29.aspx", "0" });
            waitinfo.Add("PROCESSOR", new[] { "Win32_Processor class scanning", "win32_Processor", "http://msdn.microsoft.com/en-us/library/aa394373%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("PRINTERS", new[] { "Win32_Printer class scanning", "win32_Printer", "http://msdn.microsoft.com/en-us/library/aa394363%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("PORTABLEBATTERY", new[] { "Win32_PortableBattery class scanning", "win32_PortableBattery", "http://msdn.microsoft.com/en-us/library/aa394357%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("PORTCONNECTOR", new[] { "Win32_Portconnector class scanning", "win32_PortConnector", "http://msdn.microsoft.com/en-us/library/aa394358%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("POINTING", new[] { "Win32_PointingDevice class scanning", "win32_PointingDevice", "http://msdn.microsoft.com/en-us/library/aa394356%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("MEMORYARRAY", new[] { "Win32_PhysicalMemoryArray class scanning", "win32_PhysicalMemoryArray", "http://msdn.microsoft.com/en-us/library/aa394348%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("MEMORY", new[] { "Win32_PhysicalMemory class scanning", "win32_PhysicalMemory", "http://msdn.microsoft.com/en-us/library/aa394347%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("PAGEFILE", new[] { "Win32_PageFile class scanning", "win32_PageFile", " http://msdn.microsoft.com/en-us/library/aa394243%28v=vs.85%29.aspx", "1" });
            waitinfo.Add("PARALLELPORT", new[] { "Win32_ParallelPort class scanning", "win32_ParallelPort", "http://msdn.microsoft.com/en-us/library/aa394247%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("POTSMODEM", new[] { "Win32_POTSModem class scanning", "win32_POTSModem", "http://msdn.microsoft.com/en-us/library/aa394360%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("PCMCIA", new[] { "Win32_PCMCIAController class scanning", "win32_PCMCIAController", "http://msdn.microsoft.com/en-us/library/aa394251%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("OS", new[] { "Win32_Operatingsystem class scanning", "win32_Operatingsystem", "http://msdn.microsoft.com/en-us/library/aa394239%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("ONBOARDDEVICE", new[] { "Win32_OnBoardDevice class scanning", "win32_OnboardDevice", "http://msdn.microsoft.com/en-us/library/aa394238%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("OSRECOVERY", new[] { "Win32_OSRecoveryConfiguration class scanning", "win32_OSRecoveryconfiguration", "http://msdn.microsoft.com/en-us/library/aa394242%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("NETWORKCLIENT", new[] { "Win32_NetworkClient class scanning", "win32_NetworkClient", "http://msdn.microsoft.com/en-us/library/aa394219%28v=VS.85%29.aspx", "1" });
            // NETWORK targets Win32_NetworkAdapterConfiguration, while the separate NETWORKADAPTER
            // entry further down targets Win32_NetworkAdapter. The two keys name different classes
            // and are not interchangeable.
            waitinfo.Add("NETWORK", new[] { "Win32_NetworkAdapterConfiguration class scanning", "win32_NetworkAdapterConfiguration", "http://msdn.microsoft.com/en-us/library/aa394217%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("EVENTLOG", new[] { "Win32_NTLogEvent class scanning", "win32_NTLogEvent", "http://msdn.microsoft.com/en-us/library/aa394226%28v=VS.85%29.aspx", "0" });
            // HARDDISK reads Win32_LogicalDisk, and VOLUME further down reads Win32_Volume, so
            // they are separate items over different classes.
            waitinfo.Add("HARDDISK", new[] { "Win32_LogicalDisk class scanning", "win32_LogicalDisk", "http://msdn.microsoft.com/en-us/library/aa394173%28v=VS.85%29.aspx", "0" });
            waitinfo.Add("KEYBOARD", new[] { "Win32_Keyboard class scanning", "win32_Keyboard", "http://msdn.microsoft.com/en-us/library/aa394166%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("INFRARED", new[] { "Win32_InfraredDevice class scanning", "win32_InfraredDevice", "http://msdn.microsoft.com/en-us/library/aa394158%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("IDECONTROLLER", new[] { "Win32_IDEController class scanning", "win32_IDEController", "http://msdn.microsoft.com/en-us/library/aa394155%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("GROUPS", new[] { "Win32_Group class scanning", "win32_Group", "http://msdn.microsoft.com/en-us/library/aa394151%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("ENVIRONMENT", new[] { "Win32_Environment class scanning", "win32_Environment", "http://msdn.microsoft.com/en-us/library/aa394143%28v=VS.85%29.aspx", "0" });
            waitinfo.Add("DISPLAYCONTRCONF", new[] { "Win32_DisplayControllerConfiguration class scanning", "win32_DisplayControllerConfiguration", "http://msdn.microsoft.com/en-us/library/aa394138%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("DISPLAYCONF", new[] { "Win32_DisplayConfiguration class scanning", "win32_DisplayConfiguration", "http://msdn.microsoft.com/en-us/library/aa394137%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("DISKPARTITION", new[] { "Win32_DiskPartition class scanning", "win32_DiskPartition", "http://msdn.microsoft.com/en-us/library/aa394135%28v=VS.85%29.aspx", "1" });
            // FLOPPY is the key whose class is Win32_DiskDrive; when deciding which class an item
            // scans, go by the second element rather than the key.
            waitinfo.Add("FLOPPY", new[] { "Win32_DiskDrive class scanning", "win32_DiskDrive", "http://msdn.microsoft.com/en-us/library/aa394132%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("DESKTOPMON", new[] { "Win32_DesktopMonitor class scanning", "win32_DesktopMonitor", "http://msdn.microsoft.com/en-us/library/aa394122%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("DESKTOP", new[] { "Win32_Desktop class scanning", "win32_Desktop", "http://msdn.microsoft.com/en-us/library/aa394121%28v=VS.85%29.aspx", "0" });
            waitinfo.Add("DCOMAPP", new[] { "Win32_DCOMApplication class scanning", "win32_DCOMApplication", "http://msdn.microsoft.com/en-us/library/aa394115%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("COMPSYSPROD", new[] { "Win32_ComputersystemProduct class scanning", "win32_ComputerSystemProduct", "http://msdn.microsoft.com/en-us/library/aa394105%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("COMPSYSTEM", new[] { "Win32_ComputerSystem class scanning", "win32_ComputerSystem", "http://msdn.microsoft.com/en-us/library/aa394102%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("COMPONENTCAT", new[] { "Win32_ComponentCategory class scanning", "win32_ComponentCategory", "http://msdn.microsoft.com/en-us/library/aa394100%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("CODEC", new[] { "Win32_CodecFile class scanning", "win32_CodecFile", "http://msdn.microsoft.com/en-us/library/aa394091%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("COMAPPLICATION", new[] { "Win32_COMApplication class scanning", "win32_COMApplication", "http://msdn.microsoft.com/en-us/library/aa394093%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("CDROM", new[] { "Win32_CDROMDrive class scanning", "win32_CDROMDrive", "http://msdn.microsoft.com/en-us/library/aa394081%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("BUS", new[] { "Win32_Bus class scanning", "win32_Bus", "http://msdn.microsoft.com/en-us/library/aa394079%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("BOOTCONFIG", new[] { "Win32_BootConfiguration class scanning", "win32_BootConfiguration", "http://msdn.microsoft.com/en-us/library/aa394078%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("BATTERY", new[] { "Win32_Battery class scanning", "win32_Battery", "http://msdn.microsoft.com/en-us/library/aa394074%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("BASEBOARD", new[] { "Win32_BaseBoard class scanning", "win32_BaseBoard", "http://msdn.microsoft.com/en-us/library/aa394072%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("BIOS", new[] { "Win32_BIOS class scanning", "win32_BIOS", "http://msdn.microsoft.com/en-us/library/aa394077%28v=VS.85%29.aspx", "1" });
            waitinfo.Add("NETWORKADAPTER", new[] { "Win32_NetworkAdapter class scanning", "Win32_NetworkAdapter", "http://msdn.microsoft.com/en-us/library/aa394216(v=vs.85)", "0"});
            // From USERSINGROUP through ANTIVIRUS, every entry has empty strings for both the
            // class name and the reference, so only the description and flag carry data.
            waitinfo.Add("USERSINGROUP", new[] { "Users that belong to NT group scanning", "", "", "1" });
            waitinfo.Add("MAPPEDDRIVES", new[] { "Users mapped drives scanning", "", "", "0" });
            waitinfo.Add("SERIALNUMBER", new[] { "Software license key scanning", "", "", "0" });
            // Among the entries with empty class names, only USERSINGROUP, MONITOR, the four
            // Internet Explorer entries and SOFTWARE carry "1"; every other one carries "0".
            waitinfo.Add("MONITOR", new[] { "Monitor serialnumber & vendor scanning", "", "", "1" });
            waitinfo.Add("IEEXT", new[] { "Internet Explorer Extensions scanning", "", "", "1" });
            waitinfo.Add("IEBHO", new[] { "Internet Explorer Browser helper objects scanning", "", "", "1" });
            waitinfo.Add("IEBARS", new[] { "Internet Explorer Bars scanning", "", "", "1" });
            waitinfo.Add("IEACTIVEX", new[] { "Internet Explorer Active-X controls scanning", "", "", "1" });
            waitinfo.Add("SOFTWARE", new[] { "Installed software scanning", "", "", "1" });
            // From REGISTRY to the end of the list, every entry's flag is "0", whether it names a
            // WMI class or not.
            waitinfo.Add("REGISTRY", new[] { "Custom registry keys scanning", "", "", "0" });
            waitinfo.Add("FILES", new[] { "Custom files scanning", "", "", "0" });
            waitinfo.Add("SQLSERVER", new[] { "Sql server and Database scanning", "", "", "0" });
            // WARRANTY and WARRANTYRETRY are two independent keys with their own arrays; nothing
            // in this table ties the retry entry to the first one.
            waitinfo.Add("WARRANTY", new[] { "Asset warranty lookup", "", "", "0" });
            waitinfo.Add("WARRANTYRETRY", new[] { "Asset warranty retry after failure", "", "", "0" });
            waitinfo.Add("UPTIME", new[] { "When have assets been started up, shut down, ...", "", "", "0" });
            waitinfo.Add("ANTIVIRUS", new[] { "Installed antivirus scanning", "", "", "0" });
            // ENCRYPTABLEVOLUME, TPM and WINSAT return to the full layout, with class name and
            // reference filled in, after the run of empty-class entries.
            waitinfo.Add("ENCRYPTABLEVOLUME", new[] { "Win32_encryptablevolume class scanning", "Win32_encryptablevolume", "http://msdn.microsoft.com/en-us/library/aa376483%28v=vs.85%29.aspx", "0"});
            waitinfo.Add("TPM", new[] { "Win32_TPM class scanning", "Win32_TPM", "http://msdn.microsoft.com/en-us/library/aa376484%28v=vs.85%29.aspx", "0" });
            waitinfo.Add("WINSAT", new[] { "Win32_WinSat class scanning", "Win32_WinSAT", "http://msdn.microsoft.com/en-us/library/aa969204%28v=vs.85%29.aspx", "0" });
            // MSSYSTEMINFORMATION and VPROAMT break the WMI entries again, with empty class and
            // reference strings.
            waitinfo.Add("MSSYSTEMINFORMATION", new[] { "Retrieving SystemSKUs (warranty scanning)", "", "", "0" });
            waitinfo.Add("VPROAMT", new[] { "vPro AMT detection", "", "", "0" });
            waitinfo.Add("FEATURES", new[] { "Win32_OptionalFeature class scanning", "Win32_OptionalFeature", "http://msdn.microsoft.com/en-us/library/ee309383%28v=vs.85%29.aspx", "0" });
            // USBDEVICES stores only win32_PnPEntity as its class, although its description speaks
            // of linking Win32_USBControllerDevice to it. The controller-device class appears only
            // in the description text.
            waitinfo.Add("USBDEVICES", new[] { "Links Win32_USBControllerDevice to Win32_PnPEntity", "win32_PnPEntity", "http://msdn.microsoft.com/en-us/library/aa394353%28v=vs.85%29.aspx", "0" });
            waitinfo.Add("VOLUME", new[] { "Win32_Volume class scanning", "Win32_Volume", "http://msdn.microsoft.com/en-us/library/aa394515%28v=vs.85%29.aspx", "0" });
            // EXCHANGE is the last key added. Dictionary.Add throws ArgumentException on a key
            // already present, so a dictionary that already holds any of these keys makes Load
            // stop partway. Entries added before the failure stay in place, and waittime is left
            // untouched; a null waitinfo fails on the first Add.
            waitinfo.Add("EXCHANGE", new[] { "Microsoft Exchange scanning", "", "", "0" });

            // The query runs only after every Add has succeeded, and it replaces the caller's
            // table reference outright instead of merging into it. Rows are sorted by CFGname, and
            // nothing here pairs a row with a dictionary entry by position.
            waittime = DB.ExecuteDataset("SELECT * FROM tsysWaittime order by CFGname");
        }
    }
}
