using System;
using System.Collections.Generic;

namespace LS.Models.vCenter
{
    /// <summary>A VMware datastore (tblVmwareDatastores) with its capacity figures. Same shape as the service's vCenter entities, plus the columns the console's queries add.</summary>
    public class Datastore
    {
        public int Id { get; set; }
        public int? HostId { get; set; }
        public Esxi Host { get; set; }
        public string InternalKey { get; set; }
        public int? DatacenterId { get; set; }
        public int? DatastoreClusterId { get; set; }
        public long? Uncommitted { get; set; }
        public bool? Accessible { get; set; }
        public bool? MultipleHostAccess { get; set; }
        public string Type { get; set; }
        public string MaintenanceMode { get; set; }
        public long? MaxPhysicalRdmFileSize { get; set; }
        public long? MaxVirtualRdmFileSize { get; set; }
        public long? MaxFileSize { get; set; }
        public long? MaxVirtualDiskCapacity { get; set; }
        public long? MaxMemoryFileSize { get; set; }
        public DateTime? Timestamp { get; set; }
        public string DatacenterName { get; set; }
        public string DatastoreClusterName { get; set; }
        public long? FreeSpace { get; set; }
        public DateTime? lastchanged { get; set; }
        public string Name { get; set; }
        public long? TotalSpace { get; set; }
        public string Url { get; set; }
    }
}
