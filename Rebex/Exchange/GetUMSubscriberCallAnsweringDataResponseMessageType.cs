/*
 * Response with call-answering state: three booleans without Specified flags, so false also means
 * unset, a transcription setting, and raw Greeting bytes with a GreetingName.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class GetUMSubscriberCallAnsweringDataResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public bool IsOOF;
        public Rebex.Exchange.UMMailboxTranscriptionEnabledSetting IsTranscriptionEnabledInMailboxConfig;
        public bool IsMailboxQuotaExceeded;
        public byte[] Greeting;
        public string GreetingName;
        public bool TaskTimedOut;
        public GetUMSubscriberCallAnsweringDataResponseMessageType() {
        }
    }
}
