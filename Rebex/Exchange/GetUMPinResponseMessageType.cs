/*
 * Response carrying one PinInfoType with the PIN and its status flags.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class GetUMPinResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public Rebex.Exchange.PinInfoType PinInfo;
        public GetUMPinResponseMessageType() {
        }
    }
}
