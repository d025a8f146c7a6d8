using System.Runtime.InteropServices;

namespace PrineMex.Domain.IoMT
{
    [ComVisible(false)]
    public class IomtScannedByPassiveProtocol
    {
        public int IomtScannedByPassiveProtocolId { get; set; }
        public string PassiveProtocolType { get; set; }
        public int IomtDeviceId { get; set; }
    }
}
