namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// The hardware and OS facts of an asset that are sent for recognition.
    /// </summary>
    public class SystemRecognitionData
    {
        public string Make { get; set; }
        public string Model { get; set; }
        public string MarketModel { get; set; }
        public string OsName { get; set; }
        public string OsVersion { get; set; }
        public string OsBuildNumber { get; set; }
        public string OsKernelRelease { get; set; }
        public int? WinDomainRole { get; set; }
    }
}
