/*
 * Flat record of one call: times, identities, gateway and mailbox details, and an optional nested
 * AudioQualityType. Identifiers such as DialPlanGuid and GatewayGuid are plain strings, so no
 * format is checked here.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class CDRDataType {
        public System.DateTime CallStartTime;
        public string CallType;
        public string CallIdentity;
        public string ParentCallIdentity;
        public string UMServerName;
        public string DialPlanGuid;
        public string DialPlanName;
        /// <summary>
        /// CallDuration has no Specified flag, so 0 means either unset or a zero-length call.
        /// </summary>
        public int CallDuration;
        public string IPGatewayAddress;
        public string IPGatewayName;
        public string GatewayGuid;
        public string CalledPhoneNumber;
        public string CallerPhoneNumber;
        public string OfferResult;
        public string DropCallReason;
        public string ReasonForCall;
        public string TransferredNumber;
        public string DialedString;
        public string CallerMailboxAlias;
        public string CalleeMailboxAlias;
        public string CallerLegacyExchangeDN;
        public string CalleeLegacyExchangeDN;
        public string AutoAttendantName;
        public Rebex.Exchange.AudioQualityType AudioQualityMetrics;
        /// <summary>
        /// CreationTime, like CallStartTime, is a non-nullable DateTime defaulting to
        /// DateTime.MinValue.
        /// </summary>
        public System.DateTime CreationTime;
        public CDRDataType() {
        }
    }
}
