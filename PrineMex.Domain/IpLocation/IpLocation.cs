using System.Runtime.InteropServices;

namespace PrineMex.Domain.IpLocation
{
    [ComVisible(false)]
    public class IpLocation : ICloud
    {
        public int Id { get; set; }
        public decimal StartIp { get; set; }
        public decimal EndIp { get; set; }
        public string IPLocation { get; set; }
        public string RealStart { get; set; }
        public string RealEnd { get; set; }
        public string PackageShare { get; set; }
        public string ShareUsername { get; set; }
        public string SharePassword { get; set; }
        public int? ShareKeyHash { get; set; }
        public string CloudId { get; set; }
    }
}
