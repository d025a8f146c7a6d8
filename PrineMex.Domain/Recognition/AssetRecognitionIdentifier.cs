namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// Links an asset to the device the recognition service knows it as.
    /// </summary>
    public class AssetRecognitionIdentifier
    {
        public int AssetId { get; set; }
        public Guid RecognitionDeviceId { get; set; }
        public DateTime LastSeen { get; set; }
    }
}
