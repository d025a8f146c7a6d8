namespace PrineMex.Domain.VMwareWorkspaceOneUem.Dto
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum VMwareWorkspaceOneUemPlatform
    {
        Windows = 0,
        Mac = 1,
        Android = 2,
        ChromeOs = 3,
        Ios = 4,
        TvOs = 5,
        WindowsPhone = 6,
        Wear = 7
    }
}
