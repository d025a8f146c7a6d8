using System.Runtime.InteropServices;

namespace PrineMex.Domain.Warranty
{
    [ComVisible(false)]
    public class SystemWarrantyQueue : ICloud
    {
        public int AssetId { get; set; }
        public DateTime TimeStamp { get; set; }
        public string CloudId { get; set; }
    }
}
