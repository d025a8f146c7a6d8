/*
 * Response carrying a RecognitionIdType whose RequestId string is the one payload.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class StartFindInGALSpeechRecognitionResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public Rebex.Exchange.RecognitionIdType RecognitionId;
        public StartFindInGALSpeechRecognitionResponseMessageType() {
        }
    }
}
