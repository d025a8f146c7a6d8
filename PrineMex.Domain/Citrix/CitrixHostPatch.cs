/*
 * Records one patch on a host: its name, description, version and size, with Applied as a nullable
 * DateTime, so a record may carry no application time.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
    [ComVisible(false)]
    public class CitrixHostPatch
    {
        public int PatchId { get; set; }
        
        public int HostId { get; set; }
        
        public string Name { get; set; }
        
        public string Description { get; set; }
        
        public long Size { get; set; }
        
        public DateTime? Applied { get; set; }
        
        public string Version { get; set; }
    }
}
