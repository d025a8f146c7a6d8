/*
 * A vCenter server tied to an asset, with its product info, host name and datacenters.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.vCenter
{
    [ComVisible(false)]
    public class VCenter : IEntity
    {
        public VCenter()
        {
            // Starts with an empty datacenter list so callers can add to it without a null check.
            Datacenters = new List<DataCenter>();
        }

        public int Id { get; set; }
        public int AssetId { get; set; }
        public Asset Asset { get; set; }
        public VmwareProductInfo ProductInfo { get; set; }
        public List<DataCenter> Datacenters { get; set; }
        public string FullHostName { get; set; }
    }
}
