/*
 * Describes one storage entry of a host, with its sizes as long values and lists of the physical
 * block devices and virtual disk images it holds.
 */
using System.Collections.Generic;

namespace LS.Models.Citrix {
    public class CitrixStorage {

        public CitrixStorage() {

        }

        public int StorageId { get; set; }
        public int HostId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public long PhysicalSize { get; set; }
        public long PhysicalUtilization { get; set; }
        public string Type { get; set; }
        public string ContentType { get; set; }
        public bool Clustered { get; set; }
        public bool IsToolsStorage { get; set; }
        public bool LocalCache { get; set; }
        public bool Shared { get; set; }
        public string Tags { get; set; }
        public long VirtualAllocation { get; set; }

        /// <summary>
        /// The empty constructor creates neither list, so both are null until a caller assigns
        /// them.
        /// </summary>
        public List<CitrixPhysicalBlockDevice> CitrixPhysicalBlockDevices { get; set; }
        public List<CitrixVirtualDiskImage> CitrixVirtualDiskImages { get; set; }

    }

}
