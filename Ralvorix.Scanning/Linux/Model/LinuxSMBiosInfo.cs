/*
 * Abstract holder for SMBIOS data grouped into named items. A subclass picks the record separator
 * by setting split, and builds fresh processor and memory entries through the three factory
 * methods.
 */
using System.Collections.Generic;

namespace Ralvorix.Scanning.Linux.Model
{
    public abstract class LinuxSMBiosInfo
    {
        public static readonly string SolarisSplit = "\n\nID";
        public static readonly string DmiSplit = "\n\nHandle";
        public string split;
        /// <summary>
        /// These five single items start null, unlike Enclosure and the lists, so a subclass must
        /// assign them before it sets any of their fields.
        /// </summary>
        public SMBiosItem BiosBiosInfo;
        public SMBiosItem SystemInfo;
        public SMBiosItem BootStatus;
        public SMBiosItem BaseBoardInfo;
        public SMBiosItem MemoryControllerInfo;
        public SMBiosItem Enclosure = new SMBiosItem();
        public List<SMBiosItem> ProcessorInfo = new List<SMBiosItem>();
        public List<SMBiosItem> MemoryModuleInfo = new List<SMBiosItem>();
        public List<SMBiosItem> MemoryDeviceInfo = new List<SMBiosItem>();
        
        public abstract SMBiosItem newProcessorInfo();
        public abstract SMBiosItem newMemoryModuleInfo();
        public abstract SMBiosItem newMemoryDeviceInfo();
        
    }
}
