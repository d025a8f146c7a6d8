using System;
using System.Collections.Generic;

namespace LS.Models.vCenter
{
    /// <summary>A vCenter host cluster with its capacity figures. Same shape as the service's vCenter entities, plus the columns the console's queries add.</summary>
    public class EsxiCluster
    {
        public int Id { get; set; }
        public int DatacenterId { get; set; }
        public string Name { get; set; }
        public string InternalKey { get; set; }
        public string ParentFolder { get; set; }
        public List<Esxi> Hosts { get; set; }
        public int TotalCpu { get; set; }
        public long TotalMemory { get; set; }
        public int NumCpuCores { get; set; }
        public int NumCpuThreads { get; set; }
        public int EffectiveCpu { get; set; }
        public long EffectiveMemory { get; set; }
        public int NumHosts { get; set; }
        public int NumEffectiveHosts { get; set; }
        public string OverallStatus { get; set; }
        public string DefaultVmBehavior { get; set; }
        public bool? DrsEnabled { get; set; }
        public bool? HaEnabled { get; set; }
        public string NumVmotions { get; set; }
        public int AssetID { get; set; }
        public string DatacenterName { get; set; }
        public int EsxiClusterID { get; set; }
        public string HostName { get; set; }
    }
}
