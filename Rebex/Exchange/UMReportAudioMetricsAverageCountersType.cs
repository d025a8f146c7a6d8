/*
 * Six audio metrics, each an AudioMetricsAverageType that may be null, plus a long count of
 * sampled calls; dividing a metric's TotalValue 7.5 by its TotalCount 3 gives 2.5.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class UMReportAudioMetricsAverageCountersType {
        public Rebex.Exchange.AudioMetricsAverageType NMOS;
        public Rebex.Exchange.AudioMetricsAverageType NMOSDegradation;
        public Rebex.Exchange.AudioMetricsAverageType Jitter;
        public Rebex.Exchange.AudioMetricsAverageType PercentPacketLoss;
        public Rebex.Exchange.AudioMetricsAverageType RoundTrip;
        public Rebex.Exchange.AudioMetricsAverageType BurstLossDuration;
        public long TotalAudioQualityCallsSampled;
        public UMReportAudioMetricsAverageCountersType() {
        }
    }
}
