using PrineMex.Domain.Lec.Enums;
using System;
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain
{
    /// <summary>
    /// When sending back a acknowledgement on the original topic
    /// </summary>
    public class LecAcknowledgement
    {
        public LecAcknowledgement(string traceId, OnPremToLecMessageAction action, List<LecMessageResult> messages = null)
        {
            TraceId = traceId;
            Action = action;
            // A null list becomes an empty list, so Messages is never null straight after
            // construction. The setter can still put null in later.
            Messages = messages ?? new List<LecMessageResult>();
        }
        /// <summary>
        /// This wraps a single result in a one-element list. A null message gives a list holding
        /// one null entry, not an empty list.
        /// </summary>
        public LecAcknowledgement(string traceId, OnPremToLecMessageAction action, LecMessageResult message) : this(traceId, action, new List<LecMessageResult>() { message })
        {

        }

        private string _TraceId;
        /// <summary>
        /// Translates to the original MessageId
        /// </summary>
        public string TraceId
        {
            get { return this._TraceId; }
            set
            {
                this._TraceId = value;
            }
        }
        /// <summary>
        /// When the command was handled an error a error, this CAN be a single message returned, OR
        /// when batch, this CAN have multiple messages returned.
        /// 
        /// This is a little complicated, but this way we can keep one interface format for all.
        /// </summary>
        public List<LecMessageResult> Messages { get; set; }
        /// <summary>
        /// Holds the converted action that the acknowledgement is sent for.
        /// </summary>
        public OnPremToLecMessageAction Action { get; set; }
    }
}
