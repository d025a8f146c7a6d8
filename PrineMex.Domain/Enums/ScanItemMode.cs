namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum ScanItemMode
    {
        Disabled = 0,
        Normal = 1,
        Enabled = 2,
        ExPWSOnly = 3,
        VTManagerScanOnly = 4,
        Mandatory = 5,
        Once = 6,
        Incremental = 7,
        Queue = 8
    }
}
