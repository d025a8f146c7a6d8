namespace PrineMex.Utilities
{
    /// <summary>
    /// Windows releases by their major and minor version (the numbers the Echo agent's scan uses for them).
    /// </summary>
    public enum WindowsVersion
    {
        Other = -1,
        Unknown = 0,
        WinNT = 40,
        Win2000 = 50,
        WinXP = 51,
        Win2003 = 52,
        WinVista = 60,
        Win7 = 61,
        Win8 = 62,
        Win8_1 = 63,
        Win10 = 100,
        OtherFuture = int.MaxValue
    }
}
