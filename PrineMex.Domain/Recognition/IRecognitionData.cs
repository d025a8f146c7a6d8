namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// What the recognition service says about a device or an asset.
    /// </summary>
    public interface IRecognitionData
    {
        string Brand { get; set; }
        string Model { get; set; }
        string OsName { get; set; }
        string OsVersion { get; set; }
        string OsBuild { get; set; }
        string Serial { get; set; }
        string Type { get; set; }
        string TypeName { get; set; }
        string MacVendor { get; set; }
        string RecogType { get; set; }
        int? Rank { get; set; }
        long? TypeId { get; set; }
        long? BrandId { get; set; }
        long? ModelId { get; set; }
        long? OsId { get; set; }
        string HwCpe { get; set; }
        string FwCpe { get; set; }
        string OsCpe { get; set; }
        string SpecificType { get; set; }
        string SpecificTypeName { get; set; }
        List<OperationMode> OperationModes { get; set; }
        DateTime RecognitionDate { get; set; }
        string TypeGroupName { get; set; }
    }
}
