namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// The texts of CreateDefaultPerformanceScanningTargetJob: the default target's name is a placeholder.
    /// </summary>
    internal static class Labels
    {
        public const string DefaultPerformanceCounterTargetName = "[DefaultPerformanceCounterTargetName]";
    }

    /// <summary>
    /// The SQL of CreateDefaultPerformanceScanningTargetJob: the time the performance scanning
    /// targets last changed, in tsysUpdate's column that the console sets for them (UpdateItem
    /// PerformanceScanningTargets); the current date's SQL follows it.
    /// </summary>
    internal static class SqlConstants
    {
        public const string UpdatePerformanceCounterTargetTimestamp = "UPDATE tsysUpdate SET PerformanceCounterScanningTargets =";
    }
}
