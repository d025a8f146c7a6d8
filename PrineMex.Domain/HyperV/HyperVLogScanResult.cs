namespace PrineMex.Domain.HyperV
{
    public class HyperVLogScanResult
    {
        public List<HyperVLog> Logs { get; set; } = new List<HyperVLog>();
        public List<string> ScanningTargetErrors { get; set; } = new List<string>();
    }
}
