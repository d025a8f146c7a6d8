namespace PrineMex.Domain.Exchange
{
    /// <summary>
    /// What one Exchange scan found, with the errors met on the way.
    /// </summary>
    public class ExchangeScanResult
    {
        public ExchangeServer Server { get; set; }
        public List<string> ScanningTargetErrors { get; set; } = new List<string>();
        /// <summary>
        /// Duration in whole seconds; -1 when no scan ran.
        /// </summary>
        public int ScanTime { get; set; }
        public string AssetUnique { get; set; }
    }
}
