/*
 * Describes a virtual block device attached to a guest: its mode, type, device names, QoS
 * settings, runtime status and lock state. Almost every field is nullable, so attributes that were
 * not reported stay null.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
    [ComVisible(false)]
    public class CitrixVirtualBlockDevice
    {
        public int DeviceId { get; set; }
        
        public int GuestId { get; set; }
        
        /// <summary>
        /// Nullable, unlike GuestId, so a device can be recorded with no linked disk image.
        /// </summary>
        public int? DiskImageId { get; set; }
        
        public bool? Bootable { get; set; }
        
        public bool? CurrentlyAttached { get; set; }
        
        public string Device { get; set; }
        
        public bool? Empty { get; set; }
        
        public string Mode { get; set; }
        
        public string QosAlgorithmParameters { get; set; }
        
        public string QosAlgorithmType { get; set; }
        
        public string QosSupportedAlgorithms { get; set; }
        
        public string RuntimeProperties { get; set; }
        
        public long? StatusCode { get; set; }
        
        public string StatusDetails { get; set; }
        
        public bool? StorageLock { get; set; }
        
        public string Type { get; set; }
        
        public bool? Unpluggable { get; set; }
        
        public string UserDevice { get; set; }
        
        public string VirtualBlockDeviceUuid { get; set; }
    }
}
