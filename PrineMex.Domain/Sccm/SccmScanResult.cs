namespace PrineMex.Domain.Sccm
{
    /// <summary>
    /// What one SCCM scan found, with the errors met on the way.
    /// </summary>
    public class SccmScanResult
    {
        public SccmServer SccmServer { get; set; }
        public List<string> ScanningTargetErrors { get; set; } = new List<string>();
        public bool ValidCredentialFound { get; set; }
    }
}
