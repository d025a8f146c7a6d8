/*
 * An id and name pair that ScanMetric points to through Identifier and IdentifierId.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.PerformanceCounters
{
    [ComVisible(false)]
    public class ScanMetricIdentifier : IEntity
    {
        public ScanMetricIdentifier()
        {
        }

        /// <summary>
        /// Sets both values at once. The parameterless constructor leaves Name null.
        /// </summary>
        public ScanMetricIdentifier(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; set; }
        public string Name { get; set; }
    }
}
