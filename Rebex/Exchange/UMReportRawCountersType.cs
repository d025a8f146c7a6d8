/*
 * Per-Date call counters held as longs without Specified flags, plus nested audio averages that
 * may be null; nothing here checks the category counters against TotalCalls.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class UMReportRawCountersType {
        public long TotalCalls;
        public long AutoAttendantCalls;
        public long FailedOrRejectedCalls;
        public long FaxCalls;
        public long MissedCalls;
        public long OtherCalls;
        public long OutboundCalls;
        public long SubscriberAccessCalls;
        public long VoiceMailCalls;
        public System.DateTime Date;
        public Rebex.Exchange.UMReportAudioMetricsAverageCountersType AudioMetricsAverages;
        public UMReportRawCountersType() {
        }
    }
}
