namespace PrineMex.Domain
{
    /// <summary>
    /// An asset (by id) or a device (by MAC address) waiting for recognition.
    /// </summary>
    public class SystemRecognitionQueue
    {
        public long Id { get; set; }
        public int? AssetId { get; set; }
        public string MacAddress { get; set; }
        public int Priority { get; set; }
        public DateTime DateAdded { get; set; }

        /// <summary>
        /// Queued from the inventory list of a fresh install; not stored (the map ignores it).
        /// </summary>
        public bool IsFromInventoryList { get; set; }
    }
}
