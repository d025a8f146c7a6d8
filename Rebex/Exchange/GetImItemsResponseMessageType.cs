/*
 * Same payload as GetImItemListResponseMessageType, an ImItemListType, under a distinct type.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class GetImItemsResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public Rebex.Exchange.ImItemListType ImItemList;
        public GetImItemsResponseMessageType() {
        }
    }
}
