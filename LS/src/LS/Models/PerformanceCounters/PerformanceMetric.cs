namespace LS.Models.PerformanceCounters
{
    /// <summary>A performance counter metric (tsysPerformanceCounterMetric); Id is its PerformanceMetricType flag.</summary>
    public class PerformanceMetric
    {
        public long Id { get; set; }
    }
}
