namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum DalteLorScanSource
    {
        Manual = 0,
        File = 1,
        Debug = 2
    }
}
