/*
 * Holds a double total and count; dividing them as doubles yields NaN for 0/0 rather than an
 * exception.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class AudioMetricsAverageType {
        public double TotalValue;
        public double TotalCount;
        public AudioMetricsAverageType() {
        }
    }
}
