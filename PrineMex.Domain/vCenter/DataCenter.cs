/*
 * Represents a datacenter with its datastores, datastore clusters, hosts and host clusters, linked
 * to a vCenter by VcenterId.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.vCenter
{
    [ComVisible(false)]
    public class DataCenter : IEntity
    {
        /// <summary>
        /// Creates all four lists empty so callers can add to them at once; they become null only
        /// if reassigned.
        /// </summary>
        public DataCenter()
        {
            Datastores = new List<Datastore>();
            DatastoreClusters = new List<DatastoreCluster>();
            Hosts = new List<Esxi>();
            HostClusters = new List<EsxiCluster>();
        }
        
        public string InternalKey { get; set; }
        
        public string Name { get; set; }
        
        public int Id { get; set; }
        
        public int VcenterId { get; set; }

        public List<Datastore> Datastores { get; set; }

        public List<DatastoreCluster> DatastoreClusters { get; set; }

        public List<Esxi> Hosts { get; set; }

        public List<EsxiCluster> HostClusters { get; set; }
    }
}
