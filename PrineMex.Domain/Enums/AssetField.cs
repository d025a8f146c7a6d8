namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum AssetField
    {
        AssetType = 0,
        Model = 1,
        Manufacturer = 2,
        SerialNumber = 3,
        BuildNumber = 4,
        OsCode = 5,
        Version = 6
    }
}
