namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// The assets (by id) and devices (by MAC address) one recognition round got results for.
    /// </summary>
    public class RecognizedBatch
    {
        public static readonly RecognizedBatch Empty = new RecognizedBatch(Array.Empty<int>(), Array.Empty<string>());

        public IReadOnlyCollection<int> AssetIds { get; }
        public IReadOnlyCollection<string> MacAddresses { get; }
        public bool IsEmpty => AssetIds.Count == 0 && MacAddresses.Count == 0;

        public RecognizedBatch(IReadOnlyCollection<int> assetIds, IReadOnlyCollection<string> macAddresses)
        {
            AssetIds = assetIds ?? Array.Empty<int>();
            MacAddresses = macAddresses ?? Array.Empty<string>();
        }
    }
}
