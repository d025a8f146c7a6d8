namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum ConfigurationCategory
    {
        Cloud = 0,
        Policy = 1
    }
}
