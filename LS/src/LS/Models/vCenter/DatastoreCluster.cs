using System;
using System.Collections.Generic;

namespace LS.Models.vCenter
{
    /// <summary>A vCenter datastore cluster. Same shape as the service's vCenter entities, plus the columns the console's queries add.</summary>
    public class DatastoreCluster
    {
        public int Id { get; set; }
        public int DatacenterId { get; set; }
        public string InternalKey { get; set; }
        public string Name { get; set; }
        public long Capacity { get; set; }
        public long FreeSpace { get; set; }
        public List<Datastore> Datastores { get; set; }
        public string DatacenterName { get; set; }
        public int DatastoreClusterID { get; set; }
    }
}
