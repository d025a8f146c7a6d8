/*
 * A single measured value for one PerformanceMetrics kind, which belongs to a scan through
 * PerformanceCountersScanId. It can optionally be tied to an identifier.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.PerformanceCounters
{
    [ComVisible(false)]
    public class ScanMetric : IEntity
    {
        public ScanMetric()
        {

        }

        public ScanMetric(PerformanceMetrics metric, float value)
        {
            Metric = metric;
            Value = value;
        }

        /// <summary>
        /// Only this constructor sets InternalIdentifierName. No constructor sets IdentifierId or
        /// Identifier.
        /// </summary>
        public ScanMetric(string identifierName, PerformanceMetrics metric, float value)
        {
            Metric = metric;
            Value = value;
            InternalIdentifierName = identifierName;
        }

        public string InternalIdentifierName { get; set; }
        public int? IdentifierId { get; set; }
        public ScanMetricIdentifier Identifier { get; set; }
        public PerformanceMetrics Metric { get; set; }
        public float Value { get; set; }

        /// <summary>
        /// With no Identifier this gives, for example, "Metric: 12.5". With one, the Identifier is
        /// put first, separated by a space. The float is formatted with the current culture.
        /// </summary>
        public override string ToString()
        {
            var result = Identifier == null ? $"{Metric}: {Value}" : $"{Identifier} {Metric}: {Value}";

            return result;
        }

        public int Id { get; set; }
        public int PerformanceCountersScanId { get; set; }
    }
}
