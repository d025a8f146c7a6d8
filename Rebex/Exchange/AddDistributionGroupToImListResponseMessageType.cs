/*
 * Response message carrying one ImGroupType, null until assigned, on top of the status fields of
 * ResponseMessageType.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class AddDistributionGroupToImListResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public Rebex.Exchange.ImGroupType ImGroup;
        public AddDistributionGroupToImListResponseMessageType() {
        }
    }
}
