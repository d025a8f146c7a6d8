namespace LS.Models.Citrix {
    /// <summary>
    /// Virtual Disk Image
    /// Also called a block device in networking context
    /// </summary>
    public class CitrixVirtualDiskImage {

        /// <summary>
        /// DiskImageId is the key that CitrixVirtualBlockDevice.DiskImageId points at, and
        /// StorageId links to CitrixStorage.
        /// </summary>
        public CitrixVirtualDiskImage() {

        }

        public int DiskImageId { get; set; }
        public int StorageId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }


        /// <summary>
        /// Caching relates to a XenServer feature called IntelliCache, which caches disk reads in cluster
        /// </summary>
        public bool AllowCaching { get; set; }

        /// <summary>
        /// True if this VDI is a SNAPSHOT.
        /// </summary>
        public bool IsASnapshot { get; set; }

        /// <summary>
        /// The location of this VDI
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// True the server manages VDI. False if it is external e.g. LUN
        /// </summary>
        public bool Managed { get; set; }

        /// <summary>
        /// True if all the VDI+ metadata specific to the VMs listed in VmMetadataHaveVdis have been written to the SR backend
        /// </summary>
        public bool MetadataLatest { get; set; }

        /// <summary>
        /// True if SR scan operation reported this VDI as not present.
        /// </summary>
        public bool Missing { get; set; }

        /// <summary>
        /// The behaviour of this disk on reboot
        /// </summary>
        public string OnBoot { get; set; }

        /// <summary>
        /// The actual physical size of the disk image in bytes.
        /// </summary>
        public long PhysicalUtilisation { get; set; }

        /// <summary>
        /// True if this VDI can only be mounted read-only.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// True if this VDI can be shared.
        /// </summary>
        public bool Sharable { get; set; }

        /// <summary>
        /// True the VDI cannot be deleted a a resize has been initiated on it
        /// </summary>
        public bool StorageLock { get; set; }

        /// <summary>
        /// Kept as a single string rather than a list, as the pool and storage records also do.
        /// </summary>
        public string Tags { get; set; }

        /// <summary>
        /// For XenServer
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// The size of the disk image in bytes. This is the allocated amount of space on the SR
        /// </summary>
        public long VirtualSize { get; set; }

    }
}
