using System;
using System.Collections.Generic;

namespace LS.Models.vCenter
{
    /// <summary>A vCenter datacenter with its hosts, host clusters, datastores and datastore clusters. Same shape as the service's vCenter entities, plus the columns the console's queries add.</summary>
    public class DataCenter
    {
        public string InternalKey { get; set; }
        public string Name { get; set; }
        public int Id { get; set; }
        public int VcenterId { get; set; }
        public List<Datastore> Datastores { get; set; }
        public List<DatastoreCluster> DatastoreClusters { get; set; }
        public List<Esxi> Hosts { get; set; }
        public List<EsxiCluster> HostClusters { get; set; }
        public int DatacenterID { get; set; }
    }
}
