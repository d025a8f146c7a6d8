namespace LS
{
    /// <summary>
    /// The licensed features the asset performance pages name when they run FeatureError.aspx?feature=N:
    /// the numbers are those of FeatureErrorType.
    /// </summary>
    public enum Features
    {
        PerformanceChartingLastScan = Enums.FeatureErrorType.PerformanceCounters
    }
}
