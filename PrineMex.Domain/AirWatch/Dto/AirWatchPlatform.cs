namespace PrineMex.Domain.AirWatch.Dto
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum AirWatchPlatform
    {
        AppleOsx = 0,
        AppleTvOs = 1,
        GooglePhone = 2,
        GoogleTablet = 3,
        LinuxPc = 4,
        UbuntuPc = 5,
        WindowsPc = 6,
        WindowsPhone = 7
    }
}
