/*
 * Holds one Result string, null until assigned.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class RecognitionResultType {
        public string Result;
        public RecognitionResultType() {
        }
    }
}
