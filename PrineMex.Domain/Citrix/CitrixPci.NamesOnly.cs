/*
 * Describes a PCI device on a host through name strings only (class, device, vendor and subsystem
 * names), with no numeric identifiers besides PciId and HostId.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
    [ComVisible(false)]
    public class CitrixPci
    {
        public int PciId { get; set; }
        
        public int HostId { get; set; }
        
        public string ClassName { get; set; }
        
        public string DeviceName { get; set; }
        
        public string SubsystemDeviceName { get; set; }
        
        public string SubsystemVendorName { get; set; }
        
        public string VendorName { get; set; }
        
    }
}
