using System.Runtime.InteropServices;

namespace PrineMex.Domain.Warranty
{
    [ComVisible(false)]
    public class InvalidWarrantySerial
    {
        public int InvalidWarrantySerialId { get; set; }
        public string Serialnumber { get; set; }
        public DateTime Added { get; set; }
        public string Message { get; set; }
    }
}
