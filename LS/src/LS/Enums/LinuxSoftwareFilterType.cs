namespace LS.Enums
{
    /// <summary>The Linux software tab's filter (softlinux.aspx's filter request value, 0-4 as its options send them).</summary>
    public enum LinuxSoftwareFilterType
    {
        All = 0,
        Package = 1,
        Flatpak = 2,
        Snap = 3,
        Unbundled = 4
    }
}
