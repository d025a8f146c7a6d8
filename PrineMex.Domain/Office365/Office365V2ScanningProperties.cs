namespace PrineMex.Domain.Office365
{
    /// <summary>
    /// Where an Office 365 (v2) scan runs.
    /// </summary>
    public class Office365V2ScanningProperties
    {
        public string ServerName { get; set; }
        public bool Is64BitServer { get; set; }
    }
}
