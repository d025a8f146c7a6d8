using System;
using System.Collections.Generic;

namespace GarraLia.ServiceCommon.VMWare
{
    /// <summary>
    /// A vSphere object: display name and managed object reference (type and value).
    /// </summary>
    public interface IVmObject
    {
        string Name { get; set; }
        string MoRefValue { get; set; }
        string MoRefTyp { get; set; }
    }

    /// <summary>
    /// A virtual machine with its disks and the files of it that are backed up.
    /// </summary>
    public interface IVmMachine : IVmObject
    {
        string Uuid { get; }
        PowerState PowerState { get; }
        int MemoryMb { get; }
        int NumCpus { get; }
        string GuestFullName { get; }
        string GuestId { get; }
        string Version { get; }
        VmToolsStatus ToolsStatus { get; }
        bool IsChangeBlockTrackingEnabled { get; set; }
        IVmWareDisk[] Disks { get; }
        IList<string> Files { get; }
    }

    /// <summary>
    /// A virtual disk read and written by blocks through the host's disk library.
    /// </summary>
    public interface IVmWareDisk
    {
        string DiskId { get; }
        int Key { get; }
        long CapacityInBytes { get; }
        DateTime ModificationDate { get; }
        string FilePath { get; }
        string FileName { get; }
        void Open(bool bIsReadOnly);
        void Close();
        IEnumerable<VmBlockItem> Read(DiskChangeInfo changeInfo, int nRetBlockLengthInByte);
        void Write(VmBlockItem[] blocks);
    }

    /// <summary>
    /// A changed range of a disk, in bytes.
    /// </summary>
    public class DiskChangeInfo
    {
        public long Offset { get; set; }
        public long Length { get; set; }
    }

    /// <summary>
    /// A block of a disk: its bytes, byte offset on the disk and index (offset / block length).
    /// </summary>
    public class VmBlockItem
    {
        public byte[] Buffers { get; set; }
        public long Offset { get; set; }
        public long Index { get; set; }
    }

    /// <summary>
    /// What is saved of a machine to register it again and rebuild its disks on restore.
    /// </summary>
    public class VirtualMachineConfiguration
    {
        public string DatacenterMoRef { get; set; }
        public string ResourcePoolMoRef { get; set; }
        public string DatastoreMoRef { get; set; }
        public string HostMoRef { get; set; }
        public string MachineName { get; set; }
        public string MachineUuid { get; set; }
        public string ConfigFilename { get; set; }
        public List<DiskConfiguration> Disks { get; set; } = new List<DiskConfiguration>();
    }

    public class DiskConfiguration
    {
        public long CapacityInKB { get; set; }
        public int? ControllerKey { get; set; }
        public int Key { get; set; }
        public int? UnitNumber { get; set; }
        public string DatastoreMoRef { get; set; }
        public string DiskMode { get; set; }
        public string FileName { get; set; }
        public DiskBackingInfoType BackingType { get; set; }
    }

    public enum DiskBackingInfoType
    {
        FlatVer1,
        FlatVer2,
        RawDiskMappingVer1,
        SparseVer1,
        SparseVer2
    }

    /// <summary>
    /// State of the guest tools, numbered as the vSphere API numbers it.
    /// </summary>
    public enum VmToolsStatus
    {
        ToolsNotInstalled,
        ToolsNotRunning,
        ToolsOk,
        ToolsOld
    }

    /// <summary>
    /// Power state of a machine by the host's name for it (poweredOff, poweredOn, suspended), taken
    /// from the host library's own enumeration.
    /// </summary>
    public struct PowerState
    {
        public PowerState(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public static implicit operator PowerState(Enum state)
        {
            return new PowerState(state.ToString());
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
