using System.Runtime.InteropServices;

namespace PrineMex.Domain.IoMT
{
    [ComVisible(false)]
    public class IomtDeviceExtendedInformation
    {
        public Guid Id { get; set; }
        public int IomtDeviceId { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
