namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum CpeType
    {
        Firmware = 0,
        Hardware = 1,
        OperatingSystem = 2,
        Software = 3
    }
}
