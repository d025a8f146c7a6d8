namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum ForceMetrics
    {
        None = 0,
        NONE = None,
        CloudConfiguration = 1,
        CloudPrerequisites = 2,
        BASIC = 3,
        ADVANCED = 4,
        MetricsTimer = 5,
        Disable = 6,
        True = 7
    }
}
