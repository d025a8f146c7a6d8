using System.Runtime.InteropServices;

namespace PrineMex.Domain.Recognition
{
    [ComVisible(false)]
    public class AssetRecognition : IRecognitionData
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string MacAddress { get; set; }
        public DateTime RecognitionDate { get; set; }
        public int? Rank { get; set; }
        public string RecogType { get; set; }
        public string MacVendor { get; set; }
        public string Model { get; set; }
        public string OsName { get; set; }
        public string OsBuild { get; set; }
        public string OsVersion { get; set; }
        public string Brand { get; set; }
        public string Type { get; set; }
        public string TypeName { get; set; }
        public string TypeGroupName { get; set; }
        public string Serial { get; set; }
        public long? TypeId { get; set; }
        public long? BrandId { get; set; }
        public long? ModelId { get; set; }
        public long? OsId { get; set; }
        public string HwCpe { get; set; }
        public string FwCpe { get; set; }
        public string OsCpe { get; set; }
        public string SpecificType { get; set; }
        public string SpecificTypeName { get; set; }
        public Guid? DeviceId { get; set; }
        public List<OperationMode> OperationModes { get; set; } = new List<OperationMode>();
    }
}
