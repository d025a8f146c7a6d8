namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum DalteLorExclusiveMatchField
    {
        None = 0,
        AssetUnique = 1,
        IpAddress = 2,
        MacAddress = 3,
        HostName = 4
    }
}
