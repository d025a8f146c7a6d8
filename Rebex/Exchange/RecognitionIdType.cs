/*
 * Holds one RequestId string, null until assigned.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class RecognitionIdType {
        public string RequestId;
        public RecognitionIdType() {
        }
    }
}
