/*
 * Represents an ESXi host cluster in a datacenter with its member hosts, aggregate CPU and memory
 * figures, host counts, status, and DRS and HA flags.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.vCenter
{
    [ComVisible(false)]
    public class EsxiCluster : IEntity
    {
        /// <summary>
        /// Creates Hosts empty; the aggregate counts are stored values and are not computed from
        /// Hosts.
        /// </summary>
        public EsxiCluster()
        {
            Hosts = new List<Esxi>();
        }

        public int Id { get; set; }

        public int DatacenterId { get; set; }

        public string Name { get; set; }
        
        public string InternalKey { get; set; }
        
        public string ParentFolder { get; set; }

        public List<Esxi> Hosts { get; set; }

        public int? TotalCpu { get; set; }
        
        public long? TotalMemory { get; set; }
        
        public int? NumCpuCores { get; set; }
        
        public int? NumCpuThreads { get; set; }
        
        public int? EffectiveCpu { get; set; }
        
        public long? EffectiveMemory { get; set; }
        
        public int? NumHosts { get; set; }
        
        public int? NumEffectiveHosts { get; set; }
        
        public string OverallStatus { get; set; }
        public string DefaultVmBehavior { get; set; }
        public bool? DrsEnabled { get; set; }
        public bool? HaEnabled { get; set; }
        /// <summary>
        /// NumVmotions is a string, not a number, so arithmetic on it needs parsing first.
        /// </summary>
        public string NumVmotions { get; set; }
    }
}
