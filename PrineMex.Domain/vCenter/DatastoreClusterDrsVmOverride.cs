/*
 * Holds a per-VM DRS override for a datastore cluster: the affected virtual machines, its
 * behaviour and its affinity settings.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.vCenter
{
    [ComVisible(false)]
    public class DatastoreClusterDrsVmOverride : IEntity
    {
        /// <summary>
        /// Creates VirtualMachines empty so machines can be added without a null check.
        /// </summary>
        public DatastoreClusterDrsVmOverride()
        {
            VirtualMachines = new List<VirtualMachine>();
        }

        public int Id { get; set; }

        public int DatastoreClusterId { get; set; }

        public List<VirtualMachine> VirtualMachines { get; set; }

        public bool? Enabled { get; set; }

        public string Behaviour { get; set; }

        public bool? IntraVmAffinity { get; set; }

        public string IntraVmAntiAffinity { get; set; }
    }
}
