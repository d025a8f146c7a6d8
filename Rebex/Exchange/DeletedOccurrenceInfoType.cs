/*
 * Identifies one deleted occurrence by its Start time alone.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class DeletedOccurrenceInfoType {
        public System.DateTime Start;
        public DeletedOccurrenceInfoType() {
        }
    }
}
