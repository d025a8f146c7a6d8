/*
 * Intent data for one item; Intent, ItemVersion and WouldRepair have no Specified flags, so only
 * PredictedAction can be marked absent.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ClientIntentType {
        public Rebex.Exchange.ItemIdType ItemId;
        public int Intent;
        public int ItemVersion;
        public bool WouldRepair;
        public Rebex.Exchange.ClientIntentMeetingInquiryActionType PredictedAction;
        public bool PredictedActionSpecified;
        public ClientIntentType() {
        }
    }
}
