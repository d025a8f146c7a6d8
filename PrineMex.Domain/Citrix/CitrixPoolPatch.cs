/*
 * Records one pool-level patch with its size, version and after-apply guidance; unlike the host
 * patch record, Applied is a plain flag, not a time.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
    [ComVisible(false)]
    public class CitrixPoolPatch
    {
        public int PatchId { get; set; }
        
        public int PoolId { get; set; }
        
        public string Name { get; set; }
        
        public string Description { get; set; }
        
        public long Size { get; set; }
        
        public string Version { get; set; }
        
        public string AfterApplyGuidance { get; set; }
        
        public bool Applied { get; set; }
    }
}
