/*
 * Response carrying an array of UMReportRawCountersType entries, each with its own Date and
 * counters.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class GetUMCallSummaryResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public Rebex.Exchange.UMReportRawCountersType[] UMReportRawCountersCollection;
        public GetUMCallSummaryResponseMessageType() {
        }
    }
}
