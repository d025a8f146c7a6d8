/*
 * Holds one received command: its identifiers, an action and an entity type as strings, and an
 * untyped payload. IsCorrectMessageFormat is the check that a command carries both an Action and
 * an EntityType, and Clone copies all six properties into a new instance.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Dynamic;

namespace PrineMex.LECServiceAgent.Domain.LecListener
{
    public class LecCommand
    {
        public LecCommand()
        {

        }

        private Guid _MessageId;
        public Guid MessageId
        {
            get { return this._MessageId; }
            set { this._MessageId = value; }
        }

        private string _TraceId;
        public string TraceId
        {
            get { return this._TraceId; }
            set { this._TraceId = value; }
        }

        private string _OperationId;
        public string OperationId
        {
            get { return this._OperationId; }
            set { this._OperationId = value; }
        }

        /// <summary>
        /// This payload has no defined structure, because dependent on the system
        /// it can be built in different ways
        /// </summary>
        private object _Payload;
        public object Payload
        {
            get { return _Payload; }
            set { _Payload = value; }
        }

        private string _Action;
        public string Action
        {
            get { return this._Action; }
            set { this._Action = value; }
        }

        /// <summary>
        /// Used for AssetJournal .. AssetTypeAndName for now
        /// </summary>
        private string _EntityType;
        public string EntityType
        {
            get { return this._EntityType; }
            set { this._EntityType = value; }
        }

        public bool IsCorrectMessageFormat
        {
            get
            {
                // MessageId, TraceId, OperationId and Payload are not checked. A whitespace-only
                // Action or EntityType still passes, because only null and empty are rejected.
                return !String.IsNullOrEmpty(Action) && !String.IsNullOrEmpty(EntityType);
            }
        }

        public LecCommand Clone()
        {
            // Payload is assigned by reference, not deep-copied, so the clone and the original
            // share one payload object and a change made through either is seen by both.
            return new LecCommand()
            {
                MessageId = this.MessageId,
                TraceId = this.TraceId,
                Payload = this.Payload,
                Action = this.Action,
                EntityType = this.EntityType,
                OperationId = this.OperationId
            };

        }

    }

}
