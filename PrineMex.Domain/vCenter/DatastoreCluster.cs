/*
 * Represents a datastore cluster in a datacenter with its total capacity and free space, Storage
 * DRS settings, member datastores, pod rules and per-VM overrides.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.vCenter
{
    [ComVisible(false)]
    public class DatastoreCluster : IEntity
    {
        /// <summary>
        /// Starts the three lists empty; DatastoreClusterStorageDrs is left null until assigned.
        /// </summary>
        public DatastoreCluster()
        {
            Datastores = new List<Datastore>();
            DatastoreClusterDrsPodConfigRules = new List<DatastoreClusterDrsPodConfigRule>();
            DatastoreClusterDrsVmOverrides = new List<DatastoreClusterDrsVmOverride>();
        }
        
        public int Id { get; set; }

        public int DatacenterId { get; set; }

        public string InternalKey { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Capacity and FreeSpace are not nullable, so a value that was never set reads as 0.
        /// </summary>
        public long Capacity { get; set; }

        public long FreeSpace { get; set; }

        public DatastoreClusterStorageDrs DatastoreClusterStorageDrs { get; set; }

        public List<Datastore> Datastores { get; set; }
        
        public List<DatastoreClusterDrsPodConfigRule> DatastoreClusterDrsPodConfigRules { get; set; }

        public List<DatastoreClusterDrsVmOverride> DatastoreClusterDrsVmOverrides { get; set; }
    }
}
