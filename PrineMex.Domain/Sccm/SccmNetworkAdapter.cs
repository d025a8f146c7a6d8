using System.Runtime.InteropServices;

namespace PrineMex.Domain.Sccm
{
    [ComVisible(false)]
    public partial class SccmNetworkAdapter
    {
        public int Id { get; set; }
        public int SccmAssetId { get; set; }
        public string IpAddress { get; set; }
        public string IpSubnet { get; set; }
        public string MacAddress { get; set; }
        public string ServiceName { get; set; }
        public int Index { get; set; }
        public SccmAsset SccmAsset { get; set; }
    }
}
