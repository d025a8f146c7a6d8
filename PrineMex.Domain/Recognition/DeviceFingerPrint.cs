using System.Runtime.InteropServices;

namespace PrineMex.Domain.Recognition
{
    [ComVisible(false)]
    public partial class DeviceFingerPrint
    {
        public int Id { get; set; }
        public string MacAddress { get; set; }
        public int Protocol { get; set; }
        public int MessageType { get; set; }
        public string DataInternal { get; set; }
        public string Data { get => DataInternal; set => DataInternal = value; }
        public bool IsDirty { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
