/*
 * Response carrying an array of CDRDataType records, null until assigned.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class GetUMCallDataRecordsResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public Rebex.Exchange.CDRDataType[] CallDataRecords;
        public GetUMCallDataRecordsResponseMessageType() {
        }
    }
}
