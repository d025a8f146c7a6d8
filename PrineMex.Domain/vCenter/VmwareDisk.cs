/*
 * Describes a disk on a datastore with its total and free space.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.vCenter
{
    [ComVisible(false)]
    public class VmwareDisk
    {

        public VmwareDisk() { }

        /// <summary>
        /// Copies only Name, Url and the two space values; Id, AssetId and DatastoreId stay at
        /// their defaults, so the copy is not yet bound to a datastore.
        /// </summary>
        public VmwareDisk(VmwareDisk vmwareDisk)
        {
            Name = vmwareDisk.Name;
            Url = vmwareDisk.Url;
            TotalSpace = vmwareDisk.TotalSpace;
            FreeSpace = vmwareDisk.FreeSpace;
        }

        public long Id { get; set; }
        
        public int? AssetId { get; set; }
        
        public int DatastoreId { get; set; }
        
        public string Name { get; set; }
        
        public string Url { get; set; }

        public long? TotalSpace { get; set; }

        public long? FreeSpace { get; set; }
    }
}
