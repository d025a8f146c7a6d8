using PrineMex.Utilities;

namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// A fingerprint stored for an asset.
    /// </summary>
    public class AssetFingerPrint : IFingerPrint
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string MacAddress { get; set; }
        public int Protocol { get; set; }
        public int MessageType { get; set; }
        public string Data { get; set; }
        public bool IsDirty { get; set; }
        public DateTime LastChanged { get; set; }

        public AssetFingerPrint()
        {
        }

        /// <summary>
        /// A new fingerprint, stamped with the database time.
        /// </summary>
        public AssetFingerPrint(IDateTimeService dateTimeService)
        {
            LastChanged = dateTimeService.GetDatabaseDateTime();
        }
    }
}
