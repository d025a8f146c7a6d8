using System;
using System.Collections.Generic;

namespace LS.Models.Citrix {
    /// <summary>
    /// A bootable device that is presented to a guest
    /// </summary>
    public class CitrixVirtualBlockDevice {

        /// <summary>
        /// The list of disk images is not created here and starts null.
        /// </summary>
        public CitrixVirtualBlockDevice() {
        }


        /// <summary>
        /// GuestId and DiskImageId link this device to a guest and to a CitrixVirtualDiskImage by
        /// id; no object references are held.
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// The VM to which this VBD is attached
        /// </summary>
        public int GuestId { get; set; }

        /// <summary>
        /// The virtual disk being attached
        /// </summary>
        public int DiskImageId { get; set; }

        /// <summary>
        /// Bootable flag
        /// </summary>
        public bool Bootable { get; set; }


        /// <summary>
        /// True if this VBD is currently attached to the VM
        /// </summary>
        public bool CurrentlyAttached { get; set; }

        /// <summary>
        /// The device seen by the guest e.g hda1
        /// </summary>
        public string Device { get; set; }

        /// <summary>
        /// If true, this represents an empty drive
        /// </summary>
        public bool Empty { get; set; }

        /// <summary>
        /// The mode the VBD should be mounted with
        /// </summary>
        public string Mode { get; set; }


        /// <summary>
        /// A list of the parameters built into this algorithm
        /// </summary>
        public string QosAlgorithmParameters { get; set; }

        /// <summary>
        /// The QoS algorithm in use e.g. ionice
        /// </summary>
        public string QosAlgorithmType { get; set; }

        /// <summary>
        /// A list of the QoS algorithms supported by the disk
        /// </summary>
        public string QosSupportedAlgorithms { get; set; }

        /// <summary>
        /// Device runtime properties
        /// </summary>
        public string RuntimeProperties { get; set; }

        /// <summary>
        /// 0 = Indicates an online VBD. 1 = Indicates an offline VBD. 2 = Indicates a VBD in limbo.
        /// </summary>
        public int StatusCode { get; set; }

        /// <summary>
        /// Error/Success information about the creation of a vdi image and filling with data in OpenXenServer
        /// </summary>
        public string StatusDetails { get; set; }

        /// <summary>
        ///  True is the device cannot be detached from VM e.g. If the SR is realised
        /// </summary>
        public bool StorageLock { get; set; }

        /// <summary>
        /// The type of the device
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        ///  True if the device may be hot unplugged while the VM is running
        /// </summary>
        public bool Unpluggable { get; set; }

        /// <summary>
        /// Physical device name (available at least when CurrentlyAttached == True) that is the processed version of the device field.
        /// </summary>
        public string UserDevice { get; set; }

        /// <summary>
        /// DiskImage (the Virtual Disk Image) that is mapped to to a physical device.
        /// </summary>
        public List<CitrixVirtualDiskImage> CitrixVirtualDiskImages { get; set; }

    }
}
