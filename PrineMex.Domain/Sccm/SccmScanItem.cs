namespace PrineMex.Domain.Sccm
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum SccmScanItem
    {
        OperatingSystem = 0,
        Memory = 1,
        Bios = 2,
        CPU = 3,
        Software = 4,
        NetworkAdapters = 5
    }
}
