namespace LS.Enums
{
    /// <summary>The software page's filter (the filter request value: 0 all software, 1 desktop apps, 2 Microsoft Store apps).</summary>
    public enum WindowsSoftwareFilterType
    {
        SoftwareOnWindows = 0,
        Windows32OnlyOnWindows64 = 1,
        MsStoreAppsOnWindows10 = 2
    }
}
