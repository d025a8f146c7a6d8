/*
 * Approval state in which each value-type field has a Specified flag, since false, 0 and
 * DateTime.MinValue could not otherwise be told apart from absent values.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ApprovalRequestDataType {
        public bool IsUndecidedApprovalRequest;
        public bool IsUndecidedApprovalRequestSpecified;
        /// <summary>
        /// ApprovalDecision is a raw int, so no enum limits its range.
        /// </summary>
        public int ApprovalDecision;
        public bool ApprovalDecisionSpecified;
        public string ApprovalDecisionMaker;
        public System.DateTime ApprovalDecisionTime;
        public bool ApprovalDecisionTimeSpecified;
        public ApprovalRequestDataType() {
        }
    }
}
