using System.Runtime.InteropServices;

namespace PrineMex.Domain.IoMT
{
    [ComVisible(false)]
    public class IomtOperationMode
    {
        public Guid Id { get; set; }
        public int IomtDeviceId { get; set; }
        public int OperationModeId { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }
    }
}
