// Stand-in for VMware.Vim: a virtual machine of the local "host" (see Views.cs), read from its .vmx file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VMware.Vim
{
    public partial class VirtualMachine : EntityViewBase
    {
        private readonly string _vmxFile;
        private readonly string _vmxPath;

        internal VirtualMachine(VimClientImpl client, ManagedObjectReference moRef, string vmxFile, string vmxPath) : base(client, moRef)
        {
            _vmxFile = vmxFile;
            _vmxPath = vmxPath;
            Runtime = new VirtualMachineRuntimeInfo { PowerState = VirtualMachinePowerState.poweredOff };
            Guest = new GuestInfo();
            UpdateViewData();
        }

        public VirtualMachineConfigInfo Config { get; private set; }
        public VirtualMachineRuntimeInfo Runtime { get; }
        public GuestInfo Guest { get; }
        public ManagedObjectReference ResourcePool { get; internal set; }
        public VirtualMachineSnapshotInfo Snapshot { get; private set; }
        public VirtualMachineFileLayoutEx LayoutEx { get; private set; }

        /// <summary>
        /// Reads the .vmx file again: name, hardware, disks and files; change tracking set by
        /// ReconfigVM is kept.
        /// </summary>
        public void UpdateViewData(params string[] properties)
        {
            Dictionary<string, string> vmx = System.IO.File.ReadAllLines(_vmxFile)
                .Select(l => l.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)
                .GroupBy(p => p[0].Trim().ToLowerInvariant()).ToDictionary(g => g.Key, g => g.Last()[1].Trim().Trim('"'));
            Func<string, string> get = key => vmx.TryGetValue(key, out var value) ? value : null;
            Inventory inventory = Client.Session();
            Name = get("displayname") ?? Path.GetFileNameWithoutExtension(_vmxFile);
            bool? tracking = Config?.ChangeTrackingEnabled ?? (get("ctkenabled") != null ? string.Equals(get("ctkenabled"), "true", StringComparison.OrdinalIgnoreCase) : (bool?)null);
            var devices = new List<VirtualDevice>();
            var files = new List<VirtualMachineFileLayoutExFileInfo> { LayoutFile(0, _vmxPath, "config", _vmxFile) };
            var disks = new List<VirtualMachineFileLayoutExDiskLayout>();
            string nvram = Path.ChangeExtension(_vmxFile, ".nvram");
            if (System.IO.File.Exists(nvram)) files.Add(LayoutFile(1, Path.ChangeExtension(_vmxPath, ".nvram"), "nvram", nvram));
            string folder = _vmxPath.Substring(0, _vmxPath.LastIndexOf('/') + 1);
            foreach (var entry in vmx.Where(e => e.Key.EndsWith(".filename") && e.Value.EndsWith(".vmdk", StringComparison.OrdinalIgnoreCase)).OrderBy(e => e.Key))
            {
                // "scsi0:1.fileName": controller scsi0, unit 1; controllers are keyed as vSphere does (SCSI 1000+, SATA 15000+, IDE 200+).
                string[] slot = entry.Key.Substring(0, entry.Key.Length - ".filename".Length).Split(':');
                int bus = int.Parse(new string(slot[0].Where(char.IsDigit).ToArray()));
                int controllerKey = (slot[0].StartsWith("sata") ? 15000 : slot[0].StartsWith("ide") ? 200 : 1000) + bus;
                if (devices.All(d => d.Key != controllerKey))
                    devices.Add(new VirtualController { Key = controllerKey, DeviceInfo = new Description { Label = slot[0] } });
                string diskPath = entry.Value.StartsWith("[") ? entry.Value : folder + entry.Value;
                string descriptor = inventory.LocalPath(diskPath), extent = Inventory.ExtentOf(descriptor);
                long capacity = System.IO.File.Exists(extent) ? new System.IO.FileInfo(extent).Length : 0;
                int key = 2000 + devices.OfType<VirtualDisk>().Count();
                devices.Add(new VirtualDisk
                {
                    Key = key,
                    ControllerKey = controllerKey,
                    UnitNumber = int.Parse(slot[1]),
                    CapacityInKB = capacity / 1024,
                    CapacityInBytes = capacity,
                    DeviceInfo = new Description { Label = "Hard disk " + (devices.OfType<VirtualDisk>().Count() + 1) },
                    Backing = new VirtualDiskFlatVer2BackingInfo
                    {
                        FileName = diskPath,
                        Datastore = inventory.DatastoreOf(diskPath)?.MoRef,
                        DiskMode = "persistent",
                        Uuid = DescriptorValue(descriptor, "ddb.uuid")
                    }
                });
                int descriptorKey = files.Count;
                files.Add(LayoutFile(descriptorKey, diskPath, "diskDescriptor", descriptor));
                files.Add(LayoutFile(descriptorKey + 1, diskPath.Substring(0, diskPath.Length - 5) + "-flat.vmdk", "diskExtent", extent));
                disks.Add(new VirtualMachineFileLayoutExDiskLayout { Key = key, Chain = new[] { new VirtualMachineFileLayoutExDiskUnit { FileKey = new[] { descriptorKey, descriptorKey + 1 } } } });
            }
            Config = new VirtualMachineConfigInfo
            {
                InstanceUuid = get("vc.uuid") ?? get("uuid.bios") ?? MoRef.Value,
                GuestId = get("guestos"),
                GuestFullName = get("guestos"),
                Version = "vmx-" + (get("virtualhw.version") ?? "0"),
                ChangeTrackingEnabled = tracking,
                Files = new VirtualMachineFileInfo { VmPathName = _vmxPath },
                Hardware = new VirtualHardware
                {
                    MemoryMB = int.TryParse(get("memsize"), out int memory) ? memory : 0,
                    NumCPU = int.TryParse(get("numvcpus"), out int cpus) ? cpus : 1,
                    Device = devices.ToArray()
                }
            };
            LayoutEx = new VirtualMachineFileLayoutEx { File = files.ToArray(), Disk = disks.ToArray() };
            Guest.ToolsStatus = Runtime.PowerState == VirtualMachinePowerState.poweredOn ? VirtualMachineToolsStatus.toolsOk : VirtualMachineToolsStatus.toolsNotRunning;
        }

        public void Reload()
        {
            UpdateViewData();
        }

        private static VirtualMachineFileLayoutExFileInfo LayoutFile(int key, string name, string type, string localFile)
        {
            return new VirtualMachineFileLayoutExFileInfo { Key = key, Name = name, Type = type, Size = System.IO.File.Exists(localFile) ? new System.IO.FileInfo(localFile).Length : 0 };
        }

        private static string DescriptorValue(string descriptor, string key)
        {
            if (!System.IO.File.Exists(descriptor) || new System.IO.FileInfo(descriptor).Length > 65536) return null;
            return System.IO.File.ReadLines(descriptor).Select(l => l.Split(new[] { '=' }, 2))
                .Where(p => p.Length == 2 && p[0].Trim() == key).Select(p => p[1].Trim().Trim('"')).FirstOrDefault();
        }

        /// <summary>
        /// Records a snapshot of the current configuration under the snapshot taken last.
        /// </summary>
        public ManagedObjectReference CreateSnapshot(string name, string description, bool memory, bool quiesce)
        {
            var snapshot = Client.Session().AddSnapshot(this);
            var node = new VirtualMachineSnapshotTree { Name = name, Snapshot = snapshot.MoRef, ChildSnapshotList = null };
            VirtualMachineSnapshotTree current = Flatten(Snapshot?.RootSnapshotList).LastOrDefault();
            if (current == null) Snapshot = new VirtualMachineSnapshotInfo { RootSnapshotList = new[] { node } };
            else current.ChildSnapshotList = (current.ChildSnapshotList ?? new VirtualMachineSnapshotTree[0]).Concat(new[] { node }).ToArray();
            return snapshot.MoRef;
        }

        internal void RemoveSnapshotNode(ManagedObjectReference snapshot, bool removeChildren)
        {
            Snapshot = Snapshot == null ? null : new VirtualMachineSnapshotInfo { RootSnapshotList = Remove(Snapshot.RootSnapshotList, snapshot, removeChildren) };
            if (Snapshot?.RootSnapshotList == null || Snapshot.RootSnapshotList.Length == 0) Snapshot = null;
        }

        private static VirtualMachineSnapshotTree[] Remove(VirtualMachineSnapshotTree[] trees, ManagedObjectReference snapshot, bool removeChildren)
        {
            if (trees == null) return null;
            var kept = new List<VirtualMachineSnapshotTree>();
            foreach (var tree in trees)
            {
                if (Equals(tree.Snapshot, snapshot))
                {
                    // The children of a snapshot removed alone move up to its parent.
                    if (!removeChildren && tree.ChildSnapshotList != null) kept.AddRange(tree.ChildSnapshotList);
                    continue;
                }
                tree.ChildSnapshotList = Remove(tree.ChildSnapshotList, snapshot, removeChildren);
                kept.Add(tree);
            }
            return kept.ToArray();
        }

        private static IEnumerable<VirtualMachineSnapshotTree> Flatten(VirtualMachineSnapshotTree[] trees)
        {
            return (trees ?? new VirtualMachineSnapshotTree[0]).SelectMany(t => new[] { t }.Concat(Flatten(t.ChildSnapshotList)));
        }

        public void RemoveAllSnapshots(bool? consolidate)
        {
            Snapshot = null;
        }

        /// <summary>
        /// Applies change tracking and disk edits; an edit with file creation makes a new empty flat extent of the disk's capacity.
        /// </summary>
        public void ReconfigVM(VirtualMachineConfigSpec spec)
        {
            if (spec.ChangeTrackingEnabled != null) Config.ChangeTrackingEnabled = spec.ChangeTrackingEnabled;
            foreach (var change in spec.DeviceChange ?? new VirtualDeviceConfigSpec[0])
            {
                var disk = change.Device as VirtualDisk;
                var backing = disk?.Backing as VirtualDeviceFileBackingInfo;
                if (change.FileOperation == VirtualDeviceConfigSpecFileOperation.create && backing != null)
                {
                    string descriptor = Client.Session().LocalPath(backing.FileName);
                    Directory.CreateDirectory(Path.GetDirectoryName(descriptor));
                    using (var extent = System.IO.File.Create(Inventory.ExtentOf(descriptor)))
                        extent.SetLength(disk.CapacityInKB * 1024);
                    if (!System.IO.File.Exists(descriptor)) System.IO.File.WriteAllText(descriptor, "createType=\"vmfs\"\n");
                }
                var devices = Config.Hardware.Device.ToList();
                if (change.Operation != VirtualDeviceConfigSpecOperation.add) devices.RemoveAll(d => d.Key == change.Device.Key);
                if (change.Operation != VirtualDeviceConfigSpecOperation.remove) devices.Add(change.Device);
                Config.Hardware.Device = devices.ToArray();
            }
        }

        /// <summary>
        /// The host keeps no change-tracking data here: the whole rest of the disk from startOffset is reported as changed.
        /// </summary>
        public DiskChangeAreas QueryChangedDiskAreas(ManagedObjectReference snapshot, int deviceKey, long startOffset, string changeId)
        {
            var disk = Config.Hardware.Device.OfType<VirtualDisk>().FirstOrDefault(d => d.Key == deviceKey);
            if (disk == null) throw new VimException("Invalid device key " + deviceKey, new MethodFault());
            long length = Math.Max(0, (disk.CapacityInBytes ?? disk.CapacityInKB * 1024) - startOffset);
            return new DiskChangeAreas
            {
                StartOffset = startOffset,
                Length = length,
                ChangedArea = length == 0 ? new DiskChangeExtent[0] : new[] { new DiskChangeExtent { Start = startOffset, Length = length } }
            };
        }

        public void PowerOffVM()
        {
            Runtime.PowerState = VirtualMachinePowerState.poweredOff;
            Guest.ToolsStatus = VirtualMachineToolsStatus.toolsNotRunning;
        }

        public void PowerOnVM(ManagedObjectReference host)
        {
            Runtime.PowerState = VirtualMachinePowerState.poweredOn;
            Guest.ToolsStatus = VirtualMachineToolsStatus.toolsOk;
        }

        // No delta disks stand beside the flat extents here, so there is nothing to merge: the view is read again.
        public void ConsolidateVMDisks()
        {
            UpdateViewData();
        }
    }

    public class VirtualMachineSnapshot : ViewBase
    {
        public VirtualMachineSnapshot(VimClientImpl client, ManagedObjectReference moRef) : base(client, moRef)
        {
        }

        internal VirtualMachine Machine { get; set; }
        public VirtualMachineConfigInfo Config { get; internal set; }

        public void RemoveSnapshot(bool removeChildren, bool? consolidate)
        {
            var snapshot = (VirtualMachineSnapshot)Client.Session().Find(MoRef);
            snapshot.Machine.RemoveSnapshotNode(MoRef, removeChildren);
            Client.Session().Forget(MoRef);
        }
    }
}
