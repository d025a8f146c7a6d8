/*
 * Flag with a status and three optional dates; FlagStatus has no Specified flag, unlike the dates,
 * so it always holds a value.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class FlagType {
        public Rebex.Exchange.FlagStatusType FlagStatus;
        public System.DateTime StartDate;
        public bool StartDateSpecified;
        public System.DateTime DueDate;
        public bool DueDateSpecified;
        public System.DateTime CompleteDate;
        public bool CompleteDateSpecified;
        public FlagType() {
        }
    }
}
