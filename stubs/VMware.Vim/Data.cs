// Stand-in for VMware.Vim, the vSphere client library: the data objects of the members the
// GarraLia VMware library calls, in the SDK's names.
using System;

namespace VMware.Vim
{
    public enum CommunicationProtocol { HTTP, HTTPS }
    public enum VirtualMachinePowerState { poweredOff, poweredOn, suspended }
    public enum VirtualMachineToolsStatus { toolsNotInstalled, toolsNotRunning, toolsOk, toolsOld }
    public enum VirtualDeviceConfigSpecOperation { add, remove, edit }
    public enum VirtualDeviceConfigSpecFileOperation { create, destroy, replace }

    /// <summary>
    /// Reference to a managed object on the host, written "Type-Value" (e.g. "VirtualMachine-vm-1").
    /// </summary>
    public class ManagedObjectReference
    {
        public string Type { get; set; }
        public string Value { get; set; }

        public ManagedObjectReference()
        {
        }

        public ManagedObjectReference(string moRef)
        {
            int dash = moRef.IndexOf('-');
            Type = dash < 0 ? string.Empty : moRef.Substring(0, dash);
            Value = moRef.Substring(dash + 1);
        }

        public override bool Equals(object obj)
        {
            var other = obj as ManagedObjectReference;
            return other != null && other.Type == Type && other.Value == Value;
        }

        public override int GetHashCode() => (Type + "-" + Value).GetHashCode();

        public override string ToString() => Type + "-" + Value;
    }

    public class MethodFault
    {
    }

    public class InvalidLogin : MethodFault
    {
    }

    public class VimException : Exception
    {
        public MethodFault MethodFault { get; }

        public VimException(string message, MethodFault fault) : base(message)
        {
            MethodFault = fault;
        }
    }

    public partial class ServiceContent
    {
        public ManagedObjectReference VirtualDiskManager { get; set; }
        public ManagedObjectReference FileManager { get; set; }
    }

    public class Description
    {
        public string Label { get; set; }
    }

    public class VirtualDeviceBackingInfo
    {
    }

    public class VirtualDeviceFileBackingInfo : VirtualDeviceBackingInfo
    {
        public string FileName { get; set; }
        public ManagedObjectReference Datastore { get; set; }
    }

    /// <summary>
    /// The backings of a virtual disk differ by the disk file format; each chains to the backing of
    /// the disk it is a delta of (Parent).
    /// </summary>
    public class VirtualDiskFileBackingInfo : VirtualDeviceFileBackingInfo
    {
        public string DiskMode { get; set; }
        public string Uuid { get; set; }
        public string ChangeId { get; set; }
    }

    public class VirtualDiskFlatVer1BackingInfo : VirtualDiskFileBackingInfo
    {
        public VirtualDiskFlatVer1BackingInfo Parent { get; set; }
    }

    public class VirtualDiskFlatVer2BackingInfo : VirtualDiskFileBackingInfo
    {
        public VirtualDiskFlatVer2BackingInfo Parent { get; set; }
    }

    public class VirtualDiskRawDiskMappingVer1BackingInfo : VirtualDiskFileBackingInfo
    {
        public VirtualDiskRawDiskMappingVer1BackingInfo Parent { get; set; }
    }

    public class VirtualDiskSparseVer1BackingInfo : VirtualDiskFileBackingInfo
    {
        public VirtualDiskSparseVer1BackingInfo Parent { get; set; }
    }

    public class VirtualDiskSparseVer2BackingInfo : VirtualDiskFileBackingInfo
    {
        public VirtualDiskSparseVer2BackingInfo Parent { get; set; }
    }

    public class VirtualDevice
    {
        public int Key { get; set; }
        public int? ControllerKey { get; set; }
        public int? UnitNumber { get; set; }
        public Description DeviceInfo { get; set; }
        public VirtualDeviceBackingInfo Backing { get; set; }
    }

    public class VirtualController : VirtualDevice
    {
    }

