/*
 * Represents a pool with its configuration, high-availability and workload-balancing settings,
 * storage links given both as numeric ids and as reference strings, and lists of hosts, networks,
 * interfaces, patches, users and other child records. Only Hosts is created by the constructor;
 * every other list stays null until assigned. GetHostsByMac searches the hosts' physical
 * interfaces for a MAC address.
 */
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.Domain.Citrix
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class CitrixPool
    {
        /// <summary>
        /// Starts Hosts as an empty list so GetHostsByMac can run on a fresh pool and return an
        /// empty list instead of null.
        /// </summary>
        public CitrixPool()
        {
            Hosts = new List<CitrixHost>();
        }

        public int PoolId { get; set; }
        
        public int AssetId { get; set; }
        
        public Asset Asset { get; set; }
        
        public string Name { get; set; }
        
        public string Description { get; set; }
        
        public int? CpuCount { get; set; }
        
        public int? SocketCount { get; set; }
        
        public string CpuVendor { get; set; }
        
        /// <summary>
        /// Each storage role has a nullable numeric id here and a separate string reference further
        /// down (DefaultStorageRef and the others), so a pool may carry either form.
        /// </summary>
        public int? DefaultStorageId { get; set; }
        
        public int? CrashDumpStorageId { get; set; }
        
        public bool? LivePatching { get; set; }
        
        public bool? PolicyNoVendorDevice { get; set; }
        
        public bool? RedoLog { get; set; }
        
        public int? SuspendImageStorageId { get; set; }
        
        public string Tags { get; set; }
        
        public string VSwitchController { get; set; }
        
        public bool? HighAvailability { get; set; }
        
        public bool? HighAvailabilityAllowOvercommit { get; set; }
        
        public bool? HighAvailabilityOvercommitted { get; set; }
        
        public long? HighAvailabilityHostFailuresToTolerate { get; set; }
        
        public long? HighAvailabilityPlanExistsFor { get; set; }
        
        public string HighAvailabilityClusterStack { get; set; }
        
        public bool? WorkloadBalancing { get; set; }
        
        public string WorkloadBalancingUrl { get; set; }
        
        public string WorkloadBalancingUsername { get; set; }
        
        public bool? WorkloadBalancingVerifyCert { get; set; }
        
        public string MasterHostUuid { get; set; }
        
        public string CrashDumpStorageRef { get; set; }
        
        public string SuspendImageStorageRef { get; set; }
        
        public string DefaultStorageRef { get; set; }
        
        public List<CitrixHost> Hosts { get; set; }
        
        public List<CitrixNetwork> Networks { get; set; }
        
        public List<CitrixPhysicalInterface> PhysicalInterfaces { get; set; }
        
        public List<CitrixVirtualInterface> VirtualInterfaces { get; set; }
        
        public List<CitrixPoolOtherConfiguration> OtherConfigurations { get; set; }

        public List<CitrixPoolRestriction> Restrictions { get; set; }

        public List<CitrixPoolPatch> Patches { get; set; }

        public List<CitrixUser> Users { get; set; }

        public List<CitrixAppliance> Appliances { get; set; }
        
        public List<CitrixTemplate> Templates { get; set; }

        /// <summary>
        /// Returns a new list of the hosts that have at least one interface whose Mac equals mac
        /// under ==, so the formats must match; e.g. a pool whose second host has an interface with
        /// that MAC yields a one-item list. The result is empty when nothing matches and null only
        /// when Hosts has been set to null.
        /// </summary>
        public List<CitrixHost> GetHostsByMac(string mac) => Hosts?.Where(x => x.PhysicalInterfaces.Any(y => y.Mac == mac)).ToList();
    }
}
