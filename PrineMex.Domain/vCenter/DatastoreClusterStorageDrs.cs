/*
 * Holds the Storage DRS settings of a datastore cluster: enable flags, default VM behaviour, the
 * load-balance interval and the space and I/O thresholds. Every value type is nullable, so
 * settings that were not read stay null.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.vCenter
{
    [ComVisible(false)]
    public class DatastoreClusterStorageDrs : IEntity
    {
        public int Id { get; set; }
        
        public bool? Enabled { get; set; }
        
        public bool? IoLoadBalanceEnabled { get; set; }
        
        public string DefaultVmBehaviour { get; set; }
        
        public int? LoadBalanceInterval { get; set; }
        
        public bool? DefaultIntraVmAffinity { get; set; }
        
        public int? SpaceUtilizationThreshold { get; set; }
        
        public int? MinSpaceUtilizationDifference { get; set; }
        
        public int? IoLatencyThreshold { get; set; }
        
        public int? IoLoadImbalanceThreshold { get; set; }
    }
}
