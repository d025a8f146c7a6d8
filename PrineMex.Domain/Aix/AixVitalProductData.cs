using System.Runtime.InteropServices;

namespace PrineMex.Domain.Aix
{
    [ComVisible(false)]
    public class AixVitalProductData
    {
        public int AixVitalProductDataId { get; set; }
        public int AssetId { get; set; }
        public string Name { get; set; }
        public string RecordName { get; set; }
        public string FlagField { get; set; }
        public string LocationCode { get; set; }
        public string SerialNumber { get; set; }
        public string FruNumber { get; set; }
        public string PartNumber { get; set; }
        public string CustomerCardIdNumber { get; set; }
        public string Version { get; set; }
        public int? SizeInMb { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
