/*
 * Holds one pool's settings as plain get/set properties, with its high-availability and
 * workload-balancing values and lists of the hosts, networks, interfaces, templates, disk images
 * and storage tied to it. The class has no logic beyond the constructor; other code fills and
 * reads it.
 */
using System.Collections.Generic;

namespace LS.Models.Citrix {
    public class CitrixPool {

        /// <summary>
        /// Only Hosts is created here, so hosts can be added to a new pool at once; Networks,
        /// PhysicalInterfaces, VirtualInterfaces, Templates, VirtualDiskImages and Storages stay
        /// null until they are assigned.
        /// </summary>
        public CitrixPool() {
            Hosts = new List<CitrixHost>();
        }

        public int PoolId { get; set; }
        public int AssetId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int CpuCount { get; set; }
        public int SocketCount { get; set; }
        public string CpuVendor { get; set; }
        /// <summary>
        /// Nullable, so a pool can have no default storage id; the crash-dump and suspend-image
        /// storage ids work the same way.
        /// </summary>
        public int? DefaultStorageId { get; set; }
        public int? CrashDumpStorageId { get; set; }
        public bool LivePatching { get; set; }
        public bool PolicyNoVendorDevice { get; set; }
        public bool RedoLog { get; set; }
        public int? SuspendImageStorageId { get; set; }
        public string Tags { get; set; }
        public string VSwitchController { get; set; }

        // HA
        public bool HighAvailability { get; set; }
        public bool HighAvailabilityAllowOvercommit { get; set; }
        public bool HighAvailabilityOvercommitted { get; set; }
        public long HighAvailabilityHostFailuresToTolerate { get; set; }
        public long HighAvailabilityPlanExistsFor { get; set; }
        public string HighAvailabilityClusterStack { get; set; }

        // Workload balancing
        public bool WorkloadBalancing { get; set; }
        public string WorkloadBalancingUrl { get; set; }
        public string WorkloadBalancingUsername { get; set; }
        public bool WorkloadBalancingVerifyCert { get; set; }

        public List<CitrixHost> Hosts { get; set; }
        public List<CitrixNetwork> Networks { get; set; }
        public List<CitrixPhysicalInterface> PhysicalInterfaces { get; set; }
        public List<CitrixVirtualInterface> VirtualInterfaces { get; set; }
        public List<CitrixTemplate> Templates { get; set; }
        public List<CitrixVirtualDiskImage> VirtualDiskImages { get; set; }
        public List<CitrixStorage> Storages { get; set; }
    }
}
