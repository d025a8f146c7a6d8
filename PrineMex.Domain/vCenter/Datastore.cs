/*
 * Describes a datastore with its capacity limits, access flags and the disks it holds. The copy
 * constructor builds a detached copy: it copies the descriptive fields and makes new disks through
 * VmwareDisk's copy constructor, so the copy can be changed without touching the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.vCenter
{
    [ComVisible(false)]
    public class Datastore : IEntity
    {
        public Datastore()
        {
            Disks = new List<VmwareDisk>();
        }

        /// <summary>
        /// Leaves Id, HostId and Host unset, so the copy has no key and no owning host; a null ds
        /// throws NullReferenceException.
        /// </summary>
        public Datastore(Datastore ds)
        {
            InternalKey = ds.InternalKey;
            DatacenterId = ds.DatacenterId;
            DatastoreClusterId = ds.DatastoreClusterId;
            // A null source list becomes an empty list; each disk copy drops Id, AssetId and
            // DatastoreId, so a disk with Id 7 and DatastoreId 3 comes out with both at 0.
            Disks = ds.Disks?.Select(x => new VmwareDisk(x)).ToList() ?? new List<VmwareDisk>();
            Uncommitted = ds.Uncommitted;
            Accessible = ds.Accessible;
            MultipleHostAccess = ds.MultipleHostAccess;
            Type = ds.Type;
            MaintenanceMode = ds.MaintenanceMode;
            MaxPhysicalRdmFileSize = ds.MaxPhysicalRdmFileSize;
            MaxVirtualDiskCapacity = ds.MaxVirtualDiskCapacity;
            MaxVirtualRdmFileSize = ds.MaxVirtualRdmFileSize;
            MaxFileSize = ds.MaxFileSize;
            MaxMemoryFileSize = ds.MaxMemoryFileSize;
            Timestamp = ds.Timestamp;
        }

        public int Id { get; set; }

        public int? HostId { get; set; }

        public Esxi Host { get; set; }

        public string InternalKey { get; set; }

        public int? DatacenterId { get; set; }

        public int? DatastoreClusterId { get; set; }

        public List<VmwareDisk> Disks { get; set; }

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
    }
}
