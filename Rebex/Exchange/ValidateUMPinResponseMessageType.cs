/*
 * Response carrying one PinInfoType with the PIN and its status flags.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ValidateUMPinResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public Rebex.Exchange.PinInfoType PinInfo;
        public ValidateUMPinResponseMessageType() {
        }
    }
}
