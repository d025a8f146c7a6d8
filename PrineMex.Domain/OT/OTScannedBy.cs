/*
 * Plain data holder with no behaviour, carrying a port, network protocol, two timestamps and
 * name-plus-Guid pairs for a protocol, scan target and sensor.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.OT
{
    /// <summary>
    /// Hides this type from COM clients, even if the assembly is exposed to COM.
    /// </summary>
    [ComVisible(false)]
    public class OTScannedBy
    {
        public Guid Id { get; set; }
        public int Port { get; set; }
        public string NetworkProtocol { get; set; }
        public DateTime LastTried { get; set; }
        public DateTime LastScan { get; set; }
        public string ProtocolName { get; set; }
        /// <summary>
        /// Each name sits beside its Guid, and nothing here checks that the two agree.
        /// </summary>
        public Guid ProtocolId { get; set; }
        public string ScanTargetName { get; set; }
        public Guid ScanTargetId { get; set; }
        public string SensorName { get; set; }
        public Guid SensorId { get; set; }
        public Guid MainModuleId { get; set; }
    }
}
