using System;
using System.Collections.Generic;

namespace LS.Models.vCenter
{
    /// <summary>A vCenter server (tblVmwareVcenters) with its product information and datacenters. Same shape as the service's vCenter entities, plus the columns the console's queries add.</summary>
    public class VCenter
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public VmwareProductInfo ProductInfo { get; set; }
        public List<DataCenter> Datacenters { get; set; }
        public string FullHostName { get; set; }
    }
}
