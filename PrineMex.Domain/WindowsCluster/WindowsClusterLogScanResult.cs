namespace PrineMex.Domain.WindowsCluster
{
    public class WindowsClusterLogScanResult
    {
        public List<WindowsClusterLog> Logs { get; set; } = new List<WindowsClusterLog>();
        public List<string> ScanningTargetErrors { get; set; } = new List<string>();
    }
}
