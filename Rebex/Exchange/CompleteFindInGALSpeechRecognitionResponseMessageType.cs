/*
 * Response message carrying one RecognitionResultType whose Result string is the payload, null
 * until assigned.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class CompleteFindInGALSpeechRecognitionResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public Rebex.Exchange.RecognitionResultType RecognitionResult;
        public CompleteFindInGALSpeechRecognitionResponseMessageType() {
        }
    }
}
