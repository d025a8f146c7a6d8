/*
 * Wraps a vSphere VirtualMachine as an IVmMachine. The constructor captures the name, MoRef,
 * change-tracking flag, tools status and power state once. Uuid, memory, CPU count, guest and
 * version are instead read from the wrapped object's Config on every access. Disks and files start
 * empty and are filled through the internal AddDisk and AddFile.
 */
namespace GarraLia.VMwareLib
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using NLog;

    using GarraLia.ServiceCommon.SystemIO;
    using GarraLia.ServiceCommon.VMWare;
    using GarraLia.VDDK;

    using Unity;
    using Unity.Resolution;

    using VMware.Vim;
    using File = VMware.Vim.File;

    public class VmMachine : VmObject, IVmMachine
    {
	    private readonly List<IVmWareDisk> _disks;
	    private readonly VirtualMachine _vm;
	    private readonly VmToolsStatus _vmToolsStatus;
	    private readonly IList<string> _files;

	    public VmMachine(VirtualMachine vm)
	    {
		    _vm = vm;
		    _disks = new List<IVmWareDisk>();
		    _files = new List<string>();
		    Name = vm.Name;
		    MoRefTyp = vm.MoRef.Type;
		    MoRefValue = vm.MoRef.Value;
		    // False when Config or its ChangeTrackingEnabled value is missing.
		    IsChangeBlockTrackingEnabled = vm.Config?.ChangeTrackingEnabled != null
		                                   && vm.Config.ChangeTrackingEnabled.Value;
		    // A missing tools status maps to 0; otherwise the numeric value of the vSphere enum is
		    // cast into VmToolsStatus.
		    _vmToolsStatus = (VmToolsStatus)(vm.Guest.ToolsStatus != null ? (int)vm.Guest.ToolsStatus.Value : 0);

		    PowerState = vm.Runtime.PowerState;
	    }

        public string Uuid => _vm.Config.InstanceUuid;
        public PowerState PowerState { get; }
        public int MemoryMb => _vm.Config.Hardware.MemoryMB;
        public int NumCpus => _vm.Config.Hardware.NumCPU;
        public string GuestFullName => _vm.Config.GuestFullName;
        public string GuestId => _vm.Config.GuestId;
        public string Version => _vm.Config.Version;
        public VmToolsStatus ToolsStatus => _vmToolsStatus;
        public bool IsChangeBlockTrackingEnabled { get; set; }

        /// <summary>
        /// Disks hands out a new array on each call, while Files exposes the live list.
        /// </summary>
        public IVmWareDisk[] Disks => _disks.ToArray();
        public IList<string> Files => _files;

        internal void AddDisk(string szDiskId, string szDiskPath, int nKey
            , long nCapacityInBytes, DateTime modificationDate, ConnectionParams connectionParams)
        {
            // The disk keeps this machine so that its Open can pass the machine's MoRef value to
            // the connection.
            _disks.Add(new VmWareDisk(szDiskId, szDiskPath, nKey, nCapacityInBytes, modificationDate, this, connectionParams));
        }

        internal void AddFile(string file)
        {
            _files.Add(file);
        }
    }
}