    public class VirtualDisk : VirtualDevice
    {
        public long CapacityInKB { get; set; }
        public long? CapacityInBytes { get; set; }
        public string DiskObjectId { get; set; }
    }

    public class VirtualHardware
    {
        public int MemoryMB { get; set; }
        public int NumCPU { get; set; }
        public VirtualDevice[] Device { get; set; }
    }

    public class VirtualMachineFileInfo
    {
        public string VmPathName { get; set; }
    }

    public partial class VirtualMachineConfigInfo
    {
        public string InstanceUuid { get; set; }
        public string GuestFullName { get; set; }
        public string GuestId { get; set; }
        public string Version { get; set; }
        public bool? ChangeTrackingEnabled { get; set; }
        public VirtualMachineFileInfo Files { get; set; }
        public VirtualHardware Hardware { get; set; }
    }

    public partial class VirtualMachineRuntimeInfo
    {
        public ManagedObjectReference Host { get; set; }
        public VirtualMachinePowerState PowerState { get; set; }
    }

    public partial class GuestInfo
    {
        public VirtualMachineToolsStatus? ToolsStatus { get; set; }
    }

    public partial class VirtualMachineSnapshotTree
    {
        public string Name { get; set; }
        public ManagedObjectReference Snapshot { get; set; }
        public VirtualMachineSnapshotTree[] ChildSnapshotList { get; set; }
    }

    public class VirtualMachineSnapshotInfo
    {
        public VirtualMachineSnapshotTree[] RootSnapshotList { get; set; }
    }

    public class VirtualMachineFileLayoutExFileInfo
    {
        public int Key { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public long Size { get; set; }
    }

    public class VirtualMachineFileLayoutExDiskUnit
    {
        public int[] FileKey { get; set; }
    }

    public class VirtualMachineFileLayoutExDiskLayout
    {
        public int Key { get; set; }
        public VirtualMachineFileLayoutExDiskUnit[] Chain { get; set; }
    }

    public class VirtualMachineFileLayoutEx
    {
        public VirtualMachineFileLayoutExFileInfo[] File { get; set; }
        public VirtualMachineFileLayoutExDiskLayout[] Disk { get; set; }
    }

    public class VirtualDeviceConfigSpec
    {
        public VirtualDeviceConfigSpecOperation? Operation { get; set; }
        public VirtualDeviceConfigSpecFileOperation? FileOperation { get; set; }
        public VirtualDevice Device { get; set; }
    }

    public class VirtualMachineConfigSpec
    {
        public bool? ChangeTrackingEnabled { get; set; }
        public VirtualDeviceConfigSpec[] DeviceChange { get; set; }
    }

    public class DiskChangeExtent
    {
        public long Start { get; set; }
        public long Length { get; set; }
    }

    /// <summary>
    /// The areas of a disk changed since a change id, for the span StartOffset..StartOffset+Length.
    /// </summary>
    public class DiskChangeAreas
    {
        public long StartOffset { get; set; }
        public long Length { get; set; }
        public DiskChangeExtent[] ChangedArea { get; set; }
    }

    public partial class HostListSummary
    {
        public string ManagementServerIp { get; set; }
    }

    public partial class DatastoreSummary
    {
        public bool Accessible { get; set; }
    }

    public class FileQueryFlags
    {
        public bool FileSize { get; set; }
        public bool FileType { get; set; }
        public bool Modification { get; set; }
    }

    public class HostDatastoreBrowserSearchSpec
    {
        public FileQueryFlags Details { get; set; }
        public string[] MatchPattern { get; set; }
        public bool? SortFoldersFirst { get; set; }
    }

    public class FileInfo
    {
        public string Path { get; set; }
        public long? FileSize { get; set; }
        public DateTime? Modification { get; set; }
    }

    public class HostDatastoreBrowserSearchResults
    {
        public string FolderPath { get; set; }
        public FileInfo[] File { get; set; }
    }
}

namespace VMware.Vim
{
    /// <summary>
    /// A file on a datastore. VmMachine.cs and VMWarePath.cs (096) alias this type and use none of its members.
    /// </summary>
    public class File
    {
    }
}
